/*
 * Extends every control on a form with a ToolTip property and shows its text as a balloon tip
 * through one native tooltip window that all controls share. SetToolTip keeps the text per control
 * in a table and, outside design mode, hooks the control's handle events. Once a handle exists,
 * the control is registered as a tool by its handle; the native window is created on first
 * registration and parented to the control's top-level form. Later text changes and removals
 * become update and delete messages. Active and ShowAlways are stored and sent only while the
 * window exists, then replayed when it is created.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// 吹き出しツールチップの追加機能です。
	/// </summary>
	[
	ToolboxBitmapAttribute(typeof(System.Windows.Forms.ToolTip)),
	ProvidePropertyAttribute("ToolTip", typeof(Control))
	]
	public class BallonToolTip : System.ComponentModel.Component, System.ComponentModel.IExtenderProvider
	{
		#region	extern methods

		const int TTM_TRACKACTIVATE = 0x0400 + 17;
		const int TTF_CENTERTIP = 0x0002;
		const int TTF_TRANSPARENT = 0x0100;
		const int TTM_ACTIVATE = 0x0400 + 1;
		const int TTF_SUBCLASS = 0x0010;
		const int TTF_IDISHWND = 0x0001;
		const int TTM_ADDTOOLA = 0x0400 + 4;
		const int TTM_ADDTOOLW = 0x0400 + 50;
		const int TTM_UPDATETIPTEXTA = 0x0400 + 12;
		const int TTM_UPDATETIPTEXTW = 0x0400 + 57;
		const int TTM_DELTOOLA = 0x0400 + 5;
		const int TTM_DELTOOLW = 0x0400 + 51;
		#endregion

		NativeTooltipWindow m_window;
		/// <summary>
		/// Maps each Control to its tip text; a control stays in the table only while it has
		/// non-empty text.
		/// </summary>
		private Hashtable m_controls;
		private bool m_active;
		private bool m_showAlways;
		/// <summary>
		/// The ANSI or wide message codes are chosen once in the constructor, so the message
		/// variant matches how TOOLINFO's text is marshalled.
		/// </summary>
		private readonly int TTM_ADDTOOL;
		private readonly int TTM_UPDATETIPTEXT;
		private readonly int TTM_DELTOOL;
		private System.ComponentModel.Container components;

		public BallonToolTip()
		{
			m_controls = new Hashtable();
			m_active = true;
			m_showAlways = false;

			m_window = new NativeTooltipWindow();

			// SystemDefaultCharSize が 1 の場合は ANSI を使っているから A for ANSI
			// unicode の場合は SizeOf('char') なので 2 になり wide unicode なので W
			if ( Marshal.SystemDefaultCharSize == 1 )
			{
				this.TTM_ADDTOOL = TTM_ADDTOOLA;
				this.TTM_UPDATETIPTEXT = TTM_UPDATETIPTEXTA;
				this.TTM_DELTOOL = TTM_DELTOOLA;
			}
			else
			{
				this.TTM_ADDTOOL = TTM_ADDTOOLW;
				this.TTM_UPDATETIPTEXT = TTM_UPDATETIPTEXTW;
				this.TTM_DELTOOL = TTM_DELTOOLW;
			}

			InitializeComponent();
		}
		public BallonToolTip(System.ComponentModel.IContainer container)
			: this()
		{
			///
			/// Windows フォーム デザイナ サポートに必要です。
			///
			container.Add(this);
		}

		/// <summary>
		/// そのクラスが使用しているリソースを破棄します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the native tooltip window is released here, and it exists only if
			// CreateWindowHandle ran for some control.
			if( m_window.Handle != IntPtr.Zero )
				m_window.DestroyHandle();
			base.Dispose( disposing );
		}
		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() 
		{
           components = new System.ComponentModel.Container();
		}
		#endregion

		#region	properties
		[
		DefaultValueAttribute(true),
		DescriptionAttribute("Determines if the tooltip is active.  Tips will not appear if the ToolTip is not active."),
		CategoryAttribute("Misc")
		]
		public bool Active
		{
			get
			{
				return m_active;
			}
			set
			{
				// The flag is stored even without a window, so a value set early is applied later
				// by CreateWindowHandle.
				if (m_active != value)
				{
					m_active = value;
					if (m_window.IsHandleCreated)
						NativeMethods.SendMessage(m_window.Handle, TTM_ACTIVATE, value ? 1 : 0, 0);
				}
			}
		}
		[
		CategoryAttribute("Misc"),
		DefaultValueAttribute(false),
		DescriptionAttribute("If true, tips are always displayed, even if the mouse is not over the control")
		]
		public bool ShowAlways
		{
			get
			{
				return m_showAlways;
			}
			set
			{
				// Without a window nothing is sent now; CreateWindowHandle replays the track state
				// when the window is created.
				if (value != m_showAlways)
				{
					m_showAlways = value;
					if (m_window.IsHandleCreated)
						SetTrackActive();
				}
			}
		}
		#endregion

		#region	support methods
		[DefaultValue("")]
		public string GetToolTip(Control control)
		{
			// Hashtable returns null for a missing key, so a control never given text, or whose
			// text was cleared, reads as an empty string.
			string s = (string)m_controls[control];
			if (s == null)
				return "";
			else
				return s;
		}
		public void SetToolTip(Control control, string text)
		{
			if (control == null)
				throw new ArgumentNullException("control");
			
			// There are four cases: a new control with empty text is ignored; a new control with
			// text is stored and registered; a known control with empty text is removed; a known
			// control with text is updated. For example, setting "Save" and then "" on a button
			// first adds a tool and then deletes it.
			bool exists = m_controls.ContainsKey(control);
			bool empty = text == null || text.Length == 0;

			if (!exists)
			{
				if (!empty)
				{
					m_controls[control] = text;
					// In the designer only the text is stored, so no native window or event hooks
					// are created on the design surface.
					if (!this.DesignMode)
					{
						control.HandleCreated += new EventHandler(HandleCreated);
						control.HandleDestroyed += new EventHandler(HandleDestroyed);
					
						// An existing handle will not raise HandleCreated again, so the control is
						// registered immediately.
						if (control.IsHandleCreated)
							HandleCreated(control, EventArgs.Empty);
					}
				}
				return;
			}
			
			if (empty)
				RemoveControl(control);
			else
				UpdateControlText(control, text);
		}

		NativeMethods.TOOLINFO GetToolInfo(Control control, string text)
		{
			return GetToolInfo(control, text, 0);
		}

		/// <summary>
		/// The tool is identified by the control's handle (TTF_IDISHWND plus uId), which lets the
		/// update, delete and track messages find the same tool; reading control.Handle creates the
		/// handle if it does not exist yet.
		/// </summary>
		NativeMethods.TOOLINFO GetToolInfo(Control control, string text, int flags)
		{
			NativeMethods.TOOLINFO ti = new NativeMethods.TOOLINFO();
			ti.cbSize = Marshal.SizeOf(typeof(NativeMethods.TOOLINFO));
			ti.flags = flags;

			ti.flags = ti.flags | TTF_IDISHWND;
			ti.uId = control.Handle;
			ti.text = text;
			return ti;
		}

		bool IExtenderProvider.CanExtend(object extendee)
		{
			//this is a bit pointless, since ToolTip already filters out non-controls.
			//but this way it seems proper
			return (extendee is Control);
		}

		void HandleCreated(object sender, EventArgs e)
		{
			CreateToolTip((Control)sender);
		}

		/// <summary>
		/// A destroyed handle takes its tool with it, but the entry and both handlers stay, so a
		/// recreated handle (a dialog shown again) gets the tool back; a disposed control is dropped.
		/// </summary>
		void HandleDestroyed(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			if (control.Disposing || control.IsDisposed)
				RemoveControl(control);
			else if (m_window.IsHandleCreated)
			{
				NativeMethods.TOOLINFO ti = GetToolInfo(control, null);
				NativeMethods.SendMessage(m_window.Handle, TTM_DELTOOL, 0, ref ti);
			}
		}

		/// <summary>
		/// Sends the current ShowAlways state to every registered tool; the text is null because
		/// only the identifying fields are used.
		/// </summary>
		void SetTrackActive()
		{
			foreach (Control c in m_controls.Keys)
			{
				NativeMethods.TOOLINFO ti = GetToolInfo(c, null);
				NativeMethods.SendMessage(m_window.Handle, TTM_TRACKACTIVATE, m_showAlways ? 1 : 0, ref ti );
			}
		}

		/// <summary>
		/// Creates the shared window on first use, then adds the control with its stored text;
		/// TTF_SUBCLASS lets the tooltip window watch the control's mouse messages itself.
		/// </summary>
		private void CreateToolTip(Control control)
		{
			CreateWindowHandle(control);
			
			string text = GetToolTip(control);
			NativeMethods.TOOLINFO ti = GetToolInfo(control, text, TTF_TRANSPARENT | TTF_SUBCLASS);

			NativeMethods.SendMessage(m_window.Handle, TTM_ADDTOOL, 0, ref ti);
		}

		private void UpdateControlText(Control control, string text)
		{
			m_controls[control] = text;
			// Without a handle only the stored text changes; HandleCreated adds the tool with the
			// new text later.
			if (control.IsHandleCreated)
			{
				NativeMethods.TOOLINFO ti = GetToolInfo(control, text);
				NativeMethods.SendMessage(m_window.Handle, TTM_UPDATETIPTEXT, 0, ref ti);
			}
		}

		/// <summary>
		/// Also runs when a control is disposed, dropping its entry and both handlers;
		/// unsubscribing with new delegates works because delegates to the same method and target
		/// compare equal.
		/// </summary>
		private void RemoveControl(Control control)
		{
			control.HandleCreated -= new EventHandler(HandleCreated);
			control.HandleDestroyed -= new EventHandler(HandleDestroyed);
			m_controls.Remove(control);

			if (m_window.IsHandleCreated)
			{
				NativeMethods.TOOLINFO ti = GetToolInfo(control, null);
				NativeMethods.SendMessage(m_window.Handle, TTM_DELTOOL, 0, ref ti);
			}
		}

		/// <summary>
		/// The window takes the top-level form of the first control that gets a handle as its
		/// parent, and all later controls share it.
		/// </summary>
		private void CreateWindowHandle(Control control)
		{
			if (!m_window.IsHandleCreated)
			{
				m_window.CreateHandle(control.TopLevelControl);
				NativeMethods.SendMessage(m_window.Handle, TTM_ACTIVATE, m_active ? 1 : 0, 0);
				if (m_showAlways)
					SetTrackActive();
			}
		}
		#endregion
	}
}
