/*
 * Draws the selected tree node in its own colours. WndProc intercepts custom-draw notifications
 * and paints that node through DrawNode at the item post-paint stage. By default the selected
 * colours are the control's back and fore colours swapped, and a shared StringFormat keeps the
 * text on one vertically centred line. SetHiddenImage and SetOverlayImage change a node's state
 * bits directly with TVM_SETITEM, using the TVITEM struct and the TVM, TVIF and TVIS constants
 * declared after the class.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANLALOR.WCL{
	/// <summary>
	/// LanlalorTreeView の概要の説明です。
	/// </summary>
	public class LanlalorTreeView : TreeView
	{
		
		/// <summary>
		/// Overload of SendMessage that passes a TVITEM by reference; the two state-setting methods
		/// use it.
		/// </summary>
		[DllImport("User32", CharSet = CharSet.Auto)] 
		public static extern System.IntPtr SendMessage(System.IntPtr hWnd,uint msg,uint wParam, ref TVITEM lParam); 

		Color _selectNodeForeColor;
		Color _selectNodeBackColor;
		StringFormat _stringFormat ;

		public System.Drawing.Color SelectNodeForeColor{
			set {
				this._selectNodeForeColor = value;
			}
			get {
				return this._selectNodeForeColor;
			}
		}
		public System.Drawing.Color SelectNodeBackColor{
			set {
				this._selectNodeBackColor = value;
			}
			get{
				return this._selectNodeBackColor;
			}
		}

		public LanlalorTreeView()
		{
			// BackColor is used for the text and ForeColor for the fill, so a selected node
			// appears in inverted colours until these properties are set.
			this._selectNodeForeColor = this.BackColor;
			this._selectNodeBackColor = this.ForeColor;
			this._stringFormat = new StringFormat();
			this._stringFormat.Trimming = StringTrimming.None;
			this._stringFormat.FormatFlags = StringFormatFlags.NoWrap ;
			this._stringFormat.Alignment = StringAlignment.Near;
			this._stringFormat.LineAlignment = StringAlignment.Center;
		}


		#region 基本draw部
		
		private bool DrawNode(TreeNode node,Graphics g){
			Rectangle r = node.Bounds;
			//Text
			Font drawFont;
			// The font is cloned so that disposing drawFont at the end never disposes the node's
			// or the control's own font.
			if(node.NodeFont != null){
				drawFont = (Font)node.NodeFont.Clone();
			}else{
				drawFont = (Font)this.Font.Clone();
			}
			if(this.HotTracking){
				Point mp = this.PointToClient(Control.MousePosition);
				bool bMouse = r.Contains(mp);
				// With hot tracking on and the mouse over the node, an underlined copy replaces
				// the clone, and the clone is then disposed. If this fails, the plain font stays.
				if(bMouse){
					try{
						Font cloned = drawFont;
						drawFont = new Font(drawFont,FontStyle.Underline);
						cloned.Dispose();
					}catch{
					}
				}
			}
			// Widening by 3 on each side and then shifting right by 3 keeps the left edge and
			// extends the right edge by 6. For example, X=10, Width=50 becomes X=10, Width=56.
			r.Inflate(3,0);
			r.Offset(3,0);
			//Background
			Color c1;
			Color c2;
			// Without focus, the fill is a lightened SelectNodeBackColor and the text uses the
			// control's ForeColor instead of SelectNodeForeColor.
			if(base.Focused){
				c1 = this._selectNodeBackColor;
				c2 = this._selectNodeForeColor;
			}else{
				c1 = System.Windows.Forms.ControlPaint.Light(this._selectNodeBackColor,0.75f);
				c2 = this.ForeColor;
			}
			Brush b = new SolidBrush(c1);
			g.FillRectangle(b,r);
			r.Offset(0,1);
			//Text
			Brush b2 = new SolidBrush(c2);
			g.DrawString(node.Text
				,drawFont
				,b2
				,r
				,this._stringFormat);
			
			drawFont.Dispose();
			b.Dispose();
			b2.Dispose();
			return true;
		}


		#endregion

		
		/// <summary>
		/// Handles only custom-draw notifications for the currently selected node. Every other
		/// message, and notifications for other nodes, go to base.WndProc unchanged.
		/// </summary>
		protected override void  WndProc(ref Message msg)
		{
			if(msg.WParam.Equals(this.Handle) && msg.Msg == 0x204E){

				NMHDR hdr = (NMHDR)msg.GetLParam(typeof(NMHDR));
				if(hdr.code.Equals(-12)){
					//NM_CUSTOMDRAW
					NMTVCUSTOMDRAW nmTVCD = (NMTVCUSTOMDRAW)msg.GetLParam(typeof(NMTVCUSTOMDRAW));
					// dwItemSpec carries the native item handle, and FromHandle maps it back to a
					// TreeNode, or to null when none matches.
					TreeNode n = TreeNode.FromHandle(this,nmTVCD.nmcd.dwItemSpec);
					if(n == null || n != this.SelectedNode){
						base.WndProc(ref msg);
					}else{
						// For the selected node, base.WndProc is not called, and a stage other
						// than the three below leaves msg.Result as it arrived.
						switch(nmTVCD.nmcd.dwDrawStage){
							case 1: //CDDS_PREPAINT
								//override
								msg.Result = new System.IntPtr(0x20);
								break;
							case 0x10001://CDDS_ITEMPREPAINT
								//override
								msg.Result = new System.IntPtr(0x10);
								break;
							case 0x10002://CDDS_ITEMPOSTPAINT
								//override
								Graphics g = Graphics.FromHdc(nmTVCD.nmcd.hdc);
								DrawNode(n,g);
								g.Dispose();
								msg.Result = new System.IntPtr(0);
								break;
						}
					}
				}else{
					base.WndProc(ref msg);
				}
			}else{
				base.WndProc(ref msg);
			}
		}


		#region hidden
		/// <summary>
		/// Sets TVIS_CUT and all state-image bits on the node, and sends its text and image index
		/// again. tn.Handle must already exist, because the native item is addressed by it.
		/// </summary>
		public void SetHiddenImage(TreeNode tn){
			TVITEM tvItem = new TVITEM(); 
			tvItem.hItem = tn.Handle; 
			tvItem.iImage = tn.ImageIndex; 
			tvItem.iSelectedImage = tn.SelectedImageIndex; 
			tvItem.pszText = tn.Text;
			tvItem.cchTextMax = tn.Text.Length; 
			tvItem.mask = (uint)(TVIF.TVIF_IMAGE | TVIF.TVIF_TEXT | TVIF.TVIF_STATE | TVIF.TVIF_HANDLE); 
			tvItem.state |= (uint)(TVIS.TVIS_STATEIMAGEMASK | TVIS.TVIS_CUT); 
			tvItem.stateMask |= (uint)(TVIS.TVIS_STATEIMAGEMASK | TVIS.TVIS_CUT);
			
			SendMessage(this.Handle,(uint)TVM.TVM_SETITEM,0,ref tvItem);
		}
		#endregion
		#region overlay
		/// <summary>
		/// Stores overlayIndex in the overlay bits of the node's state. Shifting by 8 places it in
		/// the TVIS_OVERLAYMASK range, so 3 becomes 0x300, and values 1 to 15 fit the four-bit
		/// field.
		/// </summary>
		public void SetOverlayImage(TreeNode tn ,int overlayIndex){
			TVITEM tvItem = new TVITEM(); 
			tvItem.hItem = tn.Handle; 
			tvItem.iImage = tn.ImageIndex; 
			tvItem.iSelectedImage = tn.SelectedImageIndex; 
			tvItem.pszText = tn.Text;
			tvItem.cchTextMax = tn.Text.Length; 
			tvItem.mask = (uint)(TVIF.TVIF_IMAGE | TVIF.TVIF_TEXT | TVIF.TVIF_STATE | TVIF.TVIF_HANDLE); 
			tvItem.state |= (uint)(overlayIndex << 8); 
			tvItem.stateMask |= (uint)(TVIS.TVIS_OVERLAYMASK);
			
			SendMessage(this.Handle,(uint)TVM.TVM_SETITEM,0,ref tvItem);
		}
		#endregion

		#region struct
		/// <summary>
		/// The fields are declared in the order of the native notification header, so GetLParam can
		/// copy that header into them.
		/// </summary>
		private struct NMHDR{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}

		private struct NMTVCUSTOMDRAW{
			public NMCUSTOMDRAW nmcd;
			public int clrText;
			public int clrTextBk;
			public int iLevel;
		}
		private struct NMCUSTOMDRAW{
			public NMHDR hdr;
			public int dwDrawStage;
			public IntPtr hdc;
			public RECT rc;
			public IntPtr dwItemSpec;
			public int uItemState;
			public IntPtr lItemlParam;
		}
		private struct RECT{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		#endregion
	}

	/// <summary>
	/// The layout follows the native tree item structure field by field, so SendMessage can marshal
	/// it by reference.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 8)] 
		public struct TVITEM { 
		public uint mask; 
		public IntPtr hItem; 
		public uint state; 
		public uint stateMask; 
		[MarshalAs(UnmanagedType.LPStr)] public string pszText; 
		public int cchTextMax; 
		public int iImage; 
		public int iSelectedImage; 
		public int cChildren; 
		public IntPtr lParam; 
	} 

	#region enum
	/// <summary>
	/// Message numbers are offsets from TV_FIRST; for example, TVM_SETITEM is 0x1100 + 13 = 0x110D.
	/// </summary>
	public enum TVM : uint{

		TV_FIRST = 0x1100,
		TVM_CREATEDRAGIMAGE = (TV_FIRST + 18),
		TVM_DELETEITEM = (TV_FIRST +1),
		TVM_EDITLABEL= (TV_FIRST + 14),
		TVM_ENDEDITLABELNOW = (TV_FIRST +22),
		TVM_ENSUREVISIBLE = (TV_FIRST +20),
		TVM_EXPAND = (TV_FIRST +2),
		TVM_GETBKCOLOR = (TV_FIRST +31),
		TVM_GETBORDER = (TV_FIRST +36),
		TVM_GETCOUNT = (TV_FIRST +5), 
		TVM_GETEDITCONTROL = (TV_FIRST +15),
		TVM_GETIMAGELIST = (TV_FIRST +8),
		TVM_GETINDENT = (TV_FIRST +6),
		TVM_GETISEARCHSTRINGA = (TV_FIRST +23),
		TVM_GETITEM = (TV_FIRST +12),
		TVM_GETITEMHEIGHT = (TV_FIRST +28),
		TVM_GETITEMRECT = (TV_FIRST +4),
		TVM_GETNEXTITEM = (TV_FIRST +10),
		TVM_GETSCROLLTIME = (TV_FIRST +34),
		TVM_GETTEXTCOLOR = (TV_FIRST +32),
		TVM_GETTOOLTIPS = (TV_FIRST +25),
		TVM_GETVISIBLECOUNT = (TV_FIRST +16),
		TVM_HITTEST = (TV_FIRST +17),
		TVM_INSERTITEM = (TV_FIRST +0),
		TVM_SELECTITEM = (TV_FIRST +11),
		TVM_SETBKCOLOR = (TV_FIRST +29),
		TVM_SETBORDER = (TV_FIRST +35),
		TVM_SETIMAGELIST = (TV_FIRST +9),
		TVM_SETINDENT = (TV_FIRST +7),
		TVM_SETINSERTMARK = (TV_FIRST +26),
		TVM_SETITEM = (TV_FIRST +13),
		TVM_SETITEMHEIGHT = (TV_FIRST +27),
		TVM_SETSCROLLTIME = (TV_FIRST +33),
		TVM_SETTEXTCOLOR = (TV_FIRST +30),
		TVM_SETTOOLTIPS = (TV_FIRST +24),
		TVM_SORTCHILDREN = (TV_FIRST +19),
		TVM_SORTCHILDRENCB = (TV_FIRST +21),
		TVM_SETLINECOLOR = (TV_FIRST + 40),
		TVM_GETLINECOLOR = (TV_FIRST + 41),

	}
	
	public enum TVIF{
		TVIF_CHILDREN = 0x0040,
		TVIF_DI_SETITEM = 0x1000,
		TVIF_HANDLE = 0x0010,
		TVIF_IMAGE = 0x0002,
		TVIF_INTEGRAL = 0x0080,
		TVIF_PARAM = 0x0004,
		TVIF_SELECTEDIMAGE = 0x0020,
		TVIF_STATE = 0x0008,
		TVIF_TEXT = 0x0001
	}
	
	/// <summary>
	/// State bits for TVITEM.state and stateMask; TVIS_STATEIMAGEMASK and TVIS_USERMASK have the
	/// same value.
	/// </summary>
	public enum TVIS
	{
  		TVIS_BOLD = 0x0010,
  		TVIS_CUT = 0x0004,
  		TVIS_DROPHILITED = 0x0008,
  		TVIS_EXPANDED = 0x0020,
  		TVIS_EXPANDEDONCE = 0x0040,
  		TVIS_EXPANDPARTIAL = 0x0080,
  		TVIS_OVERLAYMASK = 0x0F00,
  		TVIS_SELECTED = 0x0002,
  		TVIS_STATEIMAGEMASK = 0x000F000,
  		TVIS_USERMASK = 0x0000F000
	}
	#endregion
}
