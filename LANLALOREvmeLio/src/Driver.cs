/*
 * Entry point that allows one running instance. The first process holds a named mutex and runs the
 * main form. A later process finds the running window by its title, forwards its command-line
 * paths to it and ends. Unhandled UI-thread exceptions are shown in a dialog and written to a log
 * with their stack trace.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.IO;

using LANLALOR.Utility;

namespace LANLALOR.EvmeLio
{
    /// <summary>
    /// ドライバです。
    /// </summary>
    public class Driver
    {

        /// <summary>
        /// 発見したかを格納するフィールド
        /// </summary>
        private static bool isDiscovered = false;

        public delegate int EnumerateWindowsCallback(IntPtr hWnd, int lParam);

        [DllImport("user32")]
        public static extern int EnumWindows(EnumerateWindowsCallback lpEnumFunc, int lParam);

        [DllImport("user32", CharSet=CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32")]
        public static extern int IsWindowVisible(IntPtr hWnd);

        #region メインメソッド

        /// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
        [STAThread]
        static void Main()
        {
            //多重起動防止
            Mutex mutex = new Mutex(false, "EvmeLio");
            // A zero timeout makes this a non-blocking check; false means another process owns the
            // mutex, so this one only forwards its arguments and then ends.
            if (mutex.WaitOne(0,false) == false)
            {
                // EnumWindows calls EnumerateWindows for each top-level window until it returns 0;
                // the static isDiscovered flag is set at the first window titled EvmeLio, so
                // enumeration stops there.
                EnumWindows(new EnumerateWindowsCallback(EnumerateWindows), 0); 
            }
            else
            {
                //応答なしハンドラ
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

                Application.Run(new DummyMain());
            }

            // Keeps the mutex reachable until Run returns, so it cannot be collected and released
            // while this instance is still running.
            GC.KeepAlive(mutex);
        }

        #endregion

        #region メソッド

        /// <summary>
        /// WindowHandle走査処理
        /// </summary>
        public static int EnumerateWindows(IntPtr hWnd, int lParam) 
        {
            StringBuilder buf = new StringBuilder(4096);

            if (GetWindowText(hWnd, buf, 4096) != 0)
            {
                //既に起動中のアプリケーションを走査
                if (buf.ToString() == "EvmeLio")
                {
                    // 発見フラグ設定
                    isDiscovered = true;

                    //きたものをファイル名に
                    string[] args = Environment.GetCommandLineArgs();
                    string filenames = string.Empty;
                    // With at least one argument, the filtered text is sent to the found window
                    // even when no argument passed the check; afterwards the window is brought to
                    // the front unless the first argument is /c.
                    if (args.Length > 1)
                    {
                        for (int i=1; i<args.Length; i++)
                        {
                            //一応チェック
                            string arg = args[i];
                            // Only the switches /a and /c and existing files or folders are kept,
                            // each followed by a bar: the arguments /a and C:\x.mp3 give
                            // /a|C:\x.mp3|.
                            if (arg=="/a" || arg=="/c" || File.Exists(arg) || Directory.Exists(arg))
                                filenames += arg + "|";
                        }
                        // アイテムを送信
						Win32.SendCopyData( hWnd, filenames);
                    }
                    // 強制的にActive
                    if (args.Length <= 1 || args[1] != "/c")
                		Win32.AbsoluteSetForegroundWindow(hWnd);
                }
            }

            // 発見した
            if (isDiscovered)
                return 0;
            else
                return 1;
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// 応答なしイベント
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            //MessageBox
            string message = 
                "想定外のエラーが発生しました。" + 
                "\n" + Application.StartupPath + "\\LanlalorLog.txt" + 
                "を作者に送って頂けると品質向上の助けになります。";
            message += "\n\n";
            message += "*** エラー内容 ***";
            message += "\n" + e.Exception.Message;

            //MessagBoxでエラーの表示
            MsgBoxManager.ShowError( Application.ProductName, message);

            ////Log出力
            message += "\n" + e.Exception.StackTrace;
            // Written after the dialog closes, so the log entry also holds the stack trace that
            // the dialog left out.
            LanlalorLogger.GetInstance().FileWrite(message);
        }

        #endregion
        public Driver()
        {
        }

    }
}
