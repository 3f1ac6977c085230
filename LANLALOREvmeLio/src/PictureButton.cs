/*
 * A PictureBox that takes keyboard focus when the mouse pointer rests on it.
 */
using System;
using System.Windows.Forms;

namespace LANLALOR.EvmeLio
{
	//======================================================
	//PictureButton
	//------------------------------------------------------
	//	概要	:ピクチャーボタンクラス
	//	作成日	:2004/07/21
	//	更新日	:2004/07/21
	//	備考	:-
	//======================================================
	public class PictureButton : PictureBox
	{
		public PictureButton()
		{
			this.MouseHover += new EventHandler(PictureButton_MouseHover);
			this.MouseLeave += new EventHandler(PictureButton_MouseLeave);
		}

		/// <summary>
		/// MouseHover fires only after the pointer has stayed still over the control for a moment,
		/// not as soon as it enters.
		/// </summary>
		private void PictureButton_MouseHover(object sender, EventArgs e)
		{
			//フォーカスをあてる
			this.Focus();
		}

		private void PictureButton_MouseLeave(object sender, EventArgs e)
		{
		}

	}
}
