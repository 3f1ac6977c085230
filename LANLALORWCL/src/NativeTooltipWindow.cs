/*
 * Wraps a native window of the common-controls tooltip class in balloon style, created on demand
 * as a popup owned by the given top-level window and then placed topmost.
 */
using System;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	internal sealed class NativeTooltipWindow : NativeWindow
	{
		const string TOOLTIP_CLASS = "tooltips_class32";
		const int TTS_BALLOON = 0x40;

		public NativeTooltipWindow()
		{
		}

		public bool IsHandleCreated
		{
			get
			{
				// A zero handle means the window has not been created or has been destroyed.
				return this.Handle != IntPtr.Zero;
			}
		}

		public void CreateHandle(IWin32Window topLevelControl)
		{
			this.CreateHandle(GetCreateParams(topLevelControl));
			NativeMethods.SetWindowPos(this.Handle, NativeMethods.HWND_TOPMOST, 0, 0, 0, 0, 0x13);
		}

		/// <summary>
		/// Mono's X11 driver can destroy only the windows of controls, so there the tooltip's
		/// window is let go instead of destroyed.
		/// </summary>
		public override void DestroyHandle()
		{
			if (Type.GetType("Mono.Runtime") != null)
			{
				this.ReleaseHandle();
				return;
			}
			base.DestroyHandle();
		}

		public CreateParams GetCreateParams(IWin32Window topLevelControl)
		{
			CreateParams cp = new CreateParams();
			cp.Parent = topLevelControl.Handle;
			cp.ClassName = TOOLTIP_CLASS;
			cp.Style = NativeMethods.WS_POPUP | TTS_BALLOON;
			cp.ExStyle = 0;
			
			cp.Caption = string.Empty;
			return cp;
		}
	}
}
