using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// Win32APIクラス
	/// </summary>
	public class Win32
	{
		#region 定数
		/// <summary>非クライアント領域での左ボタン押下</summary>
		public const int WM_NCLBUTTONDOWN = 0xA1;
		/// <summary>タイトルバー</summary>
		public const int HT_CAPTION = 2;
		/// <summary>タイトルバー</summary>
		public const int HTCAPTION = 2;
		/// <summary>データ送信メッセージ</summary>
		public const int WM_COPYDATA = 0x4A;
		#endregion

		#region 構造体
		/// <summary>
		/// WM_COPYDATAで送るデータ
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}
		#endregion

		#region Win32API
		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		private static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

		[DllImport("user32.dll")]
		private static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);
		#endregion

		private Win32(){}

		/// <summary>
		/// 他プロセスのウィンドウであっても強制的に前面に出す
		/// </summary>
		/// <param name="hWnd">ウィンドウハンドル</param>
		public static void AbsoluteSetForegroundWindow(IntPtr hWnd)
		{
			Form form = Control.FromHandle(hWnd) as Form;
			if (form != null)
			{
				form.Activate();
				form.BringToFront();
				return;
			}
			int foreThread = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
			int targetThread = GetWindowThreadProcessId(hWnd, IntPtr.Zero);
			AttachThreadInput(targetThread, foreThread, true);
			SetForegroundWindow(hWnd);
			AttachThreadInput(targetThread, foreThread, false);
		}

		/// <summary>
		/// WM_COPYDATAで文字列（UTF-16、終端なし）を送信する
		/// </summary>
		/// <param name="hWnd">送信先ウィンドウハンドル</param>
		/// <param name="data">送信する文字列</param>
		public static void SendCopyData(IntPtr hWnd, string data)
		{
			COPYDATASTRUCT cds = new COPYDATASTRUCT();
			cds.cbData = data.Length * 2;
			cds.lpData = Marshal.StringToHGlobalUni(data);
			try
			{
				SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref cds);
			}
			finally
			{
				Marshal.FreeHGlobal(cds.lpData);
			}
		}
	}
}
