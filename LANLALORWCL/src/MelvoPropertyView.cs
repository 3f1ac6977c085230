/*
 * Hosts a list box on the left and a fill panel on the right. Each page added through Panels is
 * docked into the right panel and its Text is appended as a row, so list row i and collection item
 * i name the same page. Selecting a row shows the page at that index and hides the rest. Changing
 * a page's Text rewrites its row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// <see cref="MelvoPropertyPanel"/>クラスを追加するコンテナクラスです。
	/// 左右の２ブロックにパーツと、小パネルを配置します。
	/// 左は編集するオブジェクトのパーツリストを含み、右に表示パネルが含まれ、選択したパーツを編集します。
	/// </summary>
	[ToolboxBitmap( typeof( PropertyGrid ) )]
	public class MelvoPropertyView : UserControl
	{
		#region デザイナ変数
		private System.Windows.Forms.Panel contentsPanel;
		private System.ComponentModel.IContainer components;
		#endregion
		private MelvoPropertyPanelCollection panels;
		private LanlalorColorListBox listBox;
		private Label label1;
		private ImageList _imageList;

		public MelvoPropertyView()
		{
			components = new System.ComponentModel.Container();
			// This is created before InitializeComponent, but Add uses ContentsPanel and the list
			// box, so pages may only be added after both exist.
			panels = new MelvoPropertyPanelCollection( this );
			InitializeComponent();
		}
		[Browsable( false )]
		public LanlalorColorListBox InnerListBox
		{
			get
			{
				return listBox;
			}
			set
			{
				listBox = value;
			}
		}
		[Browsable( true )]
		public ImageList InnerImageList
		{
			get
			{
				return _imageList;
			}
			set
			{
				_imageList = value;
				// The image list is forwarded to the list box, which draws the row images.
				listBox.ImageList = _imageList;
			}
		}
		[Browsable( true )]
		[ListBindable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MelvoPropertyPanelCollection Panels
		{
			get
			{
				return panels;
			}
			set
			{
				panels = value;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		[Browsable( false )]
		public System.Windows.Forms.Panel ContentsPanel
		{
			get
			{
				return contentsPanel;
			}
			set
			{
				contentsPanel = value;
			}
		}
		[Browsable( true )]
		public int SelectedIndex
		{
			get
			{
				return listBox.SelectedIndex;
			}
			set
			{
				// The selection lives in the list box; setting it raises SelectedIndexChanged,
				// which switches the visible page.
				listBox.SelectedIndex = value;
			}
		}

		private void InitializeComponent()
		{
			this.contentsPanel = new System.Windows.Forms.Panel();
			this.listBox = new LANLALOR.WCL.LanlalorColorListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// contentsPanel
			// 
			this.contentsPanel.BackColor = System.Drawing.Color.Transparent;
			this.contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentsPanel.Location = new System.Drawing.Point(120, 0);
			this.contentsPanel.Name = "contentsPanel";
			this.contentsPanel.Size = new System.Drawing.Size(272, 240);
			this.contentsPanel.TabIndex = 1;
			// 
			// listBox
			// 
			this.listBox.BackColor = System.Drawing.Color.Pink;
			this.listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.listBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listBox.ImageList = null;
			this.listBox.IsDrawFocus = true;
			this.listBox.ItemHeight = 18;
			this.listBox.LineColor = System.Drawing.Color.DarkBlue;
			this.listBox.Location = new System.Drawing.Point(0, 0);
			this.listBox.Name = "listBox";
			this.listBox.SelectBackColor = System.Drawing.Color.Red;
			this.listBox.SelectForeColor = System.Drawing.Color.Yellow;
			this.listBox.Size = new System.Drawing.Size(120, 234);
			this.listBox.StrongBackColor = System.Drawing.Color.HotPink;
			this.listBox.StrongItemColor = System.Drawing.Color.White;
			this.listBox.StrongItemIndex = -10;
			this.listBox.TabIndex = 2;
			this.listBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Dock = System.Windows.Forms.DockStyle.Left;
			this.label1.Location = new System.Drawing.Point(120, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(2, 240);
			this.label1.TabIndex = 3;
			// 
			// MelvoPropertyView
			// 
			this.BackColor = System.Drawing.Color.Pink;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.contentsPanel);
			this.Controls.Add(this.listBox);
			this.Name = "MelvoPropertyView";
			this.Size = new System.Drawing.Size(392, 240);
			this.ResumeLayout(false);

		}
		public Size ListBoxSize
		{
			get
			{
				return listBox.Size;
			}
			set
			{
				listBox.Size = value;
			}
		}

		/// <summary>
		/// Get/Set ListBox item height. 
		/// </summary>
		[Browsable( true )]
		public int ListItemHeight
		{
			get
			{
				return listBox.ItemHeight;
			}
			set
			{
				listBox.ItemHeight = value;
			}
		}
		/// <summary>
		/// Get/Set background color.
		/// </summary>
		public override Color BackColor
		{
			get
			{ 
				return base.BackColor;
			}
			set
			{ 
				base.BackColor = value;
				// The list box background follows the control's, including the Pink set in
				// InitializeComponent.
				listBox.BackColor = value;
			}
		}
		/// <summary>
		/// Get/Set fore ground color. 
		/// </summary>
		public override Color ForeColor
		{
			get
			{ 
				return base.ForeColor;
			}
			set
			{ 
				base.ForeColor = value;
				listBox.ForeColor = value;
			}
		}
		/// <summary>
		/// Gets/sets select background colour 
		/// </summary>
		public Color SelectBackColor
		{
			get
			{ 
				return listBox.SelectBackColor;
			}
			set
			{ 
				listBox.SelectBackColor = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// Gets/sets select fore ground colour. 
		/// </summary>
		public Color SelectForeColor
		{
			get
			{ 
				return listBox.SelectForeColor;
			}
			set
			{ 
				listBox.SelectForeColor = value;
				this.Invalidate();
			}
		}
		private void listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no rows there is nothing to switch; a SelectedIndex of -1 also skips the loop
			// and leaves visibility as it was.
			if(listBox.Items.Count == 0)
				return;

			int index = listBox.SelectedIndex;

			if(index >= 0)
			{
				// Example: with three pages and row 1 selected, page 1 is shown and pages 0 and 2
				// are hidden; a row index past the last page hides every page.
				for(int i=0 ; i<panels.Count ; ++i)
				{
					MelvoPropertyPanel p = panels[i];
					if(i == index)
					{
						p.Visible = true;
					}
					else
					{
						p.Visible = false;
					}
				}
			}
		}

		#region MelvoPropertyPanelCollection
		/// <summary>
		/// Typed list of pages bound to one view. Add also docks the page into the view, adds its
		/// row and subscribes to its Text changes.
		/// </summary>
		public class MelvoPropertyPanelCollection : CollectionBase
		{
			private MelvoPropertyView parent;
			public MelvoPropertyPanelCollection( MelvoPropertyView parent )
			{
				this.parent = parent;
			}
			public MelvoPropertyPanel this[ int index ]
			{
				get
				{
					return (MelvoPropertyPanel)List[index];
				}
				set
				{
					// The old page leaves the contents panel and stops being tracked; the new one
					// takes its place as Add would place it, and its row takes its text.
					MelvoPropertyPanel old = (MelvoPropertyPanel)List[index];
					old.OnChangeProperty -= new EventHandler( panel_OnChangeProperty );
					parent.ContentsPanel.Controls.Remove( old );
					List[index] = value;
					value.Dock = DockStyle.Fill;
					parent.ContentsPanel.Controls.Add( value );
					parent.listBox.Items[index] = value.Text;
					value.OnChangeProperty += new EventHandler( panel_OnChangeProperty );
				}
			}
			public void Add( MelvoPropertyPanel panel )
			{
				List.Add( panel );
				panel.Dock = DockStyle.Fill;
				parent.ContentsPanel.Controls.Add( panel );
				// The row text is read once here; later renames arrive through OnChangeProperty.
				parent.listBox.Items.Add( panel.Text );
				parent.Invalidate( true );
				panel.OnChangeProperty += new EventHandler( panel_OnChangeProperty );
			}
			public bool Contains( MelvoPropertyPanel panel )
			{
				return List.Contains( panel );
			}
			private void panel_OnChangeProperty( object sender, EventArgs e )
			{
				MelvoPropertyPanel panel = (MelvoPropertyPanel)sender;
				// The row is found by the page's position in the list, so rows and pages must stay
				// in the same order; a page not in the list (index -1) is ignored.
				int index = List.IndexOf( panel );
				if(index >= 0)
				{
					parent.listBox.Items[index] = panel.Text;
					parent.listBox.Invalidate();
				}
			}
		}
		#endregion
	}
}
