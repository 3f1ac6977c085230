/*
 * Writes and removes the registry entries the shell extension needs. These are an install-path
 * value under HKLM\SOFTWARE, a file type under HKCR with an icon, an open command and a context
 * menu handler, and handler entries for the extensions in ExtConst.ALL_EXT. Paths come from where
 * this assembly was loaded. ShellExt.RegisterServer calls the three Regist methods and
 * UnregisterServer calls the three Unregist methods. Extensions that had no file type of their own
 * are pointed at this file type, so its handler covers them.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Diagnostics;

namespace LANLALOR.EvmeLio.ShellExt
{
    /// <summary>
    /// EvmeLioのレジストリ操作を行うクラス
    /// </summary>
    public class RegisterHelper
    {
        #region 定数

        /// <summary>アプリケーション名</summary>
        private const string APPNAME = "EvmeLio";
        /// <summary>メーカー名</summary>
        private const string AUTHOR = "LANLALOR Project";

        /// <summary>アプリケーション種類</summary>
        private const string APPTYPE = "LanlalorMedia";

        #endregion

        /// <summary>
        /// インスタンスの生成を禁じるメソッド
        /// </summary>
        private RegisterHelper()
        {
        }

        #region プロパティ

        /// <summary>
        /// アプリ起動ディレクトリのパスを取得するプロパティ
        /// </summary>
        public static string ApplicationDir
        {
            get
            {
                return Path.GetDirectoryName(
                    new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            }
        }

        /// <summary>
        /// DLLのパスを取得するプロパティ
        /// </summary>
        public static string DllPath
        {
            get
            {
                return new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            }
        }

        #endregion

        #region PUBLICメソッド

        #region RegistInstallPath(EvmeLioインストールパスの登録)

        /// <summary>
        /// EvmeLioインストールパスの登録を行うメソッド
        /// </summary>
        public static void RegistInstallPath()
        {
            // CreateSubKey also opens a key that already exists, so running this again only
            // overwrites InstallPath. ShellExt.InvokeCommand and ValidRegistration read this value
            // back.
            string installPath = ApplicationDir;
            RegistryKey regKeySoftware = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
            RegistryKey regLanlalorKey = regKeySoftware.CreateSubKey(AUTHOR);
            RegistryKey regAppKey = regLanlalorKey.CreateSubKey(APPNAME);
            regAppKey.SetValue("InstallPath", installPath);
            regAppKey.Close();
            regLanlalorKey.Close();
            regKeySoftware.Close();
        }

        /// <summary>
        /// EvmeLioインストールパスの登録を解除を行うメソッド
        /// </summary>
        public static void UnregistInstallPath()
        {
            RegistryKey regKeySoftware = null;
            RegistryKey regLanlalorKey = null;
            try
            {
                regKeySoftware = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
                regLanlalorKey = regKeySoftware.OpenSubKey(AUTHOR, true);
                // A missing author key means nothing was registered. Only the application subkey
                // is deleted; the author key itself stays, possibly empty.
                if (regLanlalorKey == null) return;
                if (regLanlalorKey.OpenSubKey(APPNAME) != null)
                {
                    regLanlalorKey.DeleteSubKey(APPNAME);
                }
            }
            catch (Exception e)
            {
                // The error is printed to the console and thrown again; the finally block still
                // closes both keys.
                Console.WriteLine(e.Message + "\r\n" + e.StackTrace);
                throw e;
            }
            finally
            {
                if (regLanlalorKey != null) regLanlalorKey.Close();
                if (regKeySoftware != null) regKeySoftware.Close();
            }
        }

        #endregion

        #region RegistLanlalorMedia(LanlalorMediaファイルタイプの登録)

        /// <summary>
        /// LanlalorMediaファイルタイプの登録を行うメソッド
        /// </summary>
        public static void RegistLanlalorMedia()
        {
            // The open command starts the executable that sits in the same directory as this DLL.
            string appName = Path.Combine(ApplicationDir, "EvmeLio.exe");

            RegistryKey regTypeKey = Registry.ClassesRoot.CreateSubKey(APPTYPE);
            regTypeKey.SetValue("", "LanlalorMediaファイル");

            // アイコン登録
            RegistryKey regIconKey = regTypeKey.CreateSubKey("DefaultIcon");
            regIconKey.SetValue("", DllPath + ",-32512");
            regIconKey.Close();

            // オープン登録
            RegistryKey regOpenKey = regTypeKey.CreateSubKey(@"shell\open\command");
            // The executable path and %1 are both quoted, so a path containing spaces reaches the
            // program as a single argument.
            regOpenKey.SetValue("", "\"" + appName + "\" \"%1\"");
            regOpenKey.Close();

            // 右クリックメニューハンドラの登録
            RegistryKey regReg = regTypeKey.CreateSubKey(@"shellex\ContextMenuHandlers\EvmeLio");
            // The value is the class GUID of ShellExt in braces, which is how the handler entry
            // names its COM class.
            regReg.SetValue("", "{" + ShellExt.GUID_EVMELIO.ToString() + "}");
            regReg.Close();

            regTypeKey.Close();
        }

        /// <summary>
        /// LanlalorMediaファイルタイプの登録を解除するメソッド
        /// </summary>
        public static void UnregistLanlalorMedia()
        {
            RegistryKey regAppKey = Registry.ClassesRoot.OpenSubKey(APPTYPE);
            if (regAppKey != null)
            {
                // Removes the whole file type tree, including the icon, command and handler
                // subkeys written by RegistLanlalorMedia.
                Registry.ClassesRoot.DeleteSubKeyTree(APPTYPE);
            }
        }

        #endregion

        #region RegistContextMenuHandlers(右クリックメニューハンドラの登録)

        /// <summary>
        /// 右クリックメニューハンドラを追加を行うメソッド
        /// </summary>
        public static void RegistContextMenuHandlers()
        {
            RegistryKey regExtKey = null;
            RegistryKey regSubKey = null;

            foreach (string ext in ExtConst.ALL_EXT)
            {
                regExtKey = Registry.ClassesRoot.CreateSubKey(ext);
                // If the extension's default value names a file type T, the handler goes under
                // T\ShellEx\ContextMenuHandlers. An extension with no default value is pointed at
                // the file type of this program, which already carries the handler.
                if (regExtKey != null && regExtKey.GetValue("") != null)
                {
                    string sub = regExtKey.GetValue("").ToString();
                    // When T is already this program's file type, as on a second registration,
                    // this writes the same key as RegistLanlalorMedia, because registry names
                    // ignore case.
                    regSubKey = Registry.ClassesRoot.CreateSubKey(sub + @"\ShellEx\ContextMenuHandlers\EvmeLio");
                    regSubKey.SetValue("", "{" + ShellExt.GUID_EVMELIO.ToString() + "}");
                    regSubKey.Close();
                }
                else
                {
                    regExtKey.SetValue("", APPTYPE);
                }
                regExtKey.Close();
            }
        }

        /// <summary>
        /// 右クリックメニューハンドラの登録を解除を行うメソッド
        /// </summary>
        public static void UnregistContextMenuHandlers()
        {
            RegistryKey regExtKey = null;
            RegistryKey regHandlerKey = null;

            foreach (string ext in ExtConst.ALL_EXT)
            {
                regExtKey = Registry.ClassesRoot.OpenSubKey(ext, true);
                if (regExtKey != null && regExtKey.GetValue("") != null)
                {
                    string sub = regExtKey.GetValue("").ToString();
                    // 登録時に既定のファイルタイプとしたものは元に戻す
                    if (sub == APPTYPE)
                    {
                        // Only a default value equal to this program's file type is removed, so
                        // extensions owned by other programs keep their association. Passing false
                        // stops DeleteValue from throwing when the value is missing.
                        regExtKey.DeleteValue("", false);
                    }
                    sub = sub + @"\ShellEx\ContextMenuHandlers\EvmeLio";
                    // UnregisterServer deletes the file type tree before this loop runs. For
                    // extensions that pointed at it, this lookup therefore finds nothing and no
                    // delete is attempted.
                    regHandlerKey = Registry.ClassesRoot.OpenSubKey(sub);
                    if (regHandlerKey != null)
                    {
                        Registry.ClassesRoot.DeleteSubKey(sub);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
