/*
 * Hides the mouse cursor once it has stayed still and shows it again when it moves, by polling
 * Cursor.Position on a Windows Forms timer every 500 ms. Start clears the state and begins
 * polling; Stop shows the cursor if it is hidden and halts the timer. Hiding is held off while the
 * display form reports its control form in front in full screen.
 */
using System;
using System.Windows.Forms;

namespace LANLALOR.EvmeLio
{
    /// <summary>
    /// カーソルサービス
    /// </summary>
    public class CursorService
    {
        private const int COUNT_HIDE = 0;

        private Timer _timer;
        private DisplayForm _dispForm;
        private int _hideCount = 0;

        private System.Drawing.Point _prevPoint = System.Drawing.Point.Empty;
        private System.Drawing.Point _curPoint = System.Drawing.Point.Empty;
        private bool _isHide = false;

        public CursorService(DisplayForm dispForm)
        {
            _dispForm = dispForm;
            _timer = new Timer();
            _timer.Tick += new EventHandler(Timer_Tick);
            _timer.Interval = 500;
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Enabled = false;
            _timer = null;
        }

        public void Start()
        {
            _isHide = false;
            _hideCount = 0;
            _timer.Enabled = true;
            _timer.Start();
        }

        public void Stop()
        {
            // Windows counts Cursor.Hide and Cursor.Show calls, so Show is called only when this
            // service hid the cursor, which keeps the count balanced.
            if (_isHide)
            {
                Cursor.Show();
                _isHide = false;
            }
            _timer.Stop();
            _timer.Enabled = false;
        }

        private void Timer_Tick(object sender, System.EventArgs e)
        {
            _curPoint = Cursor.Position;

            if (_prevPoint == _curPoint)
            {
                _hideCount++;
            }
            else
            {
                _hideCount = 0;
            }

            // Eight unchanged ticks at 500 ms mean the cursor has been still for about four
            // seconds; any movement resets the count.
            if (_hideCount >= 8 && !_isHide && !_dispForm.IsControlFormFrontOnFullScreen)
            {
                Cursor.Hide();
                _isHide = true;
            }
            else if( _hideCount == 0 && _isHide )
            {
                Cursor.Show();
                _isHide = false;
            }

            _prevPoint = Cursor.Position;
        }
    }
}
