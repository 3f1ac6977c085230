/*
 * Wraps a LanlalorTabControl that fills the control, plus a small close button anchored to the
 * bottom right corner. Clicking the button raises OnCloseButtonClick. The tab control is shown
 * once pages are added and hidden when a removal leaves one page or fewer. Tab pages dragged in
 * from a tab control with the same TabGroupName are accepted and moved here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANLALOR.WCL{
	/// <summary>
	/// TabContainer の概要の説明です。
	/// </summary>
	public class TabContainer : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		public LanlalorTabControl tabCtrl;
		private LanlalorButton btnClose;

		public event System.EventHandler OnCloseButtonClick;


		public TabContainer()
		{
			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			// If creating the font from the menu font family fails, the designer's font stays in
			// place.
			try{
				this.tabCtrl.Font = new Font(SystemInformation.MenuFont.FontFamily,8);
			}catch {
			}
			this.tabCtrl.ControlAdded += new ControlEventHandler(this.tabCtrl_ControlAdded);
			this.tabCtrl.ControlRemoved += new ControlEventHandler(this.tabCtrl_ControlRemoved);
		}

		/// <summary> 
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.tabCtrl = new LanlalorTabControl();
			this.btnClose = new LanlalorButton();
			this.SuspendLayout();
			// 
			// tabCtrl
			// 
			this.tabCtrl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabCtrl.AllowDrop = true;
			this.tabCtrl.CanTabDragCopy = false;
			this.tabCtrl.CanTabExchange = true;
			this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCtrl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabCtrl.EnabledCloseButton = false;
			this.tabCtrl.EnabledSelectedFontBold = false;
			this.tabCtrl.EnabledTabCloseButton = false;
			this.tabCtrl.ImageSize = new System.Drawing.Size(14, 14);
			this.tabCtrl.IsMouseHoverActive = false;
			this.tabCtrl.Location = new System.Drawing.Point(0, 0);
			this.tabCtrl.Multiline = true;
			this.tabCtrl.Name = "tabCtrl";
			this.tabCtrl.NoSelectBackColor = System.Drawing.Color.LightPink;
			this.tabCtrl.NoSelectForeColor = System.Drawing.Color.Black;
			this.tabCtrl.PaintLock = false;
			this.tabCtrl.SelectBackColor = System.Drawing.Color.Pink;
			this.tabCtrl.SelectedIndex = 0;
			this.tabCtrl.SelectForeColor = System.Drawing.Color.Blue;
			this.tabCtrl.Size = new System.Drawing.Size(172, 96);
			this.tabCtrl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabCtrl.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.Angle = 0F;
			this.btnClose.EnabledOverColor = true;
			this.btnClose.EndColor = System.Drawing.Color.HotPink;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.ForeColor = System.Drawing.Color.Blue;
			this.btnClose.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnClose.IsClose = true;
			this.btnClose.Location = new System.Drawing.Point(157, 79);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(14, 14);
			this.btnClose.StartColor = System.Drawing.Color.Pink;
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "×";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// TabContainer
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tabCtrl);
			this.Name = "TabContainer";
			this.Size = new System.Drawing.Size(172, 96);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TabContainer_DragDrop);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.TabContainer_DragOver);
			this.ResumeLayout(false);

		}
		#endregion

		#region public property

		/// <summary>
		/// Reads and writes the inner tab control's Name, not this container's Name.
		/// </summary>
		public string TabName{
			get{
				return this.tabCtrl.Name;
			}
			set{
				this.tabCtrl.Name = value;
			}
		}

		public string TabGroupName{
			get{
				return this.tabCtrl.TabGroupName;
			}
			set{
				this.tabCtrl.TabGroupName = value;
			}
		}
		#endregion

		#region Set Colors

		/// <summary>
		/// Applies one colour pair to the container, the tab control, every current page and the
		/// close button; pages added later keep their own BackColor.
		/// </summary>
		public void SetColor(Color foreColor,Color backColor){
			this.ForeColor = foreColor;
			this.BackColor = backColor;
			Color selectBackColor = ControlPaint.Dark(backColor,0.001f);
			this.tabCtrl.ForeColor = foreColor;
			this.tabCtrl.BackColor = backColor;
			this.tabCtrl.NoSelectForeColor = foreColor;
			this.tabCtrl.NoSelectBackColor = backColor;
			this.tabCtrl.SelectForeColor = foreColor;
			this.tabCtrl.SelectBackColor = selectBackColor;
			foreach(TabPage tp in this.tabCtrl.TabPages){
				tp.BackColor = backColor;
			}
			Color startColor = System.Windows.Forms.ControlPaint.Light(backColor,0.01f);
			Color endColor = System.Windows.Forms.ControlPaint.Dark(backColor,0.0001f);
			this.btnClose.ForeColor = foreColor;
			this.btnClose.StartColor = startColor;
			this.btnClose.EndColor = endColor;
		}

		#endregion

		#region イベント

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			if(this.OnCloseButtonClick != null){
				this.OnCloseButtonClick(this,e);
			}
		}

		private void tabCtrl_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			if(this.tabCtrl.TabPages.Count > 0 && !this.tabCtrl.Visible){
				this.tabCtrl.Visible = true;
			}
		}

		/// <summary>
		/// タブのコントロールが除去されたら
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tabCtrl_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			// Hides the whole tab control when the page count seen in this event is one or less.
			if(this.tabCtrl.TabPages.Count <= 1){
				this.tabCtrl.Visible = false;
			}
		}

		private void TabContainer_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(TabPage))){
				//ドロップされたときに実行される

				//ドロップされたデータ(TabPage型)を取得
				TabPage dragTp = (TabPage)e.Data.GetData(typeof(TabPage));
				// Adding a page that belongs to another tab control moves it here, and a page
				// already in this control is left as it is.
				if(!this.tabCtrl.TabPages.Contains(dragTp)){
					this.tabCtrl.TabPages.Add(dragTp);
				}
			}
		}

		private void TabContainer_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(TabPage))){
				//ドラッグされているコントロールを取得
				TabPage dragTp = (TabPage)e.Data.GetData(typeof(TabPage));
				// The cast requires the dragged page's Parent to be a LanlalorTabControl. A page
				// from a different group gets no drop effect, so it is not dropped here.
				if(this.TabGroupName != ((LanlalorTabControl)dragTp.Parent).TabGroupName){
					e.Effect = DragDropEffects.None;
				}else{
					e.Effect = DragDropEffects.Move;
				}
			}
		}

		#endregion

	}
}
