/*
 * Paints a button as a gradient between two colors over the base button, with the fill inset 2
 * pixels. Entering with the mouse saves both colors and replaces them with lighter shades, and
 * leaving restores them. The StartColor and EndColor setters cooperate with those saved copies.
 * The button can instead draw an X glyph, or an image with no text. When disabled, the image is
 * shown as a two-tone embossed copy.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;

namespace LANLALOR.WCL
{
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class LanlalorButton  : System.Windows.Forms.Button
    {
        private System.Drawing.Color _startColor;
        private System.Drawing.Color _endColor;
        private float _angle;
        private bool _enabledOverColor = true;

        private System.Drawing.StringFormat format = new System.Drawing.StringFormat();

        public LanlalorButton()
        {
            _startColor = System.Drawing.Color.Pink;
            _endColor = System.Drawing.Color.HotPink;
            this.ForeColor = System.Drawing.Color.Blue;
            this.FlatStyle = FlatStyle.Standard;
            this.Angle = 0.0F;
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.Location = new System.Drawing.Point(16, 16);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // Show makes an ampersand in Text underline the next character instead of being drawn.
            format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
        }

        public System.Drawing.Text.HotkeyPrefix HotkeyPrefix
        {
            get { return format.HotkeyPrefix; }
            set { format.HotkeyPrefix = value; }
        }

        public System.Drawing.Color EndColor
        {
            get
            {
                return _endColor;
            }

            set
            {
                _endColor = value;
                // While hovered, the new value also replaces the saved color, so MouseLeaveAction
                // restores what was set rather than the older color.
                if (_isMouseOver)
                    { _workEndColor = value; }
                if (this.IsHandleCreated && this.Visible)
                    { this.Invalidate();}
            }
        }

        public System.Drawing.Color StartColor
        {
            get
            {
                return _startColor;
            }

            set
            {
                _startColor = value;
                if (_isMouseOver)
                { _workStartColor = value; }
                if (this.IsHandleCreated && this.Visible)
                { this.Invalidate(); }
            }
        }

        public float Angle
        {
            get
            {
                return _angle;
            }

            set
            {
                _angle = value;
                if (this.IsHandleCreated && this.Visible)
                { this.Invalidate(); }
            }
        }

        public bool EnabledOverColor
        {
            get
            {
                return _enabledOverColor;
            }

            set
            {
                _enabledOverColor = value;
            }
        }

        private bool _isClose = false;
        /// <summary>
        /// 閉じるボタンかどうか
        /// </summary>
        public bool IsClose
        {
            get
            {
                return _isClose;
            }

            set
            {
                _isClose = value;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The base paints the standard button first; the gradient then covers all but a
            // 2-pixel edge, leaving the base border visible.
            base.OnPaint(pe);

            Graphics grfx = pe.Graphics;
            Rectangle rect = this.ClientRectangle;
            rect.Inflate(-2, -2);
            Brush gb = new LinearGradientBrush(rect, _startColor, _endColor, _angle);
            
            grfx.FillRectangle(gb, rect);
            Color c;
            if (this.Enabled == true)
                c = this.ForeColor;
            else
                c = Color.Gray;

            // In close mode only the X is drawn, inset 2 more pixels from the fill; neither the
            // image nor the text is drawn.
            if (this.IsClose)
            {
                using (Pen p = new Pen(c, 1.5F))
                {
                    grfx.DrawLine(p, rect.Left + 2, rect.Top + 2, rect.Right - 2, rect.Bottom - 2);
                    grfx.DrawLine(p, rect.Right - 2, rect.Top + 2, rect.Left + 2, rect.Bottom - 2);
                }
            }
            else
            {
                // The image is drawn only when Text is empty, inset 2 pixels and shifted 1 pixel
                // down and right inside the fill.
                if (this.Image != null && this.Text == string.Empty)
                {
                    Rectangle imageRect = new Rectangle(rect.Location, rect.Size);
                    imageRect.Inflate(-2, -2);
                    imageRect.Offset(1, 1);
                    if (this.Enabled == true)
                    {
                        grfx.DrawImage(this.Image, imageRect);
                    }
                    else
                    {
                        using (Image disabledImage = CreateDisabledImage(this.Image))
                        {
                            grfx.DrawImage(disabledImage, imageRect);
                        }
                    }
                }
                using (Brush b = new SolidBrush(c))
                {
                    grfx.DrawString(this.Text, this.Font, b, rect, format);
                }
            }
            gb.Dispose();
        }


        private System.Drawing.Image CreateDisabledImage(System.Drawing.Image img)
        {
            if (img == null) { return null;}
            // One pixel larger in each direction, so that the highlight at (x+1, y+1) stays inside
            // the bitmap for the last row and column.
            System.Drawing.Bitmap dImage = new System.Drawing.Bitmap(img.Width + 1, img.Height + 1);

            //最初にグレー画像を作成
            System.Drawing.Bitmap grayImage = new Bitmap(img);
            for (int y = 0; y < grayImage.Height; ++y)
            {
                for (int x = 0; x < grayImage.Width; ++x)
                {
                    // Only fully opaque pixels that are not pure white are marked; all others stay
                    // empty in the new bitmap.
                    if (grayImage.GetPixel(x, y).A == 255)
                    {
                        if (grayImage.GetPixel(x, y).GetBrightness() < 1.0)
                        {
                            // Each pixel gets ControlDark, with a ControlLightLight highlight
                            // placed down and to the right. A later pixel's dark value overwrites
                            // an earlier highlight, so highlights remain only along the
                            // lower-right edges of shapes.
                            dImage.SetPixel(x, y, System.Drawing.SystemColors.ControlDark);
                            dImage.SetPixel(x + 1, y + 1, System.Drawing.SystemColors.ControlLightLight);
                        }
                    }
                }
            }
            grayImage.Dispose();
            return dImage;
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            MouseEnterAction();
        }
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e); 
            MouseLeaveAction();
        }

        private Color _workStartColor = Color.Pink;
        private Color _workEndColor = Color.Pink;
        private bool _isMouseOver = false;

        /// <summary>
        /// _isMouseOver is set only after the lightened colors are assigned; setting it earlier
        /// would make the setters store the lightened values as the saved originals.
        /// </summary>
        public void MouseEnterAction()
        {
            if (this._enabledOverColor)
            {
                _workStartColor = this.StartColor;
                _workEndColor = this.EndColor;
                // Example: a factor of 0.5 moves each color halfway toward white.
                this.StartColor = ControlPaint.Light(this.StartColor, 0.5f);
                this.EndColor = ControlPaint.Light(this.EndColor, 0.5f);
                this.Invalidate(true);
                _isMouseOver = true;
            }
            this.Cursor = Cursors.Hand;
        }
        public void MouseLeaveAction()
        {
            // Restores the colors saved on enter. _isMouseOver is cleared even when hover coloring
            // is off.
            if (this._enabledOverColor)
            {
                this.StartColor = _workStartColor;
                this.EndColor = _workEndColor;
                this.Invalidate(true);
            }
            _isMouseOver = false;
            this.Cursor = Cursors.Default;
        }
	}
}
