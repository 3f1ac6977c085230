/*
 * Captures a window's client area by copying those pixels from the screen, so anything lying over
 * the window at that moment is captured too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// スクリーンショットユーティリティクラス
	/// </summary>
	public class ScreenShotUtility
	{
		private ScreenShotUtility(){}

		/// <summary>
		/// ウィンドウの画面をビットマップとして取得する
		/// </summary>
		/// <param name="hWnd">ウィンドウハンドル</param>
		/// <param name="width">幅</param>
		/// <param name="height">高さ</param>
		/// <returns>画像</returns>
		public static Image GetScreenShot(IntPtr hWnd, int width, int height)
		{
			// 閉じたばかりのダイアログの跡が描き直されてから写す（X11では非同期）
			Application.DoEvents();
			// Gets the client origin in screen coordinates; the handle must belong to a control in
			// this process for FromHandle to find it.
			Point location = Control.FromHandle(hWnd).PointToScreen(Point.Empty);
			Bitmap bitmap = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.CopyFromScreen(location, Point.Empty, new Size(width, height));
			}
			return bitmap;
		}
	}
}
