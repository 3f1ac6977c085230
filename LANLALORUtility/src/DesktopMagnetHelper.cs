/*
 * Snaps a form to an edge of the working area of the screen it mostly lies on whenever it is
 * within snapWidth pixels of that edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// フォームをデスクトップの端に吸着させるクラス
	/// </summary>
	public class DesktopMagnetHelper
	{
		private DesktopMagnetHelper(){}

		/// <summary>
		/// 作業領域の端から snapWidth ピクセル以内にあるフォームを端に吸着させる
		/// </summary>
		/// <param name="form">フォーム</param>
		/// <param name="snapWidth">吸着する幅</param>
		public static void Perform(Form form, int snapWidth)
		{
			Rectangle area = Screen.FromControl(form).WorkingArea;
			Point location = form.Location;
			// Left wins over right and top over bottom. For example, with area right 1920, form
			// right 1915, width 400 and snap 10, X becomes 1520.
			if (Math.Abs(form.Left - area.Left) <= snapWidth)
			{
				location.X = area.Left;
			}
			else if (Math.Abs(area.Right - form.Right) <= snapWidth)
			{
				location.X = area.Right - form.Width;
			}
			if (Math.Abs(form.Top - area.Top) <= snapWidth)
			{
				location.Y = area.Top;
			}
			else if (Math.Abs(area.Bottom - form.Bottom) <= snapWidth)
			{
				location.Y = area.Bottom - form.Height;
			}
			if (location != form.Location)
			{
				form.Location = location;
			}
		}
	}
}
