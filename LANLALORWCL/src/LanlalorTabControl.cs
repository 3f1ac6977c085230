/*
 * Owner-drawn tab strip that paints every tab itself and adds several features: reordering tabs by
 * drag and drop between controls that share a TabGroupName, close buttons on each tab and on the
 * strip, right-click selection, and inserting pages at a chosen position. OnPaint calls OnDrawItem
 * for each page. OnDrawItem picks colours from the four colour fields, draws text, icons and close
 * glyphs, and records each tab's close rectangle in _closeRectMap and the strip button in
 * _closeButtonRect. OnMouseDown hit-tests _closeRectMap to raise OnClose for a page, and a 50 ms
 * timer polls the mouse over _closeButtonRect to raise OnClose for the control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LANLALOR.Utility;

namespace LANLALOR.WCL
{
    /// <summary>
    /// タブコントロール。
    /// タブの交換可能。ドロップによるタブのコピー可能。
    /// タブ右クリック時、選択可能
    /// </summary>
    [ToolboxBitmap(typeof(TabControl))]
    public class LanlalorTabControl : TabControl
    {
        /// <summary>
        /// The sender is the TabPage when a per-tab close glyph is clicked in OnMouseDown, and this
        /// control when Timer_Tick detects a press on the strip close button.
        /// </summary>
        public event EventHandler OnClose;

        /// <summary>
        /// When true, hovering underlines the tab title in OnDrawItem, and WM_MOUSEHOVER gives
        /// focus to the control in WndProc.
        /// </summary>
        public bool IsMouseHoverActive { get; set; }

        #region 色関連プロパティ / 描画
        /// <summary>
        /// _bgColor backs the BackColor override, so the getter returns only what was set here, not
        /// the base class's stored colour.
        /// </summary>
        Color _selectForeColor, _selectBackColor, _noSelectForeColor, _noSelectBackColor, _bgColor;
        /// <summary>
        /// 選択時の文字表示色を取得または設定します
        /// </summary>
        public Color SelectForeColor
        {
            get
            {
                return this._selectForeColor;
            }
            set
            {
                this._selectForeColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 選択時の背景色を取得または設定します
        /// </summary>
        public Color SelectBackColor
        {
            get
            {
                return this._selectBackColor;
            }
            set
            {
                this._selectBackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 背景描画用
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public override Color BackColor
        {
            // Every background fill in OnDrawItem and OnVisibleChanged reads this value.
            get { return _bgColor; }
            set
            {
                _bgColor = value;
                this.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is stopped before disposal so Timer_Tick cannot fire during teardown;
            // _closeImage is released here because the constructor created it.
            _timer.Enabled = false;
            _timer.Dispose();
            _closeImage.Dispose();

            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// CanTabExchange gates both starting a drag in OnMouseMove and accepting one in
        /// OnDragOver.
        /// </summary>
        bool _canTabExchange;
        /// <summary>
        /// タブの交換可能を取得もしくは設定します
        /// </summary>
        public bool CanTabExchange
        {
            get { return this._canTabExchange; }
            set { this._canTabExchange = value; }
        }

        /// <summary>
        /// Client position of the last mouse press; OnMouseMove starts a drag only after the
        /// pointer moves more than 5 pixels from it.
        /// </summary>
        Point _mousePos;

        /// <summary>
        /// Used as both the drawn icon size and the text offset in OnDrawItem, independent of the
        /// ImageList's own image size.
        /// </summary>
        Size _imageSize;
        /// <summary>
        /// 表示している画像のサイズを取得もしくは設定する
        /// </summary>
        public Size ImageSize
        {
            get
            {
                return this._imageSize;
            }
            set
            {
                this._imageSize = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 非選択時の文字表示色を取得または設定します
        /// </summary>
        public Color NoSelectForeColor
        {
            get
            {
                return this._noSelectForeColor;
            }
            set
            {
                this._noSelectForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 非選択時の背景色を取得または設定します
        /// </summary>
        public Color NoSelectBackColor
        {
            get
            {
                return this._noSelectBackColor;
            }
            set
            {
                this._noSelectBackColor = value;
                this.Invalidate();
            }
        }

        bool _enabledCloseButton, _enabledSelectedFontBold;
        public bool EnabledSelectedFontBold
        {
            get
            {
                return _enabledSelectedFontBold;
            }
            set
            {
                _enabledSelectedFontBold = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// [×]ボタンの表示を取得もしくは設定します
        /// </summary>
        public bool EnabledCloseButton
        {
            get
            {
                return this._enabledCloseButton;
            }
            set
            {
                this._enabledCloseButton = value;
                // The polling timer runs only while the strip close button is enabled, so turning
                // the button off also stops Timer_Tick.
                _timer.Enabled = value;

                this.Invalidate();
            }
        }

        Image _closeImage;
        /// <summary>
        /// Set to Rectangle.Empty when the strip is too full to show the button; Timer_Tick then
        /// ignores presses.
        /// </summary>
        Rectangle _closeButtonRect;
        // ここからタブに設定したイベントが再呼び出しされてしまう.ロックがうまく動かないので
        // マウスのクリックタイマーを稼働させてクリックAPを取得し再度このスレッドを呼び出さないようにする
        System.Windows.Forms.Timer _timer;
        /// <summary>
        /// Set while Timer_Tick is raising OnClose, so a tick arriving during the handler or the
        /// wait that follows does not raise the event a second time.
        /// </summary>
        volatile bool _processingTimer;

        public LanlalorTabControl()
        {
            // The resource image is copied into a new Bitmap that this control owns and disposes.
            this._closeImage = new Bitmap(Properties.Resources.close);
            // タイマー初期化
            _timer = new System.Windows.Forms.Timer();
            this._timer.Tick += new EventHandler(this.Timer_Tick);

            this._timer.Interval = 50;

            // Maps each tab index (boxed int) to its close-glyph Rectangle; entries are written
            // during drawing and read by OnMouseDown.
            _closeRectMap = new System.Collections.Hashtable();
        }

        /// <summary>
        /// [×]ボタンを表示する場合はTrue
        /// </summary>
        public bool EnabledTabCloseButton
        {
            get
            {
                return this._enabledTabCloseButton;
            }
            set
            {
                // No Invalidate here, so the glyphs appear or disappear only at the next repaint.
                this._enabledTabCloseButton = value;
            }
        }

        System.Collections.Hashtable _closeRectMap;

        /// <summary>
        /// Timer_Tick raises OnClose only when this handle is the foreground window, so while it
        /// stays IntPtr.Zero the strip button never fires.
        /// </summary>
        IntPtr _mainFormHandle;
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        /// <summary>
        /// 親フォームのハンドル
        /// タブコントロールに直接閉じるを使用できるように入れる
        /// </summary>
        public IntPtr MainFormHandle
        {
            get
            {
                return this._mainFormHandle;
            }
            set
            {
                this._mainFormHandle = value;
            }
        }

        /// <summary>
        /// タブのドラッグドロップコピー
        /// </summary>
        public bool CanTabDragCopy
        {
            get { return this._canTabDragCopy; }
            set { this._canTabDragCopy = value; }
        }

        /// <summary>
        /// While true, WndProc skips WM_PAINT and WM_NC_PAINT handling; OnDragDrop sets it around
        /// rebuilding the page list.
        /// </summary>
        bool _paintLock;
        /// <summary>
        /// 描画ロック
        /// </summary>
        public bool PaintLock
        {
            get
            {
                return this._paintLock;
            }
            set
            {
                this._paintLock = value;
            }
        }

        #region #WM_ERASEBKGND
        public const int WM_ERASEBKGND = 0x0014;
        public const int WM_PAINT = 0x000F;
        public const int WM_NC_PAINT = 0x0085;
        public const int WM_PRINTCLIENT = 0x0318;
        public const int WM_MOUSEWHEEL = 0x20A; //マウス 後 
        public const int WM_MOUSEHOVER = 0x02A1; //カーソルを載せただけの時　
        #endregion

        #region 拡張メソッド
        bool _enabledTabCloseButton;

        /// <summary>
        /// The base is not called; each page is drawn through OnDrawItem on the shared Graphics, as
        /// Selected when it is SelectedIndex and as Default otherwise. Any exception while drawing
        /// is swallowed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (this.TabPages.Count > 0)
                {
                    for (int i = 0; i < this.TabPages.Count; i++)
                    {
                        Rectangle rect = this.GetTabRect(i);
                        DrawItemEventArgs diargs = new DrawItemEventArgs(e.Graphics, this.Font, rect, i,
                            (this.SelectedIndex == i ? DrawItemState.Selected : DrawItemState.Default), this.ForeColor, this.BackColor);
                        OnDrawItem(diargs);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// While true, OnSelectedIndexChanged neither raises SelectedIndexChanged nor repaints.
        /// </summary>
        bool _selIndexChangeLock;
        /// <summary>
        /// 選択タブ変更イベントのロック
        /// </summary>
        public bool SelectedIndexChangeLock
        {
            get { return this._selIndexChangeLock; }
            set { this._selIndexChangeLock = value; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {

            if (!SelectedIndexChangeLock)
            {
                try
                {
                    // During a per-tab close the event is held back, but the strip is still
                    // invalidated so the new selection is drawn.
                    if (!_requiredClose)
                    {
                        base.OnSelectedIndexChanged(e);
                    }
                    this.Invalidate();

                }
                catch { }
            }
        }

        /// <summary>
        /// タブコントロールの色を変更する
        /// ※e.Index:Focusの判定
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //新規タブを追加した際,該当の処理を行わないとタブコントロールのBackColor設定が無効になる

            //新規タブの判定
            string title = e.Index >= 0 ? this.TabPages[e.Index].Text : string.Empty;
            // Graphics.Clear wipes the whole drawing surface, not just this tab, so the clear
            // happens before this tab draws. For example, with three Normal tabs and tab 0
            // selected, tab 0 does not clear but tab 1 does; with a single tab, index 0 always
            // clears.
            if ((e.Index == 0 && this.TabCount == 1) ||
                (e.Index == 0 && e.State != DrawItemState.Selected) ||
                (this.SelectedIndex == 0 && this.TabCount >= 2 && e.Index == 1 && this.Appearance == TabAppearance.Normal)
                || (e.Index == 0 && this.Appearance == TabAppearance.FlatButtons))
            {
                // 文字列と違う箇所を描画している処理か?
                e.Graphics.Clear(BackColor);
            }

            TabPage myPage = TabPages[e.Index];
            Rectangle tabRect = GetTabRect(e.Index);

            Brush foreBrush, backBrush;
            // A selected tab gets a vertical (90°) gradient from a lightened colour down to
            // _selectBackColor over e.Bounds; an unselected tab gets a solid fill over its tab
            // rectangle.
            if (e.State == DrawItemState.Selected)
            {
                //タブが選択されている場合（背景色なし）
                foreBrush = new SolidBrush(_selectForeColor);
                backBrush = new LinearGradientBrush(e.Bounds, ControlPaint.Light(_selectBackColor, 1.8f), _selectBackColor, 90F);
                e.Graphics.FillRectangle(backBrush, e.Bounds);
            }
            else
            {
                // タブが選択されていない場合（背景色あり）
                foreBrush = new SolidBrush(_noSelectForeColor);
                backBrush = new SolidBrush(_noSelectBackColor);
                e.Graphics.FillRectangle(backBrush, tabRect);
            }

            // タブページにイメージの指定があるかどうか.
            if (ImageList != null && myPage.ImageIndex >= 0)
            {
                //指定したImageの描画先を取得
                Graphics g = e.Graphics;
                //指定したImageを取得
                Image icon = ImageList.Images[myPage.ImageIndex];
                // イメージを描画
                g.DrawImage(icon, tabRect.Left + 2, tabRect.Top + (tabRect.Height - this.ImageSize.Height) / 2, this.ImageSize.Width, this.ImageSize.Height);
            }

            //文字列を描画するためのパラメータ設定
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisWord;
            // Working on a clone means nfont can always be disposed at the end without disposing
            // the control's own font.
            Font nfont = (Font)e.Font.Clone();

            //マウスオーバー
            Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);
            bool mouseover = tabRect.Contains(p);
            if (_enabledSelectedFontBold && e.State == DrawItemState.Selected)
            {
                try
                {
                    FontStyle fs = mouseover && IsMouseHoverActive ? FontStyle.Bold | FontStyle.Underline : FontStyle.Bold;
                    Font cloned = nfont;
                    nfont = new Font(e.Font, fs);
                    cloned.Dispose();
                }
                catch { }
            }
            else if (mouseover && IsMouseHoverActive)
            {
                // フォントに 下線をつける マウスオーバー
                try
                {
                    Font cloned = nfont;
                    nfont = new Font(e.Font, FontStyle.Underline);
                    cloned.Dispose();
                }
                catch
                {
                }
            }

            #region タブにボタンを付ける場合
            // Close glyph side length; for example, ItemSize.Height 20 gives 20/2 + 2 = 12.
            int buttonSize = this.ItemSize.Height / 2 + 2;
            if (ImageList != null && myPage.ImageIndex >= 0)
            {
                Rectangle textLayoutRect = new Rectangle(tabRect.Left + this.ImageSize.Width + 3, tabRect.Top, tabRect.Width - this.ImageSize.Width - 1, tabRect.Height);
                if (this.EnabledTabCloseButton)
                {
                    // Inflate by -d then Offset by -d keeps the left edge fixed and pulls the
                    // right edge in by 2d. With buttonSize 12, d is 7, so the text loses 14 px on
                    // the right for the glyph.
                    textLayoutRect.Inflate(-(buttonSize - 5), 0);
                    textLayoutRect.Offset(-(buttonSize - 5), 0);
                }
                // Near alignment starts the title right after the icon instead of centring it
                // across the tab.
                sf.Alignment = StringAlignment.Near;
                if (this.Alignment == TabAlignment.Top)
                {
                    textLayoutRect.Offset(0, 2);
                }
                e.Graphics.DrawString(title, nfont, foreBrush, textLayoutRect, sf);
                if (this.EnabledTabCloseButton)
                {

                    // The glyph is right-aligned with a 2 px margin and centred vertically, less
                    // 1. For example, Top 2, Height 20 and buttonSize 12 give x = Right - 14 and y
                    // = 2 + 4 - 1 = 5.
                    Rectangle tabCloseRect = new Rectangle(tabRect.Right - (buttonSize + 2), tabRect.Top + (tabRect.Height - buttonSize) / 2 - 1, buttonSize, buttonSize);
                    e.Graphics.DrawImage(_closeImage, tabCloseRect);
                    // Storing by index lets OnMouseDown hit-test the glyph of whichever tab was
                    // pressed.
                    _closeRectMap[e.Index] = tabCloseRect;
                }
            }
            else if (e.State == DrawItemState.Selected)
            {
                Rectangle textLayoutRect = e.Bounds;
                if (this.EnabledTabCloseButton)
                {
                    // Trimming both sides equally keeps the centred title centred while keeping it
                    // clear of the glyph on the right.
                    textLayoutRect.Inflate(-(buttonSize + 2), 0);
                }
                e.Graphics.DrawString(title, nfont, foreBrush, textLayoutRect, sf);
                if (this.EnabledTabCloseButton)
                {
                    Rectangle tabCloseRect = new Rectangle(e.Bounds.Right - (buttonSize + 2), e.Bounds.Top + (e.Bounds.Height - buttonSize) / 2 - 1, buttonSize, buttonSize);
                    e.Graphics.DrawImage(_closeImage, tabCloseRect);
                    _closeRectMap[e.Index] = tabCloseRect;
                }
            }
            else
            {
                Rectangle textLayoutRect = tabRect;
                if (this.EnabledTabCloseButton)
                {
                    textLayoutRect.Inflate(-(buttonSize + 2), 0);
                }
                // Unselected titles are nudged 3 px down for top tabs and 2 px up otherwise.
                if (this.Alignment == TabAlignment.Top)
                {
                    textLayoutRect.Offset(0, 3);
                }
                else
                {
                    textLayoutRect.Offset(0, -2);
                }

                e.Graphics.DrawString(title, nfont, foreBrush, textLayoutRect, sf);
                if (this.EnabledTabCloseButton)
                {
                    Rectangle tabCloseRect = new Rectangle(tabRect.Right - (buttonSize + 2), tabRect.Top + (tabRect.Height - buttonSize) / 2 - 1, buttonSize, buttonSize);
                    e.Graphics.DrawImage(_closeImage, tabCloseRect);
                    _closeRectMap[e.Index] = tabCloseRect;
                }
            }
            #endregion

            // After the last tab, the strip to its right is filled with BackColor so no base
            // painting shows through.
            if (e.Index == this.TabCount - 1)
            {
                // タブページの描画先を取得
                if (this.Appearance == TabAppearance.Normal)
                {
                    Brush bkBrush = new SolidBrush(this.BackColor);
                    //残りのスペース部分を描画
                    try
                    {
                        e.Graphics.FillRectangle(bkBrush, tabRect.Right, tabRect.Top, this.Width - tabRect.Right, tabRect.Height);
                    }
                    finally
                    {
                        if (bkBrush != null)
                        {
                            bkBrush.Dispose();
                        }
                    }
                }
                if (this.EnabledCloseButton)
                {
                    //閉じるボタンを描画
                    int bw = this.ItemSize.Height - 5;
                    Rectangle closeRect = new Rectangle(this.ClientRectangle.Right - bw - 2, e.Bounds.Top + (e.Bounds.Height - bw) / 2, bw, bw);
                    // The fit test treats every tab as ItemSize.Width wide. For example, with
                    // Width 400, ItemSize.Width 80 and bw 15, four tabs leave 80 ≥ 17 px so the
                    // button is drawn, while five tabs leave 0 px so the rectangle becomes Empty.
                    if (this.Width - this.ItemSize.Width * this.TabCount < bw + 2)
                    {
                        //ボタンが表示できないなら終わる
                        this._closeButtonRect = Rectangle.Empty;
                    }
                    else
                    {
                        e.Graphics.DrawImage(_closeImage, closeRect);
                        this._closeButtonRect = closeRect;
                    }
                }
            }
            //タブの上側に白線を表示
            if (e.State != DrawItemState.Selected && this.Alignment == TabAlignment.Top && this.Appearance == TabAppearance.Normal)
            {
                Pen whitePen = new Pen(Color.White, 0.1F);
                try
                {
                    e.Graphics.DrawLine(whitePen, tabRect.Left, tabRect.Top + 1.502f, tabRect.Right - 1, tabRect.Top + 1.502f);
                }
                finally
                {
                    if (whitePen != null)
                    {
                        whitePen.Dispose();
                    }
                }
            }

            foreBrush.Dispose();
            backBrush.Dispose();
            sf.Dispose();
            nfont.Dispose();
        }

        /// <summary>
        /// タブの表示 or 非表示
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            try
            {
                base.OnVisibleChanged(e);
                //背景色の変更
                if (this.Visible)
                {
                    // When the control becomes visible, its surface is cleared to BackColor at
                    // once, ahead of the owner-drawn tabs.
                    Graphics g = this.CreateGraphics();
                    g.Clear(this.BackColor);
                    g.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// 各メッセージ毎の処理
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            const int WM_LBUTTONDOWN = 0x0201;//メインフォーム中の左クリック
            const int WM_LBUTTONDBLCLK = 0x0203;//メインフォーム中の左ダブルクリック
            try
            {
                switch (m.Msg)
                {
                    case WM_ERASEBKGND:
                        // Returning 1 reports the background as erased, so Windows does not paint
                        // it; OnDrawItem does its own clearing.
                        m.Result = (IntPtr)1;
                        break;

                    case WM_NC_PAINT:
                        // The non-client paint is not passed to the base; only the client area is
                        // invalidated, unless PaintLock is set.
                        if (!_paintLock) Invalidate();
                        m.Result = (IntPtr)1;
                        break;

                    case WM_PAINT:
                        if (!_paintLock) base.WndProc(ref m);
                        m.Result = (IntPtr)1;
                        break;

                    case WM_MOUSEHOVER:
                        // The base handles hover first, then the control takes focus if hover
                        // activation is on.
                        base.WndProc(ref m);
                        if (IsMouseHoverActive)
                        {
                            this.Select();
                        }
                        break;

                    case WM_MOUSEWHEEL:
                        base.WndProc(ref m);
                        break;

                    case WM_LBUTTONDOWN:    //左クリック
                        // Native left-button handling is bypassed: a MouseEventArgs is built from
                        // the current cursor position, so tab selection goes only through
                        // OnMouseDown.
                        Point pos = PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
                        this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, pos.X, pos.Y, 0));
                        m.Result = (IntPtr)1;
                        break;

                    case WM_LBUTTONDBLCLK:    //左ダブルクリック
                        // A double click arrives as OnMouseDown with a click count of 2; no
                        // DoubleClick is raised from here.
                        Point pos2 = PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
                        this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 2, pos2.X, pos2.Y, 0));
                        m.Result = (IntPtr)1;
                        break;

                    default:
                        base.WndProc(ref m);
                        break;
                }
            }
            catch (Exception er)
            {
                // Exceptions are wrapped with the message number and stack trace and rethrown,
                // except for message 4904, which is swallowed.
                if (m.Msg != 4904)
                {
                    throw new ApplicationException("LanlalorTabControl:WndProc Msg=" + m.Msg + " Message=" + er.Message + "\r\nStackTrace=" + er.StackTrace);
                }
            }
        }
        #endregion

        /// <summary>
        /// タブのドラッグ＆ドロップに対応
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragDrop(DragEventArgs e)
        {
            //ドロップ先のTabPageを取得する
            Point pt = new Point(e.X, e.Y);
            // DragEventArgs coordinates are in screen space, so they are converted before the tab
            // hit-test.
            pt = PointToClient(pt);
            TabPage page = GetTabPageByTab(pt);
            if (page != null)
            {
                if (e.Data.GetDataPresent(typeof(TabPage)))
                {
                    //ドラッグされているデータがTabPageか調べる
                    e.Effect = DragDropEffects.Move;
                    TabPage dragPage = (TabPage)e.Data.GetData(typeof(TabPage));

                    //ドラッグされたデータ（TabPage）の位置
                    int srcIndex = FindIndex(dragPage);
                    //ドロップ先のTabPageの位置
                    int destIndex = FindIndex(page);

                    //ドラッグされたひと(srcIndex)が今いる場所から消す
                    if (srcIndex < 0)
                    {
                        //ドラッグされる前に除去されてしまったら、強引に引っぺがす
                        TabControl tc = (TabControl)(dragPage.Parent);
                        tc.TabPages.Remove(dragPage);
                    }
                    if (srcIndex != destIndex)
                    {
                        // Copies every page except the dragged one, then inserts the dragged page
                        // at the target's old index. For example, with A B C D, dragging B onto D
                        // gives A C D B, and dragging D onto A gives D A B C.
                        ArrayList al = new ArrayList();
                        for (int i = 0; i < TabPages.Count; i++)
                        {
                            if (i != srcIndex)
                            {
                                al.Add(TabPages[i]);
                            }

                        }
                        //ドロップされた位置に挿入する
                        al.Insert(destIndex, dragPage);

                        //選択されているタブがずれないようにする
                        Select();
                        //入れ替え
                        PaintLock = true;
                        TabPages.Clear();
                        TabPages.AddRange((TabPage[])al.ToArray(typeof(TabPage)));
                        PaintLock = false;
                        SelectedTab = dragPage;
                    }
                }
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }

            // The base runs in every case, so DragDrop subscribers are notified even when no tab
            // is under the drop point.
            base.OnDragDrop(e);
        }

        /// <summary>
        /// タブをドラッグ＆ドロップでコピーする
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragOver(DragEventArgs e)
        {
            //ドラッグマウスポイントの下にあるTabpage
            Point pt = new Point(e.X, e.Y);
            pt = PointToClient(pt);
            GetTabPageByTab(pt);

            //タブの交換が可能か確認する
            if (!CanTabExchange)
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
            else
            {
                // Dragged tabs are accepted only from a LanlalorTabControl whose TabGroupName
                // equals this one; two null names count as equal.
                if (e.Data.GetDataPresent(typeof(TabPage)))
                {
                    // /ドラッグされているデータがTabPageか調べる
                    TabPage dragPage = (TabPage)e.Data.GetData(typeof(TabPage));
                    LanlalorTabControl from = (LanlalorTabControl)dragPage.Parent;
                    // ドラッグされているデータのTabGroupが異なる場合は認めない
                    if (this.TabGroupName != from.TabGroupName)
                    {
                        e.Effect = System.Windows.Forms.DragDropEffects.None;
                        base.OnDragOver(e);
                        return;
                    }
                }
                e.Effect = System.Windows.Forms.DragDropEffects.Move;
            }
            base.OnDragOver(e);
        }

        /// <summary>
        /// True only while OnClose runs for a per-tab close glyph, which keeps
        /// OnSelectedIndexChanged from raising its event during that time.
        /// </summary>
        public bool RequiredClose { get { return _requiredClose; } }
        bool _requiredClose;

        bool _rightclickTabActive;
        /// <summary>
        /// 右クリックによるタブの選択を有効にする場合はTrue
        /// </summary>
        public bool RightclickTabActive
        {
            get { return this._rightclickTabActive; }
            set { this._rightclickTabActive = value; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _mousePos.X = e.X;
            _mousePos.Y = e.Y;

            //タブがクリックされたか
            Point pt = new Point(e.X, e.Y);
            TabPage page = GetTabPageByTab(pt);

            //クリックされたボタンが右かどうか判定する
            if (MouseButtons.Right == e.Button)
            {
                // ほかのコントロールなどは動作させない
                if (this.RightclickTabActive)
                {
                    this.SelectedTab = page;
                }
                else
                {
                    base.OnMouseDown(e);
                }
                return;
            }
            // A left press on a recorded glyph raises OnClose with the page as sender and returns
            // before selecting, so the tab being closed is not selected first.
            if (this.EnabledTabCloseButton && MouseButtons.Left == e.Button && page != null)
            {
                int index = this.TabPages.IndexOf(page);
                if (this._closeRectMap.Contains(index))
                {
                    if (((Rectangle)this._closeRectMap[index]).Contains(pt))
                    {
                        this._requiredClose = true;
                        if (OnClose != null)
                            OnClose(page, EventArgs.Empty);
                        this._requiredClose = false;
                        return;
                    }
                }
            }
            if (page != null)
            {
                this.SelectedTab = page;
            }
            // With RightclickTabActive on, left presses do not reach the base, so MouseDown
            // subscribers see only presses made while it is off.
            if (!this.RightclickTabActive)
            {
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Fires only when all of these hold: this control's main window is in the foreground, the
        /// cursor is inside the strip button, and the left button is held. _processingTimer stays
        /// set until DateTimeUtility.WaitTime returns, so a held button does not repeat OnClose on
        /// the next ticks.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (this.EnabledCloseButton)
            {
                try
                {
                    //ウインドウがアクティブでないなら終わる
                    if (this.MainFormHandle == IntPtr.Zero)
                        return;
                    if (GetForegroundWindow() != this.MainFormHandle)
                        return;

                    Point pos = this.PointToClient(System.Windows.Forms.Control.MousePosition);
                    if (this._closeButtonRect.Contains(pos))
                    {
                        if (System.Windows.Forms.Control.MouseButtons == MouseButtons.Left)
                        {
                            if (this._processingTimer || this._closeButtonRect == Rectangle.Empty)
                                return;

                            this._processingTimer = true;
                            if (this.OnClose != null) this.OnClose(this, EventArgs.Empty);
                            DateTimeUtility.WaitTime(450);
                            this._processingTimer = false;
                        }
                    }
                }
                catch { }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.Button == MouseButtons.Left)
            {
                if (!this._canTabExchange)
                    return;
                // A drag starts once the pointer moves more than 5 px on either axis. For example,
                // pressing at (10,5) and moving to (16,5) gives 6 > 5. The page used is the one
                // under the current pointer.
                if (Math.Abs(_mousePos.X - e.X) > 5 || Math.Abs(_mousePos.Y - e.Y) > 5)
                {
                    Point pt = new Point(e.X, e.Y);
                    TabPage page = GetTabPageByTab(pt);
                    if (page != null)
                    {
                        DoDragDrop(page, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll);
                    }
                }
            }
        }

        /// <summary>
        /// 指定したPointがタブ中にあればTabを返し、なければnull
        /// 逆にTabからTabPageを得るときはindex=IndexOf(tabPage)
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public TabPage GetTabPageByTab(Point pt)
        {
            // Returns the first tab whose rectangle contains pt, in client coordinates, or null
            // when pt is over no tab.
            TabPage page = null;
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (GetTabRect(i).Contains(pt))
                {
                    page = TabPages[i];
                    break;
                }
            }
            return page;
        }

        private int FindIndex(TabPage page)
        {
            //TabPage が何番目のIndexにあるか調べる
            for (int i = 0; i < TabPages.Count; i++)
            {
                // Pages are matched by reference; -1 means the page is not in this control.
                if (TabPages[i] == page)
                    return i;
            }
            return -1;
        }

        bool _canTabDragCopy;
        /// <summary>
        /// 指定タブを指定位置に追加
        /// </summary>
        /// <param name="tabPage"></param>
        /// <param name="addType"></param>
        public void AddTabPage(TabPage tabPage, TabAddType addType)
        {
            if (addType != TabAddType.Foot && this.TabCount > 0)
            {
                int selIndex;
                TabPage selectedPage;
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                foreach (TabPage s in this.TabPages)
                {
                    al.Add(s);
                }
                selectedPage = this.SelectedTab;
                this.TabPages.Clear();
                if (addType == TabAddType.Head)
                {
                    al.Insert(0, tabPage);
                }
                else
                {
                    selIndex = al.IndexOf(selectedPage);
                    if (selIndex >= 0)
                    {
                        if (addType == TabAddType.BeforeSelect)
                            al.Insert(selIndex, tabPage); // テストOK
                        else
                            al.Insert(selIndex + 1, tabPage); // テストOK
                    }
                    else
                    {
                        al.Add(tabPage);
                    }
                }
                this.TabPages.AddRange((TabPage[])al.ToArray(typeof(TabPage)));
            }
            else  // ないか、Foot
            {
                this.TabPages.Add(tabPage);
            }
        }

        /// <summary>
        /// Compared in OnDragOver; tabs move only between controls with equal names.
        /// </summary>
        public string TabGroupName { get; set; }
    }
}
