/*
 * Owner-drawn list box that paints selected rows and one emphasised index in its own colours,
 * optionally with an image per row taken from an ImageList by row position. It raises VScroll
 * after scroll messages, navigation keys and wheel turns, and swallows keys pressed with Control
 * alone or Shift alone, passing them to PreKeyDownWithControl instead. With AllowDrop set,
 * dragging with the left button sends the selected items as an object[] and draws an insertion
 * line under the pointer. The Escape flag set in OnQueryContinueDrag keeps the drop effect at None
 * until the next mouse-up or drop. F2 lays a hidden child text box over the selected row for
 * in-place editing; Enter or losing focus writes the text back, and Escape discards it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace LANLALOR.WCL
{
    [ToolboxBitmap(typeof(ListBox))]
    public class LanlalorColorListBox : ListBox
    {
        /// <summary>
        /// WndProc tests for this message only after the base list box has handled it.
        /// </summary>
        private const int WM_VSCROLL = 0x0115;

        private const int SB_HORZ = 0;	//水平方向スクロールバー
        private const int SB_VERT = 1;	//垂直方向スクロールバー
        private const int SB_CTL = 2;		//スクロールバーコントロール
        private const int SB_BOTH = 3;	//水平および垂直スクロールバー

        private const int SIF_RANGE = 0x1;	//nMin,nMaxの値セットフラグ
        private const int SIF_PAGE = 0x2;		//nPageの値セットフラグ
        private const int SIF_POS = 0x4;		//nPosの値セットフラグ
        private const int SIF_DISABLENOSCROLL = 0x8; // disables the scroll bar instead of removing it, when the scroll range is 0.
        private const int SIF_TRACKPOS = 0x10; // the nTrackPos member is valid.
        /// <summary>
        /// Combines range, page, position and track-position bits (0x1 | 0x2 | 0x4 | 0x10 = 0x17)
        /// and leaves out SIF_DISABLENOSCROLL.
        /// </summary>
        private const int SIF_ALL = (SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS);	//全てをセットするフラグ

        /// <summary>
        /// スクロール情報拡張用構造体
        /// </summary>
        public struct SCROLLINFO
        {
            //構造体自身のサイズを格納
            public int cbSize;
            //有効になるデータの組み合わせフラグ
            public int fMask;
            //nMinの値
            public int nMin;
            //nMaxの値
            public int nMax;
            //nPageの値
            public int nPage;
            public int nPos;
            public int nTrackPos;
        }

        //スクロールバーなどの設定
        [DllImport("user32.dll")]
        public static extern int SetScrollInfo(IntPtr hWnd, int n, [MarshalAs(UnmanagedType.Struct)] ref SCROLLINFO lpcScrollInfo, bool fredraw);

        //指定されたウィンドウクライアント領域内容をスクロールする。
        [DllImport("user32.dll")]
        public static extern int ScrollWindowEx(IntPtr hwnd, int dx, int dy, [MarshalAs(UnmanagedType.Struct)] ref NativeMethods.RECT lprcScroll, [MarshalAs(UnmanagedType.Struct)] ref NativeMethods.RECT lprcClip, int hrgnUpdate, [MarshalAs(UnmanagedType.Struct)] ref NativeMethods.RECT lprcUpdate, int fuScroll);


        #region イベント、デリゲート
        /// <summary>
        /// Raised from WndProc, OnKeyDown and OnMouseWheel, so a handler can run even when the
        /// position did not change, for example Up on the first row.
        /// </summary>
        public event EventHandler VScroll;

        /// <summary>
        /// Raised from ProcessCmdKey with the key data; the key is swallowed whether or not a
        /// handler is attached.
        /// </summary>
        public event KeyEventHandler PreKeyDownWithControl;
        #endregion

        private Color _selectForeColor = Color.Yellow;

        private Color _selectBackColor = Color.Red;

        private Color _strongItemColor = Color.White;

        private Color _strongBackColor = Color.HotPink;

        /// <summary>
        /// Drawn indexes are -1 or greater, so -10 matches no row and nothing is emphasised by
        /// default.
        /// </summary>
        private int _strongItemIndex = -10;

        /// <summary>
        /// Client position of the last left-button press; OnMouseMove measures the drag threshold
        /// from it.
        /// </summary>
        private Point _mousePos = Point.Empty;

        /// <summary>
        /// Set when Escape is pressed during a drag and cleared on mouse-up or drop, so the rest of
        /// that gesture cannot start a new drag or accept a drop.
        /// </summary>
        private bool _isEscapePressed = false;

        private Color _lineColor = Color.DarkBlue;

        /// <summary>
        /// Snapshot of the selected items used as the drag payload; OnDragEnter and OnDragOver
        /// accept only data of type object[].
        /// </summary>
        private object[] _dragItems = null;

        private ImageList _imageList;

        private bool _isDrawFocus = false;

        /// <summary>
        /// Child of this list box, so item rectangles can be used directly as its location and
        /// size.
        /// </summary>
        private LanlalorTextBox _txtEdit = null;

        private bool _labelEdit = false;


        public LanlalorColorListBox()
            : base()
        {
            // Without owner drawing OnDrawItem would not run, and none of the colour or image
            // settings would apply.
            this.DrawMode = DrawMode.OwnerDrawFixed;

            _txtEdit = new LanlalorTextBox();
            _txtEdit.BorderStyle = BorderStyle.None;
            _txtEdit.Font = this.Font;
            _txtEdit.Visible = false;
            _txtEdit.LostFocus += new EventHandler(txtEdit_LostFocus);
            _txtEdit.KeyDown += new KeyEventHandler(txtEdit_KeyDown);
            _txtEdit.KeyPress += new KeyPressEventHandler(txtEdit_KeyPress);
            // Reading Handle here creates the text box's window before it is handed on.
            LanlalorFlatComboBox.SHAutoComplete(this._txtEdit.Handle, LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_FILESYS_ONLY);
            this.Controls.Add(_txtEdit);
        }


        /// <summary>
        /// Losing focus commits, so clicking elsewhere keeps the typed text instead of discarding
        /// it.
        /// </summary>
        void txtEdit_LostFocus(object sender, EventArgs e)
        {
            this.EndLabelEdit();
        }


        #region プロパティ
        public Color SelectForeColor
        {
            get
            {
                return this._selectForeColor;
            }
            set
            {
                this._selectForeColor = value;
            }
        }

        public Color SelectBackColor
        {
            get
            {
                return this._selectBackColor;
            }
            set
            {
                this._selectBackColor = value;
            }
        }

        public Color StrongItemColor
        {
            get
            {
                return this._strongItemColor;
            }
            set
            {
                this._strongItemColor = value;
            }
        }

        public Color StrongBackColor
        {
            get
            {
                return this._strongBackColor;
            }
            set
            {
                this._strongBackColor = value;
            }
        }

        /// <summary>
        /// The setter does not repaint; the new emphasis shows only when the rows are next redrawn.
        /// </summary>
        public int StrongItemIndex
        {
            get
            {
                return this._strongItemIndex;
            }
            set
            {
                this._strongItemIndex = value;
            }
        }

        public Color LineColor
        {
            get
            {
                return this._lineColor;
            }
            set
            {
                this._lineColor = value;
            }
        }

        /// <summary>
        /// Images are matched to rows by index: row 3 uses image 3, and rows past the image count
        /// get none.
        /// </summary>
        public ImageList ImageList
        {
            get
            {
                return this._imageList;
            }
            set
            {
                this._imageList = value;
            }
        }

        public bool IsDrawFocus
        {
            get
            {
                return this._isDrawFocus;
            }
            set
            {
                this._isDrawFocus = value;
            }
        }

        /// <summary>
        /// Gates F2 and the Enter, Escape and Ctrl+A handling in the edit box; StartLabelEdit
        /// itself does not check it.
        /// </summary>
        public bool LabelEdit
        {
            get
            {
                return this._labelEdit;
            }
            set
            {
                this._labelEdit = value;
            }
        }
        #endregion


        /// <summary>
        /// Selection takes precedence: a selected row uses the Select colours even when it is also
        /// StrongItemIndex, an unselected StrongItemIndex row uses the Strong colours, and any
        /// other row uses the default background and e.ForeColor.
        /// </summary>
        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            Brush brush = null;

            if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
            {
                if (e.Index == this.StrongItemIndex)
                {
                    brush = new SolidBrush(this.StrongItemColor);
                    Brush b = new SolidBrush(this.StrongBackColor);
                    e.Graphics.FillRectangle(b, e.Bounds);
                    b.Dispose();
                }
                else
                {
                    brush = new SolidBrush(e.ForeColor);
                    e.DrawBackground();
                }
            }
            else
            {
                brush = new SolidBrush(this._selectForeColor);
                Brush b = new SolidBrush(this._selectBackColor);
                e.Graphics.FillRectangle(b, e.Bounds);
                b.Dispose();
            }

            string itemStr = string.Empty;

            try
            {
                // e.Index can be -1, for example when focus is drawn on an empty list; the count
                // test and the catch both leave the text empty in such cases.
                itemStr = this.Items.Count < 1 ? string.Empty : this.Items[e.Index].ToString();
            }
            catch (Exception)
            {
            }

            // Keeps each row on one line, centred vertically and cut with an ellipsis when too
            // wide.
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;

            Rectangle r = e.Bounds;

            if (this._imageList != null && e.Index >= 0 && this._imageList.Images.Count > e.Index)
            {
                e.Graphics.DrawImage(this._imageList.Images[e.Index], e.Bounds.Left, e.Bounds.Top);
                // The text moves right by the image width: with 16-pixel images and a row 200
                // wide, the text rectangle starts at x 16 and is 184 wide.
                r = new Rectangle(this._imageList.ImageSize.Width, e.Bounds.Top, e.Bounds.Width - this._imageList.ImageSize.Width, e.Bounds.Height);
            }

            e.Graphics.DrawString(itemStr, e.Font, brush, r, sf);
            brush.Dispose();
            sf.Dispose();

            // A focus rectangle appears only on selected rows and only when IsDrawFocus is true.
            if (this._isDrawFocus && (e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.DrawFocusRectangle();
            }
        }


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The equality tests mean Control alone or Shift alone; Control+Shift together falls
            // through to the base. Returning true hides these keys from the list box, but while
            // the edit box is visible they pass on so it can use them.
            if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)
            {
                if (!this._txtEdit.Visible)
                {
                    if (this.PreKeyDownWithControl != null)
                    {
                        this.PreKeyDownWithControl(this, new KeyEventArgs(keyData));
                    }
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only the exact unmodified keys count, because KeyData includes modifier bits.
            base.OnKeyDown(e);

            // 矢印キー or HomeKey or  EndKey or PageUp or PageDown
            if (e.KeyData == Keys.Up || e.KeyData == Keys.Down || e.KeyData == Keys.Home || e.KeyData == Keys.End
                || e.KeyData == Keys.PageUp || e.KeyData == Keys.PageDown)
            {
                if (this.VScroll != null)
                {
                    this.VScroll(this, EventArgs.Empty);
                }
            }

            if (this.LabelEdit && e.KeyData == Keys.F2)
            {
                this.StartLabelEdit();
            }
        }


        private void txtEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.LabelEdit)
            {
                // Enter commits and Escape discards; both return before the Ctrl+A test.
                if (e.KeyCode == Keys.Enter)
                {
                    this.EndLabelEdit();
                    return;
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    this.EndLabelEdit(false);
                    return;
                }
                else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
                {
                    this._txtEdit.SelectAll();
                }
            }
        }



        private void txtEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
        }




        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Selects the row under a right-click; IndexFromPoint gives a negative index outside
            // the rows, which leaves the selection as it was.
            if (e.Button == MouseButtons.Right)
            {
                if (this.Items.Count > 0)
                {
                    int index = this.IndexFromPoint(e.X, e.Y);
                    if (index >= 0)
                    {
                        this.SelectedIndex = index;
                    }
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                this._mousePos.X = e.X;
                this._mousePos.Y = e.Y;
            }
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.Button == MouseButtons.Left)
            {
                if (!this.AllowDrop) return;

                // The drag starts once the pointer moves more than one pixel on either axis: a
                // press at (10,10) then a move to (12,10) gives 2 > 1.
                if (Math.Abs(this._mousePos.X - e.X) > 1 || Math.Abs(this._mousePos.Y - e.Y) > 1)
                {
                    if (!this._isEscapePressed && this.SelectedItems != null)
                    {
                        try
                        {
                            lock (this)
                            {
                                this._dragItems = new object[this.SelectedItems.Count];
                                this.SelectedItems.CopyTo(this._dragItems, 0);
                            }
                            // Runs until the drop ends; any exception from the drag is swallowed.
                            this.DoDragDrop(this._dragItems, DragDropEffects.Move);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }


        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Ends the Escape suppression, so the next press can start a new drag.
            this._isEscapePressed = false;
        }


        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (this.VScroll != null)
            {
                this.VScroll(this, EventArgs.Empty);
            }
        }


        protected override void WndProc(ref Message m)
        {
            try
            {
                // The base runs first so VScroll handlers see the new scroll position; exceptions
                // here are swallowed.
                base.WndProc(ref m);

                //メッセージがスクロールだったら
                if (m.Msg == WM_VSCROLL)
                {
                    if (this.VScroll != null)
                    {
                        this.VScroll(this, EventArgs.Empty);
                    }
                }
            }
            catch
            {
            }
        }



        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            // Repaints to erase the insertion line, which is drawn straight onto the screen and is
            // not part of normal painting. Moving the items is left to DragDrop handlers.
            this.Invalidate();
            this._isEscapePressed = false;
        }


        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            if (drgevent.Data.GetDataPresent(typeof(object[])))
            {
                if (this._isEscapePressed)
                {
                    drgevent.Effect = DragDropEffects.None;
                    return;
                }

                drgevent.Effect = DragDropEffects.Move;

                Point p = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                int itemIndex = this.IndexFromPoint(p);

                if (itemIndex < 0) return;

                // r is the row above the one under the pointer (row 0 itself for the first row),
                // so the line marks the boundary just above the hovered row.
                Rectangle r = this.GetItemRectangle(itemIndex == 0 ? 0 : itemIndex - 1);
                if (-1 == itemIndex)
                {
                    this.Invalidate();
                    return;
                }

                using (Graphics g = this.CreateGraphics())
                {
                    if (itemIndex == 0)
                    {
                        // For row 0 the line appears along its top edge while the pointer is no
                        // more than 5 pixels below that edge.
                        if (r.Top + 5 >= p.Y)
                        {
                            using (Pen pen = new Pen(this._lineColor, 3f))
                                g.DrawLine(pen, new Point(r.Left, r.Top), new Point(r.Width, r.Top));
                            return;
                        }
                        this.Invalidate();
                        return;
                    }
                    else
                    {
                        // With 13-pixel rows, hovering row 2 gives r as row 1 with Bottom 26, so
                        // the line is drawn at y 26 while the pointer is between 21 and 31;
                        // farther away the old line is erased.
                        if (r.Bottom - 5 <= p.Y && p.Y <= r.Bottom + 5)
                        {
                            using (Pen pen = new Pen(this._lineColor, 2f))
                                g.DrawLine(pen, new Point(r.Left, r.Bottom), new Point(r.Width, r.Bottom));
                            return;
                        }
                        this.Invalidate();
                        return;
                    }
                }
            }
        }


        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            base.OnQueryContinueDrag(qcdevent);

            // Recorded so that OnDragEnter and OnDragOver report no effect for the rest of this
            // drag.
            if (qcdevent.EscapePressed)
            {
                this._isEscapePressed = true;
            }
        }


        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            // Erases any insertion line left when the pointer leaves.
            this.Invalidate();
        }


        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            if (drgevent.Data.GetDataPresent(typeof(object[])))
            {
                if (this._isEscapePressed)
                {
                    drgevent.Effect = DragDropEffects.None;
                    return;
                }
                drgevent.Effect = DragDropEffects.Move;
            }
        }



        public virtual void StartLabelEdit()
        {
            // With no selected row, nothing happens.
            if (this.SelectedIndex >= 0)
            {
                Rectangle r = this.GetItemRectangle(this.SelectedIndex);
                this._txtEdit.Location = r.Location;
                this._txtEdit.Size = r.Size;
                this._txtEdit.Visible = true;

                // The edit box starts with the item's display text, not the item object.
                this._txtEdit.Text = this.SelectedItem.ToString();
                this._txtEdit.Focus();
            }
        }


        public virtual void EndLabelEdit()
        {
            this.EndLabelEdit(true);
        }


        public virtual void EndLabelEdit(bool reflect)
        {
            // Returning early when hidden stops a second run: after Enter, this.Focus() makes the
            // edit box lose focus, which calls here again and stops at this test.
            if (!this._txtEdit.Visible) return;

            if (reflect)
            {
                // Empty text is never written back, and a written value replaces the item with a
                // plain string.
                if (this._txtEdit.Text != string.Empty && this.SelectedIndex >= 0)
                {
                    this.Items[this.SelectedIndex] = this._txtEdit.Text;
                }
            }

            this._txtEdit.Clear();
            this._txtEdit.Visible = false;
            this.Focus();
        }
    }
}
