/*
 * TextBox that marks Enter and Escape key presses handled, so the base text box does not process
 * those characters.
 */
using System.Windows.Forms;

namespace LANLALOR.WCL
{
    public class LanlalorTextBox : TextBox
    {
        public LanlalorTextBox()
            : base()
        {
        }


        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (e.KeyChar == '\r' || e.KeyChar == ((char)Keys.Escape))
            {
                e.Handled = true;
            }
        }
    }
}
