/*
 * Contract for drawing into a text box margin: it reports the margin width and paints a given
 * rectangle.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace LANLALOR.WCL
{
	/// <summary>
	/// ITextBoxMarginCustomisePainter の概要の説明です。
	/// </summary>
	public interface ITextBoxMarginCustomisePainter
	{
		int GetMarginWidth();
		void Draw( Graphics gfx, Rectangle rcDraw, bool rightToLeft );
	}
}
