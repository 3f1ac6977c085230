/*
 * Shows an icon in the notification area and owns a hidden form whose window handle is created in
 * the constructor, so the form can receive messages without ever being shown. Each WM_COPYDATA
 * that reaches that form is passed on, with the raw Message, to OnCatchCopyData, and the form's
 * default handling then runs as well. Clicks on the tray icon are re-raised as Click with this
 * object as sender. InnerFormText sets the hidden form's caption. Remove hides and disposes both
 * the icon and the hidden form, and nothing recreates them afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// タスクトレイのアイコン。
	/// 見えないウィンドウ（キャプションはInnerFormText）を持ち、WM_COPYDATAを受けるとOnCatchCopyDataを発行する。
	/// </summary>
	public class LanlalorNotifyIcon
	{
		/// <summary>NotifyIconのテキストの最大文字数</summary>
		private const int MAX_TEXT_LENGTH = 63;
		private const int WM_COPYDATA = 0x4A;

		private NotifyIcon _notifyIcon = new NotifyIcon();
		private InnerWindow _innerWindow;
		private Control _parentControl = null;

		/// <summary>アイコンがクリックされた</summary>
		public event EventHandler Click;
		/// <summary>見えないウィンドウがWM_COPYDATAを受けた</summary>
		public event WndProcHandler OnCatchCopyData;

		public LanlalorNotifyIcon()
		{
			_innerWindow = new InnerWindow(this);
			_notifyIcon.Click += new EventHandler(NotifyIcon_Click);
		}

		#region プロパティ
		public Icon Icon
		{
			get { return _notifyIcon.Icon; }
			set { _notifyIcon.Icon = value; }
		}

		/// <summary>ツールチップのテキスト（63文字まで）</summary>
		public string Text
		{
			get { return _notifyIcon.Text; }
			set
			{
				string text = value == null ? string.Empty : value;
				// Windows Forms rejects NotifyIcon text longer than its limit, so the value is cut
				// first: a 70-character string keeps its first 63 characters, and null becomes an
				// empty string.
				_notifyIcon.Text = text.Length > MAX_TEXT_LENGTH ? text.Substring(0, MAX_TEXT_LENGTH) : text;
			}
		}

		/// <summary>見えないウィンドウのキャプション</summary>
		public string InnerFormText
		{
			get { return _innerWindow.Text; }
			set { _innerWindow.Text = value; }
		}

		public bool Visible
		{
			get { return _notifyIcon.Visible; }
			set { _notifyIcon.Visible = value; }
		}

		public ContextMenu ContextMenu
		{
			get { return _notifyIcon.ContextMenu; }
			set { _notifyIcon.ContextMenu = value; }
		}

		/// <summary>アイコンの持ち主のコントロール</summary>
		public Control ParentControl
		{
			get { return _parentControl; }
			set { _parentControl = value; }
		}
		#endregion

		/// <summary>
		/// トレイからアイコンを取り除き、見えないウィンドウを破棄する
		/// </summary>
		public void Remove()
		{
			_notifyIcon.Visible = false;
			_notifyIcon.Dispose();
			// The object cannot be used after this, because every property goes through the two
			// disposed objects.
			_innerWindow.Dispose();
		}

		private void NotifyIcon_Click(object sender, EventArgs e)
		{
			if (this.Click != null)
			{
				this.Click(this, e);
			}
		}

		private void CatchCopyData(Message m)
		{
			if (this.OnCatchCopyData != null)
			{
				this.OnCatchCopyData(this, m);
			}
		}

		/// <summary>
		/// WM_COPYDATAを受ける見えないウィンドウ
		/// </summary>
		private class InnerWindow : Form
		{
			private LanlalorNotifyIcon _owner;

			public InnerWindow(LanlalorNotifyIcon owner)
			{
				_owner = owner;
				this.ShowInTaskbar = false;
				// The form is never shown, so its handle would not otherwise exist. Without this
				// call the window could not receive WM_COPYDATA.
				this.CreateHandle();
			}

			protected override void WndProc(ref Message m)
			{
				if (m.Msg == WM_COPYDATA)
				{
					// Handlers run synchronously inside the message. By Win32 rules, the
					// COPYDATASTRUCT that LParam points to is valid only until this returns, so
					// handlers must copy what they need.
					_owner.CatchCopyData(m);
				}
				// Default processing still runs after OnCatchCopyData, whether or not a handler
				// exists.
				base.WndProc(ref m);
			}
		}
	}
}
