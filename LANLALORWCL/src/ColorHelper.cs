using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// フォームやツリービューと、その子コントロールにスキンの色を付けるクラス
	/// </summary>
	public class ColorHelper
	{
		private ColorHelper(){}

		/// <summary>
		/// コントロールとその子コントロールに色を設定する
		/// </summary>
		/// <param name="control">コントロール</param>
		/// <param name="foreColor">前景色</param>
		/// <param name="backColor">背景色</param>
		public static void SetColor(Control control, Color foreColor, Color backColor)
		{
			control.ForeColor = foreColor;
			control.BackColor = backColor;

			LanlalorTabControl tabCtrl = control as LanlalorTabControl;
			if (tabCtrl != null)
			{
				tabCtrl.NoSelectForeColor = foreColor;
				tabCtrl.NoSelectBackColor = backColor;
				tabCtrl.SelectForeColor = foreColor;
				tabCtrl.SelectBackColor = ControlPaint.Dark(backColor, 0.001f);
			}
			LanlalorButton button = control as LanlalorButton;
			if (button != null)
			{
				button.StartColor = ControlPaint.Light(backColor, 0.01f);
				button.EndColor = ControlPaint.Dark(backColor, 0.0001f);
			}
			LanlalorFlatComboBox comboBox = control as LanlalorFlatComboBox;
			if (comboBox != null)
			{
				comboBox.DropDownButtonBackColor = backColor;
				comboBox.DropDownButtonForeColor = foreColor;
			}

			foreach (Control child in control.Controls)
			{
				SetColor(child, foreColor, backColor);
			}
		}
	}
}
