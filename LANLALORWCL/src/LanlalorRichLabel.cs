/*
 * Shows read-only text in a rich-text control while keeping its caret from appearing. The
 * constructor makes the control a borderless, non-editable display that accepts no drops, and it
 * starts a 50 ms timer that hides the caret on every tick. Almost every focus, mouse, drag, text,
 * size and visibility override calls the Win32 DestroyCaret, and key presses are swallowed, so the
 * caret is removed again whenever an event could have recreated it. Dispose must stop and release
 * the timer before the base releases the window.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace LANLALOR.WCL
{
    /// <summary>
    /// カスタムコントロール 通常のラベルとして働くが カーソル描画がされないので
    /// タイマーが動かない処理に影響を与えない
    /// ラベル表示のみがメインの場合はLabelを使用して下さい
    /// 本コントロールはLabelのみでは出来ない特殊な処理での利用向き
    /// </summary>
    [ToolboxBitmap(typeof(Label))]
    public class LanlalorRichLabel : LanlalorRichText
    {
        /// <summary>
        /// DestroyCaret takes no window handle; it acts on the caret owned by the calling thread's
        /// window, so it removes the caret only while this UI thread owns one.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int DestroyCaret();
        /// <summary>
        /// HideCaret takes this control's handle, so it hides only a caret that this window owns.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int HideCaret(IntPtr hwnd);

        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread that owns this control, and
        /// the handler can pass this.Handle to HideCaret directly.
        /// </summary>
        Timer _killCaretTimer;
        public LanlalorRichLabel()
        {
            _killCaretTimer = new Timer();
            this.AllowDrop = false;
            this.HideSelection = false;
            this.Cursor = Cursors.Default;
            this.BorderStyle = BorderStyle.None;
            this.ImeMode = ImeMode.Disable;//不要ならoff以外を選択しておく.offだとKey入力不可.また,Keyは必ずキーイベントフック等で処理をしないとカーソルが出てコントロールが消えない
            this.ReadOnly = true;
            this.ScrollBars = RichTextBoxScrollBars.Both;

            // Reading this.Handle creates the window inside the constructor, so HideCaret has a
            // real window to act on before the control is shown.
            HideCaret(this.Handle);
            DestroyCaret();

            _killCaretTimer.Interval = 50;
            _killCaretTimer.Enabled = true;
            _killCaretTimer.Tick += new EventHandler(_killCaretTimer_Tick);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is stopped and released before base.Dispose, so no later tick reads
            // this.Handle after the base has released the window.
            _killCaretTimer.Enabled = false;
            _killCaretTimer.Dispose();

            base.Dispose(disposing);
        }
        /// <summary>
        /// キャレットを破棄します
        /// </summary>
        public void DestroyThisCaret() 
        {
            DestroyCaret();
        }
        /// <summary>
        /// キャレットを隠します
        /// </summary>
        public void HideThisCaret()
        {
            HideCaret(this.Handle);
        }

        /// <summary>
        /// Like most overrides below, this one does not call the base method, so subscribers to the
        /// matching event (Click here) are not notified; only the caret is destroyed.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            DestroyCaret();
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            DestroyCaret();
        }

        protected override void OnDragLeave(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            DestroyCaret();
        }

        protected override void OnEnter(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Marking every key press as handled keeps typed characters out of the text even when
            // focus reaches the control.
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The base runs first so MouseDown subscribers still see the press, then the caret the
            // click may have created is hidden and destroyed.
            base.OnMouseDown(e);
            HideCaret(this.Handle);
            DestroyCaret();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            DestroyCaret();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            DestroyCaret();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            DestroyCaret();
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            // Collapsing the selection to zero length keeps a click-drag from leaving highlighted
            // text; the base is not called, so SelectionChanged is not raised.
            this.SelectionLength = 0;
            DestroyCaret();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            DestroyCaret();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            DestroyCaret();
        }
        void _killCaretTimer_Tick(object sender, EventArgs e)
        {
            HideCaret(this.Handle);
        }

    }
}
