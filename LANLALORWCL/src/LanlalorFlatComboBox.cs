/*
 * Gives a standard combo box a flat look by painting over the native control. WndProc lets the
 * base control paint first, then draws a border and a custom drop-down button onto the
 * whole-window device context. The state set by UpdateState on focus and mouse messages decides
 * whether that border and button outline are grey or blue. Shell autocomplete can be attached to
 * the inner edit box, but only when the window handle is created. In OwnerDraw modes, list items
 * are drawn as single-line text using a brush that is kept in step with ForeColor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace LANLALOR.WCL
{
    [ToolboxBitmap(typeof(ComboBox))]
    public class LanlalorFlatComboBox : ComboBox
    {
        public const int WM_ERASEBKGND = (0x0014);
        public const int WM_PAINT = (0x000F);
        public const int WM_NC_PAINT = (0x0085);
        public const int WM_PRINTCLIENT = (0x0318);
        private const int DROPDOWNWIDTH = 15;


        // SendMessage
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(
            IntPtr hwnd,
            int wMsg,
            IntPtr wParam,
            IntPtr lParam
        );

        // GetWindowDC
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern IntPtr GetWindowDC(
            IntPtr hWnd
        );

        // ReleaseDC
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern int ReleaseDC(
            IntPtr hWnd,
            IntPtr hDC
        );

        // FindWindowEx
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr FindWindowEx(
            IntPtr hWndParent,
            IntPtr hwndChildAfter,
            string lpszClass,
            string lpszWindow
        );


        // SHAutoComplete
        [System.Runtime.InteropServices.DllImport("shlwapi.dll")]
        public static extern int SHAutoComplete(
            IntPtr hwndEdit,
            SHAutoCompleteFlags dwFlags
        );

        /// <summary>
        /// Bit flags passed straight to SHAutoComplete and combined with bitwise OR; SHACF_URLALL
        /// is URLHISTORY | URLMRU, that is 0x2 | 0x4 = 0x6.
        /// </summary>
        [FlagsAttribute]
        public enum SHAutoCompleteFlags : uint
        {
            SHACF_DEFAULT = 0x00000000,
            SHACF_FILESYSTEM = 0x00000001,
            SHACF_URLALL = (SHACF_URLHISTORY | SHACF_URLMRU),
            SHACF_URLHISTORY = 0x00000002,
            SHACF_URLMRU = 0x00000004,
            SHACF_USETAB = 0x00000008,
            SHACF_FILESYS_ONLY = 0x00000010,
            SHACF_AUTOSUGGEST_FORCE_ON = 0x10000000,
            SHACF_AUTOSUGGEST_FORCE_OFF = 0x20000000,
            SHACF_AUTOAPPEND_FORCE_ON = 0x40000000,
            SHACF_AUTOAPPEND_FORCE_OFF = 0x80000000
        }

        /// <summary>
        /// Read only in OnHandleCreated, so it must be set before the handle exists; changing it
        /// afterwards has no effect until the handle is recreated.
        /// </summary>
        private bool _enabledAutoComplete = false;
        /// <summary>
        /// AutoCompleteの設定
        /// </summary>
        public bool EnabledAutoComplete
        {
            get
            {
                return _enabledAutoComplete;
            }
            set
            {
                _enabledAutoComplete = value;
            }
        }

        private SHAutoCompleteFlags _autoCompleteFlags = SHAutoCompleteFlags.SHACF_URLALL;
        /// <summary>
        /// EnabledAutoCompleteがtrueの場合のSHAutoCompleteのフラグ
        /// </summary>
        public SHAutoCompleteFlags AutoCompleteFlags
        {
            get
            {
                return _autoCompleteFlags;
            }
            set
            {
                _autoCompleteFlags = value;
            }
        }

        private Color _dropDownButtonBackColor = Color.Pink;
        /// <summary>
        /// DropDownButtonのバックカラー
        /// </summary>
        public Color DropDownButtonBackColor
        {
            get
            {
                return _dropDownButtonBackColor;
            }
            set
            {
                _dropDownButtonBackColor = value;
            }
        }

        private Color _dropDownButtonForeColor = Color.Blue;
        /// <summary>
        /// DropDownButtonのフォアカラー
        /// </summary>
        public Color DropDownButtonForeColor
        {
            get
            {
                return _dropDownButtonForeColor;
            }
            set
            {
                _dropDownButtonForeColor = value;
            }
        }

        /// <summary>
        /// Written only by UpdateState and read by PaintFlatControlBorder and PaintFlatDropDown;
        /// only the focused value changes their colors.
        /// </summary>
        private States _state = States.normal;
        //Property to define various states in combobox

        private bool _enabledGradient = true;
        /// <summary>
        /// DropDownButtonにグラデーションを使用するかどうか
        /// </summary>
        public bool EnabledGradient
        {
            get
            {
                return _enabledGradient;
            }
            set
            {
                _enabledGradient = value;
            }
        }

        /// <summary>
        /// Brush used by OnDrawItem for item text; the ForeColor setter replaces it so owner-drawn
        /// text follows ForeColor.
        /// </summary>
        private Brush _foreBrush = new SolidBrush(Color.Black);
        //Forcolor用のSolidBrush
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                _foreBrush.Dispose();
                _foreBrush = new SolidBrush(value);
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // Repaint at once, because the WM_PAINT handling draws an inner rectangle in
                // BackColor over the native border.
                base.BackColor = value;
                Invalidate();
            }
        }

        private bool _isXpOrAbove = false;  //OS is xp or above
        private bool _enabledHoverPaint = true;
        /// <summary>
        /// マウスオーバー時の描画を行うかどうか
        /// </summary>
        public bool EnabledHoverPaint
        {
            get
            {
                return _enabledHoverPaint;
            }
            set
            {
                _enabledHoverPaint = value;
            }
        }

        public LanlalorFlatComboBox()
		{
            // Double buffering limits flicker, and ResizeRedraw repaints the whole control on
            // resize so the drop-down button is drawn again at the new right edge.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            _autoCompleteFlags = SHAutoCompleteFlags.SHACF_URLALL;
            _isXpOrAbove = IsXpOrAbove();

        }

        /// <summary>
        /// 使用されているリソースに後処理をします。
        /// </summary>
        protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                _foreBrush.Dispose();
            }
            base.Dispose(disposing);
		}

        //Override the DrawItem event on the ComboBox
        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            // With DrawMode.Normal the native control draws the items, so the custom drawing below
            // is used only in the OwnerDraw modes.
            if (this.DrawMode == DrawMode.Normal)
            {
                base.OnDrawItem(e);
                return;
            }
            //Drawing on that area
            e.DrawBackground();
            string sText;
            // Index is -1 when the edit area is drawn with no selection, so an empty string is
            // drawn there.
            if (e.Index >= 0)
            {
                sText = GetItemText(Items[e.Index]);
            }
            else
            {
                sText = string.Empty;
            }

            // The text stays left-aligned, vertically centred and on one line, and is clipped to
            // the item bounds.
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            e.Graphics.DrawString(sText, this.Font, _foreBrush, e.Bounds, sf);
            sf.Dispose();
            //Focus Rectangle
            e.DrawFocusRectangle();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // SHAutoComplete attaches to an edit window, so it can only run once the handle and
            // its child edit control exist.
            if (_enabledAutoComplete)
            {
                //ComboBoxのエディットコントロールのハンドルを取得
                IntPtr hWnd = FindWindowEx(this.Handle, IntPtr.Zero, "EDIT", null);
                if (!IntPtr.Zero.Equals(hWnd))
                {
                    //ComboBoxのエディットコントロールにオートコンプリートを追加
                    SHAutoComplete(hWnd, _autoCompleteFlags);
                }
            }

            base.OnHandleCreated(e);
        }

        protected override void WndProc(ref Message m)
        {
            // Simple style shows its list all the time and has no drop-down button, so every
            // message goes to the native control with no custom painting.
            if (this.DropDownStyle == ComboBoxStyle.Simple)
            {
                base.WndProc(ref m);
                return;
            }
            //custom drawing of Border on WM_NCPAINT
            IntPtr hDC = GetWindowDC(this.Handle);
            Graphics g = Graphics.FromHdc(hDC);
            switch (m.Msg)
            {
                case WM_PAINT:
                    {
                        // The base control paints first; drawing the overlay afterwards keeps the
                        // native paint from covering it.
                        base.WndProc(ref m);
                        Pen p;
                        if (this.Enabled == true)
                        {
                            // A 2-pixel pen in the background color, or in the Control color when
                            // disabled, hides the native 3D edge inside the flat border.
                            p = new Pen(this.BackColor,2);
                        }
                        else
                         {
                             p = new Pen(SystemColors.Control,2);
                         }
                         // Example: for a 121×21 control this is (2,2,118,18), which lies just
                         // inside the 1-pixel border drawn next.
                         g.DrawRectangle(p, new Rectangle(2, 2, Width - 3, Height - 3));
 
                         PaintFlatControlBorder(this,g); 
                         PaintFlatDropDown(this,g);    
                        p.Dispose();
                    }
                    break;
                case WM_NC_PAINT:
                    {
                        // Erases the background with the window DC and then has the client area
                        // print itself, so the frame is drawn without the native non-client
                        // painting.
                        SendMessage(this.Handle, WM_ERASEBKGND, hDC, IntPtr.Zero);
                        SendPrintClientMsg();
                        PaintFlatControlBorder(this,g); 
                        // Base WndProc is not called here, so the native frame is never drawn.
                        m.Result = (IntPtr)1; //Message was processed
                    }
                    break;
                case WM_PRINTCLIENT:
                    {
                        base.WndProc(ref m);
                    }
                    break;
                // The base handles the message first so that Focused and DroppedDown already hold
                // their new values when UpdateState reads them.
                case 0x0007: // WM_SETFOCUS
                case 0x0008: // WM_KILLFOCUS
                case 0x0200: // WM_MOUSEMOVE
                case 0x02A1: // WM_MOUSEHOVER
                case 0x02A3: // WM_MOUSELEAVE
                    {
                        base.WndProc(ref m);
                        UpdateState();
                    }
                    break;
                default:
                    {
                        base.WndProc(ref m);
                    }
                    break;
            }

            ReleaseDC(m.HWnd, hDC);
            g.Dispose();
        }

        /// <summary>
        /// Passes a client-area DC in WM_PRINTCLIENT so that the base control renders its client
        /// area into it; the HDC must be released before the Graphics is disposed.
        /// </summary>
        private void SendPrintClientMsg()
        {
            // 描画中の画面の性質を取得する
            Graphics gra = this.CreateGraphics();
            // 描画中の画面の性質からデバイスコンテキストのハンドルを取得する
            IntPtr dc = gra.GetHdc();
            SendMessage(this.Handle, WM_PRINTCLIENT, dc, IntPtr.Zero);
            gra.ReleaseHdc(dc);
            gra.Dispose();
        }

        /// <summary>
        /// Draws a 1-pixel outline around the whole window: blue when focused or hovered,
        /// ControlDark in all other states.
        /// </summary>
        private void PaintFlatControlBorder(Control ctrl, System.Drawing.Graphics g)
        {
            Rectangle rect = new Rectangle(0, 0, ctrl.Width, ctrl.Height);
            if (_state != States.focused) //Normal
            {
                ControlPaint.DrawBorder(g, rect, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            else // Focused
            {
                ControlPaint.DrawBorder(g, rect, Color.Blue, ButtonBorderStyle.Solid);
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        public void PaintFlatDropDown(Control ctrl, Graphics g)
        {
            // Drawing goes through a new Graphics for the client area, which is disposed together
            // with every brush and pen at the end.
            Graphics ctrlGraphics = ctrl.CreateGraphics();

            //パラメータ
            int cx = SystemInformation.VerticalScrollBarWidth;
            // Example: a width of 121, a height of 21 and a scroll-bar width of 17 give the button
            // (102,0,18,20); the arrow points are then (108,9), (114,9) and (111,12).
            Rectangle btnBounds = new Rectangle(ctrl.Width - cx - 2, 0, cx + 1, ctrl.Height - 1);

            //▼の描画座標
            PointF[] downArrow = new PointF[3]{  
                    new PointF(btnBounds.Left + btnBounds.Width / 2 - 3, btnBounds.Top + btnBounds.Height / 2 - 1),  
                    new PointF(btnBounds.Left + btnBounds.Width / 2 + 3, btnBounds.Top  + btnBounds.Height / 2 - 1),  
                    new PointF(btnBounds.Left + btnBounds.Width / 2, btnBounds.Top  + btnBounds.Height / 2 + 2)};  

            Brush b = null;
            if (EnabledGradient)
            {
                // Vertical gradient (90°) from the back color down to a very slightly darker shade
                // of it.
                b = new System.Drawing.Drawing2D.LinearGradientBrush(btnBounds, _dropDownButtonBackColor, ControlPaint.Dark(_dropDownButtonBackColor, 0.01F), 90.0F);
            }
            else
            {
                b = new SolidBrush(_dropDownButtonBackColor);
            }


            //▼ドロップダウンボタン描画
            // fill background
            ctrlGraphics.FillRectangle(b, btnBounds);

            Brush brush = new SolidBrush(_dropDownButtonForeColor);
            ctrlGraphics.FillPolygon(brush, downArrow, System.Drawing.Drawing2D.FillMode.Winding);
            //▼ドロップダウンボタン描画ここまで

            Pen p = new Pen(_dropDownButtonForeColor);
            ctrlGraphics.DrawPolygon(p, downArrow);

            //▼ドロップダウンボタンのボーダー描画
            Pen pRectangle;
            // The same rule as the control border applies: dropped-down and disabled states also
            // get the grey outline.
            if (_state != States.focused) //Normal
            {
                pRectangle = new Pen(SystemColors.ControlDark);
            }
            else // Focused
            {
                pRectangle = new Pen(Color.Blue);
            }
            //ボーダー描画
            ctrlGraphics.DrawRectangle(pRectangle, btnBounds);
            //▲ドロップダウンボタンのボーダー描画ここまで

            ctrlGraphics.Dispose();
            b.Dispose();
            brush.Dispose();
            p.Dispose();
            pRectangle.Dispose();
        }

        //Function which updates the current state of ComboBox to any of the 4 defined states.
        public void UpdateState()
        {
            // The previous state is kept so that a repaint is asked for only when the state really
            // changes, not on every mouse move.
            States oldState = _state;
            if (this.Enabled == true)
            {
                if (this.DroppedDown == true)
                {
                    _state = States.dropeddown;
                }
                else
                {
                    // Hovering over the client area counts as focused, so the blue outline shows
                    // on mouse-over as well as on keyboard focus.
                    if (this.ClientRectangle.Contains(PointToClient(MousePosition)))
                    {
                        _state = States.focused;
                    }
                    else if (this.Focused == true)
                    {
                        _state = States.focused;
                    }
                    else
                    {
                        _state = States.normal;
                    }
                    // With hover painting off, this overrides both hover and real focus, so the
                    // blue outline never appears while the list is closed.
                    if (!this.EnabledHoverPaint)
                    {
                        _state = States.normal;
                    }
                }
            }
            else _state = States.disabled;
            // Invalidate causes WM_PAINT, which is not one of the messages that call UpdateState,
            // so no update loop can form.
            if (_state != oldState)
            {
                this.Invalidate();
            }
        }

        //Function to return the status of OS
        public bool IsXpOrAbove()
        {
            // Example: version 6.1 passes the first test and 5.1 the second, while 5.0 returns
            // false.
            bool isXpOrAbove = false;
            if (Environment.OSVersion.Version.Major > 5)
            {
                isXpOrAbove = true;
            }
            else if ((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor >= 1))
            {
                isXpOrAbove = true;
            }

            return isXpOrAbove;
        }

        /// <summary>
        /// オーバーライドして、EnterキーやEscキーでの「ピー」という音を抑止する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base is still called, so KeyPress subscribers see these keys with Handled
            // already set to true.
            if ((e.KeyChar == '\r') || (e.KeyChar == (char)Keys.Escape))
            {
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }


        /// <summary>
        /// オーバーライドして、ボタンの有効で再描画する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Disabling sets the state to disabled and enabling recomputes it, with a repaint
            // whenever the state changes.
            this.UpdateState();
        }
    }
}
