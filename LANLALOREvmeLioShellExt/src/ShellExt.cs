/*
 * A COM shell context menu extension that adds a play item and an add-to-playlist item for the
 * selected files, plus a codec item for a single .avi file, and starts the player with those
 * files. The shell calls Initialize first, which reads the selected paths from the data object
 * into _fileEntries; QueryContextMenu and InvokeCommand both depend on that field. InvokeCommand
 * finds the executable through the install path written at registration. The static members
 * register the class with COM and the GAC and write the registry entries through RegisterHelper.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.EnterpriseServices.Internal;

namespace LANLALOR.EvmeLio.ShellExt
{
    //
    // EvmeLioシェル拡張クラス
    //
    [ComVisible(true), 
        Guid("8775028F-CBB3-4cca-B998-8AF4F933B6D5")]
    public class ShellExt : IContextMenu, IShellExtInit
    {
        #region 定数

        /// <summary>失敗を意味する定数</summary>
        public const int E_INVALIDARG = unchecked((int)0x80000003);
        /// <summary>成功を意味する定数</summary>
        public const int S_OK = 0;
        /// <summary>失敗を意味する定数</summary>
        private const int E_FAIL = unchecked((int)0x80004005);

        /// <summary>GUID取得</summary>
        public static Guid GUID_EVMELIO =
                        new Guid("8775028F-CBB3-4cca-B998-8AF4F933B6D5");

        #endregion

        #region Win32API関数定義

        [DllImport("user32.dll")]
        public static extern bool InsertMenu(HMenu hMenu, 
                                     int wPosition, 
                                     MenuFlags wFlags,
                                     int wIDNewItem,
                                     string lpNewItem);

        [DllImport("shell32", CharSet=CharSet.Auto)]
        public static extern int SHGetPathFromIDList(
                                     IntPtr pidl, StringBuilder pszPath);

        [DllImport("shell32.dll")]
        public static extern int DragQueryFile(IntPtr hDrop, uint iFile, [Out] StringBuilder lpszFile, int cch); 

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium([In]ref STGMEDIUM pmedium);

        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr hMem);

        /// <summary>
        /// Arguments for SHChangeNotify, used by ShellNotifyAssociateIcon to report that file
        /// associations changed.
        /// </summary>
        const int SHCNE_ASSOCCHANGED = 0x08000000;
        const int SHCNF_FLUSH = 0x1000;
        [DllImport("shell32.dll")]
        private static extern void SHChangeNotify(int wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        #endregion

        #region 変数

        /// <summary>ドラッグ＆ドロップ情報</summary>
        string[]  _fileEntries = null;

        #endregion

        #region Interface関数定義

        //
        // CONTEXTMENUインターフェクト関数定義
        //

        [PreserveSig]
        public int QueryContextMenu(HMenu hmenu, int iMenu, int idCmdFirst, int idCmdLast, CMF uFlags)
        {
            int count = 0;
            // Items are added when none of the default-only, verbs-only or no-verbs flags is set,
            // or when the explore flag is set.
            if ((uFlags &
                     (CMF.CMF_DEFAULTONLY | CMF.CMF_VERBSONLY | CMF.CMF_NOVERBS)) == 0 ||
                     (uFlags & CMF.CMF_EXPLORE) != 0)
            {
                // _fileEntries is null when Initialize failed or has not run, and then no items
                // are added.
                if (_fileEntries != null)
                {
                    // Each item goes one position further below iMenu and takes the next command
                    // id, so the offsets are 0 for play, 1 for add and 2 for codec. InvokeCommand
                    // and GetCommandString rely on those offsets.
                    InsertMenu(hmenu, iMenu + ++count, MenuFlags.MF_BYPOSITION, 
                                                   idCmdFirst++, "EvmeLioで再生(&P)");
                    InsertMenu(hmenu, iMenu + ++count, MenuFlags.MF_BYPOSITION, 
                                                   idCmdFirst++, "EvmeLioのプレイリストに追加(&A)");
                    // ToUpper makes the check ignore case, so both .avi and .AVI qualify.
                    if (_fileEntries.Length == 1 &&
                        Path.GetExtension(_fileEntries[0]).ToUpper() == ".AVI")
                    {
                        InsertMenu(hmenu, iMenu + ++count, MenuFlags.MF_BYPOSITION, 
                                                   idCmdFirst++, "EvmeLioでコーデック表示(&C)");
                    }
                    // With one .avi file selected, three items are inserted and count ends at 4.
                    // With any other selection, two are inserted and count ends at 3.
                    count++;
                }
            }
            return count;
        }

        [PreserveSig]
        public int InvokeCommand(IntPtr pici)
        {
            // This value is returned for any verb outside 0 to 2 and for any exception below.
            int result = E_INVALIDARG;
            try
            {
                INVOKECOMMANDINFO ici =
                    (INVOKECOMMANDINFO)Marshal.PtrToStructure(pici, typeof(INVOKECOMMANDINFO));
                // The low word of verb is taken as the item offset assigned in QueryContextMenu.
                uint nVerbNumber = LOWORD(ici.verb);
                if (nVerbNumber >= 0 && nVerbNumber <= 2)
                {
                    //--------------------------------
                    // 起動コマンド作成
                    //--------------------------------
                    string commands = string.Empty;
                    // Offset 0 plays the files with no switch, 1 adds them to the playlist with
                    // /a, and 2 shows the codec with /c.
                    if (nVerbNumber == 1)
                    {
                        commands = "/a ";
                    }
                    else if (nVerbNumber == 2)
                    {
                        commands = "/c ";
                    }

                    foreach (string file in _fileEntries)
                    {
                        // Drive roots such as D:\ stay unquoted, because a backslash before a
                        // closing quote would be read as an escaped quote. For example, offset 1
                        // with C:\a b.mp3 and D:\ gives /a "C:\a b.mp3" D:\.
                        if (file.EndsWith(@":\"))
                        {
                            commands = commands + file + " ";
                        }
                        else
                        {
                            commands = commands + "\"" + file + "\" ";
                        }
                    }
                    commands = commands.TrimEnd(' ');

                    // Reads the key written by RegisterHelper.RegistInstallPath. If the key or its
                    // value is missing, an exception is thrown here and the empty catch turns it
                    // into E_INVALIDARG.
                    RegistryKey installKey = Registry.LocalMachine.OpenSubKey(
                                @"SOFTWARE\LANLALOR Project\EvmeLio");
                    string value = installKey.GetValue("InstallPath").ToString();
                    installKey.Close();
                    value = Path.Combine(value, "EvmeLio.exe");
                    Process.Start(value, commands);
                    result = S_OK;
                }
            }
            catch
            {
            }
            return result;
        }

        [PreserveSig]
        public int GetCommandString(int idcmd, uint uflags, int reserved, IntPtr commandstring, int cch)
        {
            // Only the ANSI help-text request is answered; verb names, validation and all Unicode
            // requests return E_INVALIDARG.
            switch (uflags)
            {
                case (uint)GCS.HELPTEXT:
                {
                    string command = string.Empty;

                        // An idcmd outside 0 to 2 leaves the text empty, so only the terminating
                        // zero is written.
                        if (idcmd == 0)
                        {
                            command = "EvmeLioで再生";
                        }
                        else if (idcmd == 1)
                        {
                            command = "EvmeLioのプレイリストに追加";
                        }
                        else if (idcmd == 2)
                        {
                            command = "EvmeLioでコーデック表示";
                        }

                    // cch is the size of the buffer supplied by the shell, and PokeAnsiString cuts
                    // the text to fit it.
                    PokeAnsiString(commandstring, command, cch);
                    return S_OK;
                }
                default:
                    break;
            }

            return E_INVALIDARG;
        }

        //
        // SHELLEXTINITインターフェクト関数定義
        //

        [PreserveSig]
        public int Initialize(IntPtr pidlFolder, 
                              IDataObject lpdobj, uint hKeyProgID)
        {
            if (lpdobj == null)
                return E_FAIL;

            // Requests the dropped-file list (CF_HDROP) in global memory, for the content aspect
            // and all of the data.
            FORMATETC fEtc = new FORMATETC();    /* format etc structure     */
            fEtc.cfFormat = CLIPFORMAT.CF_HDROP;
            fEtc.ptd = 0;
            fEtc.dwAspect = DVASPECT.DVASPECT_CONTENT;
            fEtc.lindex = -1;
            fEtc.tymed = TYMED.TYMED_HGLOBAL;
            STGMEDIUM stg = new STGMEDIUM();
            int hr = lpdobj.GetData(ref fEtc, ref stg);
            if (hr >= 0)
            { 
                IntPtr hDrop = stg.hGlobal;
                StringBuilder filename = new StringBuilder();
                // An index of 0xFFFFFFFF makes DragQueryFile return the number of files instead of
                // a name.
                int nFilecount = DragQueryFile(hDrop, 0xFFFFFFFF, filename, 0);
                _fileEntries = new string[nFilecount];

                for (int n = 0; n < nFilecount; ++n)
				{
					filename = new StringBuilder(1024);
                    DragQueryFile(hDrop, (uint)n, filename, filename.Capacity + 1);
                    _fileEntries[n] = filename.ToString();
				}

                // The names are already copied into managed strings, so _fileEntries no longer
                // depends on the global memory once the medium is released.
                GlobalUnlock(stg.hGlobal);
                ReleaseStgMedium(ref stg);

                return S_OK;
            }
            // Clearing the list on failure stops QueryContextMenu from adding items for an earlier
            // selection.
            _fileEntries = null;
            return E_INVALIDARG;
        }

        #endregion

        #region Privateメソッド

        /// <summary>
        /// Encodes theString as Shift-JIS and writes it into the caller's buffer, ending with a
        /// zero byte; when sizeMax is positive, at most sizeMax - 1 bytes are copied. For example,
        /// with sizeMax 4 and a 6-byte string, bytes 0 to 2 are copied, the loop breaks at i = 3,
        /// and the zero goes at index 3.
        /// </summary>
        private void PokeAnsiString(IntPtr memPtr, string theString, int sizeMax)
        {
            // Copy ANSI string
            byte[] ascii = Encoding.GetEncoding("SHIFT-JIS").GetBytes(theString);
            int i = 0;
            for(i=0; i<ascii.Length; i++)
            {
                if (i == sizeMax-1)
                    break;
                Marshal.WriteByte(memPtr, i, ascii[i]);
            }
            // Set the termination character
            Marshal.WriteByte(memPtr, i, 0);
        }

        #endregion

        #region Staticメソッド

        //
        // DLL登録
        //
        [ComRegisterFunction]
        public static void RegisterServer(string key)
        {
            // The order matters. The install path must exist for InvokeCommand, and the file type
            // is written before the extension loop that may point extensions at it. The shell is
            // notified last. Errors are printed to the console and not thrown again.
            try
            {
                RegisterHelper.RegistInstallPath();
                RegisterHelper.RegistLanlalorMedia();
                RegisterHelper.RegistContextMenuHandlers();
                ShellNotifyAssociateIcon();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        //
        // DLL登録解除
        //
        [ComUnregisterFunction]
        public static void UnregisterServer(string key)
        {
            try
            {
                // Removes what RegisterServer wrote. The file type tree is deleted before the
                // extension loop runs, so the loop finds no handler key under it.
                RegisterHelper.UnregistInstallPath();
                RegisterHelper.UnregistLanlalorMedia();
                RegisterHelper.UnregistContextMenuHandlers();
                ShellNotifyAssociateIcon();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        #endregion

        #region Staticプロパティ

        /// <summary>
        /// Returns the runtime directory with a backslash appended, so a file name can be added
        /// directly.
        /// </summary>
        public static string DotNetDirectory
        {
            get
            {
                string netRuntimeDir = RuntimeEnvironment.GetRuntimeDirectory();
                return netRuntimeDir + @"\";
            }
        }

        #endregion

        #region サーバー登録用パブリック静的メソッド

        //
        // EvmeLioシェル拡張登録確認
        //
        public static bool IsRegistration()
        {
            try
            {
                // Returns true when the install key exists, even if it has no InstallPath value; a
                // registry error counts as not registered.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\LANLALOR Project\EvmeLio");
                return key != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //
        // EvmeLioのインストールパスと一致するかを判定する
        //
        public static bool ValidRegistration(string appPath)
        {
            // Trailing backslashes are trimmed from the stored path and the comparison ignores
            // case, so a stored C:\App\ matches C:\APP. appPath is not trimmed, so an appPath
            // ending in a backslash never matches. A missing key throws.
            string val = Registry.LocalMachine.OpenSubKey(@"Software\LANLALOR Project\EvmeLio").GetValue("InstallPath").ToString();
            val = val.TrimEnd('\\');
            return val.ToUpper() == appPath.ToUpper();
        }

        //
        // 登録
        //
        public static void Registration()
        {
            // The DLL is expected in the startup directory of the running Windows Forms
            // application. It is installed into the GAC first and then registered with COM.
            string dllName = System.Windows.Forms.Application.StartupPath + @"\LANLALOR.EvmeLio.ShellExt.dll";

            Publish pub = new Publish();
            pub.GacInstall(dllName);
            pub.RegisterAssembly(dllName);
        }

        //
        // 登録解除
        //
        public static void Unregistration()
        {
            // Reverses Registration for the same DLL path: the DLL is removed from the GAC, then
            // unregistered from COM.
            string dllName = System.Windows.Forms.Application.StartupPath + @"\LANLALOR.EvmeLio.ShellExt.dll";

            Publish pub = new Publish();
            pub.GacRemove(dllName);
            pub.UnRegisterAssembly(dllName);
        }

		/// <summary>
		/// Keeps the low 16 bits, so 0x00010002 gives 2.
		/// </summary>
		private static uint LOWORD(uint val)
		{
			return (val & 0xFFFF);
		}

        // letting the system know that we changed the association
        // KB 314867
        public static void ShellNotifyAssociateIcon()
        {
            // Reports to the shell that file associations changed; SHCNF_FLUSH makes the call
            // return only after the notification has been processed.
            SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_FLUSH, IntPtr.Zero, IntPtr.Zero);
        }

        #endregion
    }
}
