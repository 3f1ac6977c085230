/*
 * Declares the Win32 structures and user32 entry points the tooltip code calls; TOOLINFO is laid
 * out sequentially so it can be passed by reference as a message's lParam.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// 外部メソッド呼び出しクラス
	/// </summary>
	public sealed class NativeMethods
	{
		#region base consts and defines
		
		/// <summary>
		/// 0x80000000 is above int.MaxValue, so unchecked turns it into the negative int with the
		/// same bits.
		/// </summary>
		public const int WS_POPUP = unchecked((int)0x80000000);

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT 
		{ 
			public int left, top, right, bottom;

			public RECT(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}

			/// <summary>
			/// Right and bottom come from adding the size; for example, point (10,20) with size
			/// 30x40 gives right 40 and bottom 60.
			/// </summary>
			public RECT(Point topLeft, Size size)
			{
				this.left = topLeft.X;
				this.top = topLeft.Y;
				this.right = topLeft.X + size.Width;
				this.bottom = topLeft.Y + size.Height;
			}
		}
		#endregion

		/// <summary>
		/// CharSet.Auto with LPTStr marshals text as ANSI or Unicode to match
		/// Marshal.SystemDefaultCharSize, the same test BallonToolTip uses to pick the A or W
		/// messages.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct TOOLINFO 
		{
			public int cbSize;
			public int flags;
			public IntPtr hwnd;
			public IntPtr uId;
			public RECT rect;
			public IntPtr hinst;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string text;
			public IntPtr lparam;
		}

		/// <summary>
		/// Passing -1 as hWndInsertAfter makes SetWindowPos place the window above all non-topmost
		/// windows.
		/// </summary>
		public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

		[DllImport("user32", EntryPoint="SetWindowPos")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);
		[DllImport("user32", EntryPoint="SendMessage")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, ref TOOLINFO lParam);
		[DllImport("user32", EntryPoint="SendMessage")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		// Disallow instantiation
		private NativeMethods()  
		{
		}
	}
}
