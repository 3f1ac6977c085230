/*
 * Shows a tool window that lists favorite files and folders in a tree and acts on the selected
 * entry. From there the entry can be played, added to the playlist, shown in Explorer, copied,
 * deleted, or new entries added through dialogs. Each action reads favoritesTreeView.SelectedNode
 * as a FavoriteTreeNode and skips reserved nodes. Playback, file deletion and saved window bounds
 * all go through the MediaController fetched in the constructor. Load restores position and size
 * from Config and sets _isShow, and Closing writes the bounds back and clears the controller's
 * FavoritesForm reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANLALOR.Utility;
using LANLALOR.WCL;
using System.IO;
using System.Diagnostics;
using System.Drawing.Text;

namespace LANLALOR.EvmeLio
{
	public class FavoritesForm : Form
	{
		private Panel pnBottom;
		private FavoritesTreeView favoritesTreeView;
		private TextBox txtSelectPath;

		private ContextMenu contextMenu;
		private LanlalorImageMenuItem mnOpen;
		private LanlalorImageMenuItem mnExplorerOpen;
		private LanlalorImageMenuItem mnPlaylistAdd;
		private LanlalorImageMenuItem mnDelete;
		private LanlalorImageMenuItem menuItem5;
		private BallonToolTip ballonToolTip;
		/// <summary>
		/// Shared controller set once in the constructor; the playlist, the player, file deletion
		/// and Config are all reached through it.
		/// </summary>
		private MediaController _controller = null;
		private LanlalorImageMenuItem mnExpandAll;
		private LanlalorImageMenuItem menuItem2;
		private ToolBar toolBar;
		private ToolBarButton toolBarButton1;
		private ToolBarButton toolBarButton2;
		private OpenFileDialog ofDlg;
		private FolderBrowserDialog fbDlg;
		private Label lblPath;
		private ToolBarButton toolBarButton3;

		private System.ComponentModel.IContainer components;
		private Label lblStatus;
		private ImageList imageList;
		private LanlalorImageMenuItem menuItem1;
		private LanlalorImageMenuItem mnFileCopy;
		private LanlalorImageMenuItem mnFileDelete;
		/// <summary>
		/// Set true only in FavoritesForm_Load; nothing here sets it back to false.
		/// </summary>
		private bool _isShow = false;

		private LanlalorButton btnPathCopy;
		private System.Windows.Forms.Panel panel1;

		public FavoritesForm()
		{
			InitializeComponent();
			_controller = MediaController.GetController();
		}

		public bool IsShow
		{
			get
			{
				return _isShow;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FavoritesForm));
			this.favoritesTreeView = new LANLALOR.EvmeLio.FavoritesTreeView();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.mnOpen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnPlaylistAdd = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnExplorerOpen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem5 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDelete = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopy = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileDelete = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnExpandAll = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.pnBottom = new System.Windows.Forms.Panel();
			this.txtSelectPath = new System.Windows.Forms.TextBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.ballonToolTip = new LANLALOR.WCL.BallonToolTip(this.components);
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.ofDlg = new System.Windows.Forms.OpenFileDialog();
			this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.lblPath = new System.Windows.Forms.Label();
			this.btnPathCopy = new LANLALOR.WCL.LanlalorButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnBottom.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// favoritesTreeView
			// 
			this.favoritesTreeView.AllowDrop = true;
			this.favoritesTreeView.BackColor = System.Drawing.Color.Pink;
			this.favoritesTreeView.ContextMenu = this.contextMenu;
			this.favoritesTreeView.Cursor = System.Windows.Forms.Cursors.Default;
			this.favoritesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.favoritesTreeView.ImageIndex = -1;
			this.favoritesTreeView.ItemHeight = 18;
			this.favoritesTreeView.Location = new System.Drawing.Point(0, 30);
			this.favoritesTreeView.Name = "favoritesTreeView";
			this.favoritesTreeView.SelectedImageIndex = -1;
			this.favoritesTreeView.ShowLines = false;
			this.favoritesTreeView.Size = new System.Drawing.Size(300, 338);
			this.favoritesTreeView.TabIndex = 0;
			this.ballonToolTip.SetToolTip(this.favoritesTreeView, "登録したいファイル・フォルダをドラッグアンドドロップしてください。");
			this.favoritesTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.favoritesTreeView_MouseDown);
			this.favoritesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.favoritesTreeView_AfterSelect);
			this.favoritesTreeView.DoubleClick += new System.EventHandler(this.favoritesTreeView_DoubleClick);
			this.favoritesTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.favoritesTreeView_MouseUp);
			this.favoritesTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FavoritesForm_DragEnter);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnOpen,
																						 this.mnPlaylistAdd,
																						 this.mnExplorerOpen,
																						 this.menuItem5,
																						 this.mnDelete,
																						 this.menuItem1,
																						 this.mnFileCopy,
																						 this.mnFileDelete,
																						 this.menuItem2,
																						 this.mnExpandAll});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// mnOpen
			// 
			this.mnOpen.Icon = null;
			this.mnOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnOpen.Image")));
			this.mnOpen.Index = 0;
			this.mnOpen.OwnerDraw = true;
			this.mnOpen.ShortCutKey = "Enter";
			this.mnOpen.Tag = null;
			this.mnOpen.Text = "再生(&P)";
			this.mnOpen.TopLevel = false;
			this.mnOpen.Click += new System.EventHandler(this.mnOpen_Click);
			// 
			// mnPlaylistAdd
			// 
			this.mnPlaylistAdd.Icon = ((System.Drawing.Icon)(resources.GetObject("mnPlaylistAdd.Icon")));
			this.mnPlaylistAdd.Image = null;
			this.mnPlaylistAdd.Index = 1;
			this.mnPlaylistAdd.OwnerDraw = true;
			this.mnPlaylistAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.mnPlaylistAdd.ShortCutKey = "";
			this.mnPlaylistAdd.Tag = null;
			this.mnPlaylistAdd.Text = "プレイリストに追加(&A)";
			this.mnPlaylistAdd.TopLevel = false;
			this.mnPlaylistAdd.Click += new System.EventHandler(this.mnPlaylistAdd_Click);
			// 
			// mnExplorerOpen
			// 
			this.mnExplorerOpen.Icon = ((System.Drawing.Icon)(resources.GetObject("mnExplorerOpen.Icon")));
			this.mnExplorerOpen.Image = null;
			this.mnExplorerOpen.Index = 2;
			this.mnExplorerOpen.OwnerDraw = true;
			this.mnExplorerOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.mnExplorerOpen.ShortCutKey = "";
			this.mnExplorerOpen.Tag = null;
			this.mnExplorerOpen.Text = "エクスプローラーで表示(&E)";
			this.mnExplorerOpen.TopLevel = false;
			this.mnExplorerOpen.Click += new System.EventHandler(this.mnExplorerOpen_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Icon = null;
			this.menuItem5.Image = null;
			this.menuItem5.Index = 3;
			this.menuItem5.OwnerDraw = true;
			this.menuItem5.ShortCutKey = "";
			this.menuItem5.Tag = null;
			this.menuItem5.Text = "-";
			this.menuItem5.TopLevel = false;
			// 
			// mnDelete
			// 
			this.mnDelete.Icon = ((System.Drawing.Icon)(resources.GetObject("mnDelete.Icon")));
			this.mnDelete.Image = null;
			this.mnDelete.Index = 4;
			this.mnDelete.OwnerDraw = true;
			this.mnDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.mnDelete.ShortCutKey = "";
			this.mnDelete.Tag = null;
			this.mnDelete.Text = "お気に入りから削除(&L)";
			this.mnDelete.TopLevel = false;
			this.mnDelete.Click += new System.EventHandler(this.mnDelete_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Icon = null;
			this.menuItem1.Image = null;
			this.menuItem1.Index = 5;
			this.menuItem1.OwnerDraw = true;
			this.menuItem1.ShortCutKey = "";
			this.menuItem1.Tag = null;
			this.menuItem1.Text = "-";
			this.menuItem1.TopLevel = false;
			// 
			// mnFileCopy
			// 
			this.mnFileCopy.Icon = null;
			this.mnFileCopy.Image = null;
			this.mnFileCopy.Index = 6;
			this.mnFileCopy.OwnerDraw = true;
			this.mnFileCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.mnFileCopy.ShortCutKey = "";
			this.mnFileCopy.Tag = null;
			this.mnFileCopy.Text = "ファイルとしてコピー(&C)";
			this.mnFileCopy.TopLevel = false;
			this.mnFileCopy.Click += new System.EventHandler(this.mnFileCopy_Click);
			// 
			// mnFileDelete
			// 
			this.mnFileDelete.Icon = null;
			this.mnFileDelete.Image = null;
			this.mnFileDelete.Index = 7;
			this.mnFileDelete.OwnerDraw = true;
			this.mnFileDelete.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
			this.mnFileDelete.ShortCutKey = "";
			this.mnFileDelete.Tag = null;
			this.mnFileDelete.Text = "ファイルを削除(&D)";
			this.mnFileDelete.TopLevel = false;
			this.mnFileDelete.Click += new System.EventHandler(this.mnFileDelete_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Icon = null;
			this.menuItem2.Image = null;
			this.menuItem2.Index = 8;
			this.menuItem2.OwnerDraw = true;
			this.menuItem2.ShortCutKey = "";
			this.menuItem2.Tag = null;
			this.menuItem2.Text = "-";
			this.menuItem2.TopLevel = false;
			// 
			// mnExpandAll
			// 
			this.mnExpandAll.Icon = null;
			this.mnExpandAll.Image = null;
			this.mnExpandAll.Index = 9;
			this.mnExpandAll.OwnerDraw = true;
			this.mnExpandAll.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.mnExpandAll.ShortCutKey = "";
			this.mnExpandAll.Tag = null;
			this.mnExpandAll.Text = "ツリーを全て展開(&X)";
			this.mnExpandAll.TopLevel = false;
			this.mnExpandAll.Click += new System.EventHandler(this.mnExpandAll_Click);
			// 
			// pnBottom
			// 
			this.pnBottom.Controls.Add(this.txtSelectPath);
			this.pnBottom.Controls.Add(this.panel1);
			this.pnBottom.Controls.Add(this.lblStatus);
			this.pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnBottom.Location = new System.Drawing.Point(0, 368);
			this.pnBottom.Name = "pnBottom";
			this.pnBottom.Size = new System.Drawing.Size(300, 72);
			this.pnBottom.TabIndex = 1;
			// 
			// txtSelectPath
			// 
			this.txtSelectPath.BackColor = System.Drawing.Color.Pink;
			this.txtSelectPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtSelectPath.ForeColor = System.Drawing.Color.Blue;
			this.txtSelectPath.Location = new System.Drawing.Point(0, 16);
			this.txtSelectPath.Multiline = true;
			this.txtSelectPath.Name = "txtSelectPath";
			this.txtSelectPath.ReadOnly = true;
			this.txtSelectPath.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSelectPath.Size = new System.Drawing.Size(300, 36);
			this.txtSelectPath.TabIndex = 0;
			this.txtSelectPath.Text = "";
			this.txtSelectPath.DragEnter += new System.Windows.Forms.DragEventHandler(this.FavoritesForm_DragEnter);
			// 
			// lblStatus
			// 
			this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblStatus.Location = new System.Drawing.Point(0, 52);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(300, 20);
			this.lblStatus.TabIndex = 1;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.AutoSize = false;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					this.toolBarButton1,
																					this.toolBarButton2,
																					this.toolBarButton3});
			this.toolBar.ButtonSize = new System.Drawing.Size(20, 16);
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(300, 30);
			this.toolBar.TabIndex = 2;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.ToolTipText = "ファイルの追加";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.ToolTipText = "フォルダの追加";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.ToolTipText = "最新の情報に更新";
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(18, 18);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ofDlg
			// 
			this.ofDlg.Multiselect = true;
			this.ofDlg.RestoreDirectory = true;
			this.ofDlg.Title = "ファイルを開く";
			// 
			// fbDlg
			// 
			this.fbDlg.Description = "追加するフォルダを選択してください。";
			this.fbDlg.ShowNewFolderButton = false;
			// 
			// lblPath
			// 
			this.lblPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPath.Location = new System.Drawing.Point(0, 0);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(204, 16);
			this.lblPath.TabIndex = 1;
			this.lblPath.Text = "パス(&P)";
			this.lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnPathCopy
			// 
			this.btnPathCopy.Angle = 0F;
			this.btnPathCopy.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnPathCopy.EnabledOverColor = true;
			this.btnPathCopy.EndColor = System.Drawing.Color.HotPink;
			this.btnPathCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPathCopy.ForeColor = System.Drawing.Color.Blue;
			this.btnPathCopy.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnPathCopy.IsClose = false;
			this.btnPathCopy.Location = new System.Drawing.Point(204, 0);
			this.btnPathCopy.Name = "btnPathCopy";
			this.btnPathCopy.Size = new System.Drawing.Size(96, 16);
			this.btnPathCopy.StartColor = System.Drawing.Color.Pink;
			this.btnPathCopy.TabIndex = 3;
			this.btnPathCopy.Text = "パスをコピー(&Y)";
			this.btnPathCopy.Click += new System.EventHandler(this.btnPathCopy_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblPath);
			this.panel1.Controls.Add(this.btnPathCopy);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(300, 16);
			this.panel1.TabIndex = 2;
			// 
			// FavoritesForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(300, 440);
			this.Controls.Add(this.favoritesTreeView);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.pnBottom);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FavoritesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "お気に入り";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FavoritesForm_KeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FavoritesForm_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FavoritesForm_KeyPress);
			this.Load += new System.EventHandler(this.FavoritesForm_Load);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FavoritesForm_DragEnter);
			this.pnBottom.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shared by the tree, the path box and the form itself; it only brings the window to the
		/// front and sets no drop effect.
		/// </summary>
		private void FavoritesForm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			this.Activate();
		}

		private void favoritesTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			FavoriteTreeNode node = (FavoriteTreeNode)e.Node;

			// Reserved nodes blank both the path box and the status line. Other nodes show their
			// path, and the status line is filled only when that path is an existing file, so
			// folders and missing paths get an empty status.
			if(node.IsReserved)
			{
				txtSelectPath.Text = String.Empty;
				lblStatus.Text = String.Empty;
				return;
			}

			txtSelectPath.Text = node.FileDirPath;
			if(File.Exists(node.FileDirPath))
			{
				FileInfo info = new FileInfo(node.FileDirPath);
				String status = String.Format(
					"更新日時：{0}  サイズ:{1}", 
					info.LastWriteTime.ToString("yyyy/MM/dd H:mm:ss"),
					FileUtility.GetTotalSizeString(info.Length));
				lblStatus.Text = status;
			}
			else
			{
				lblStatus.Text = String.Empty;
			}	
		}

		private void favoritesTreeView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		private void favoritesTreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Right-click selects the node under the pointer so that Popup and the menu handlers
			// act on it; on empty space GetNodeAt gives null and the selection is set to null.
			if(e.Button == MouseButtons.Right)
			{
				FavoriteTreeNode node = (FavoriteTreeNode)favoritesTreeView.GetNodeAt(e.X, e.Y);
				favoritesTreeView.SelectedNode = node;
			}
		}

		private void favoritesTreeView_DoubleClick(object sender, System.EventArgs e)
		{
			mnOpen.PerformClick();	
		}

		private void mnOpen_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode node = (FavoriteTreeNode)favoritesTreeView.SelectedNode;

			if(node != null && !node.IsReserved)
			{
				// Checked before the playlist is cleared, so a missing path leaves the current
				// playlist untouched.
				if(!Directory.Exists(node.FileDirPath) && !File.Exists(node.FileDirPath))
				{
					MsgBoxManager.ShowWarning(
						"ファイルオープンエラー",
						node.FileDirPath + "は存在しないため、再生できません。");
					return;
				}

				// The current playlist is emptied first, then a folder is added and played, or a
				// single file is opened.
				MediaHelper.ClearCurrentPlaylist();
				
				if(node.IsDirectory)
				{
					_controller.PlayListForm.FileAddRange(new String[]{node.FileDirPath});
					_controller.ControlForm.Play();
				}
				else
				{
					_controller.ControlForm.FileOpenWithSetDirectory(node.FileDirPath);
				}
			}
		}

		private void mnPlaylistAdd_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode node = (FavoriteTreeNode)favoritesTreeView.SelectedNode;

			if(node != null && !node.IsReserved)
			{
				if(!Directory.Exists(node.FileDirPath) && !File.Exists(node.FileDirPath))
				{
					MsgBoxManager.ShowWarning(
						"ファイルオープンエラー",
						node.FileDirPath + "は存在しないため、プレイリストに追加できません。");
					return;
				}
				
				_controller.PlayListForm.FileAddRange(new String[]{node.FileDirPath});
			}
		}

		private void mnExplorerOpen_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode node = (FavoriteTreeNode)favoritesTreeView.SelectedNode;

			if(node != null && !node.IsReserved)
			{
				Process process = new Process();
				process.StartInfo.FileName = "explorer";
				string arg = string.Empty;
				// A file is passed as /select,"path" so Explorer opens its folder with the file
				// highlighted; a folder is opened directly. The quotes keep paths with spaces as
				// one argument.
				if(!node.IsDirectory)
				{
					arg = String.Format("/select,\"{0}\"",
						node.FileDirPath);
				}
				else
				{
					arg = String.Format("\"{0}\"",
						node.FileDirPath);
				}
				
				process.StartInfo.Arguments = arg;

				try 
				{
					process.Start();
				}
				catch(Exception ex)
				{
					MsgBoxManager.ShowError(
						"エラー", 
						ex.Message);
				}
			}
		}

		private void mnDelete_Click(object sender, System.EventArgs e)
		{
			favoritesTreeView.RemoveSelectNode();
		}

		private void mnExpandAll_Click(object sender, System.EventArgs e)
		{
			// Expands only the direct children of the first root node, one level deep, and needs
			// at least one root node to exist.
			foreach(FavoriteTreeNode node in favoritesTreeView.Nodes[0].Nodes)
			{
				node.Expand();
			}
		}

		private void mnFileCopy_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode node = (FavoriteTreeNode)favoritesTreeView.SelectedNode;
			
			if(node != null && LanlalorDirectory.ExistsFileOrDir(node.FileDirPath))
			{
				ClipBoardUtil.AddFile(node.FileDirPath);
			}
		}

		private void mnFileDelete_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode node = (FavoriteTreeNode)favoritesTreeView.SelectedNode;
			
			// The short-circuit means DeleteFile runs only for an existing file, and the node is
			// removed only when DeleteFile returns true.
			if(node != null && LanlalorDirectory.ExistsFile(node.FileDirPath) && _controller.FileSvc.DeleteFile(node.FileDirPath))
			{
				node.Remove();
			}
		}

		private void btnPathCopy_Click(object sender, System.EventArgs e)
		{
			FavoriteTreeNode node = (FavoriteTreeNode)favoritesTreeView.SelectedNode;
			if(node == null)
			{
				return;
			}

			try
			{
				// Passing true keeps the text on the clipboard after the application exits;
				// clipboard failures are caught and shown as an error.
				Clipboard.SetDataObject(new DataObject(DataFormats.Text, node.FileDirPath), true);
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowError(
					"エラー", 
					ex.Message);
			}
		}

		private void contextMenu_Popup(object sender, System.EventArgs e)
		{
			FavoriteTreeNode node = (FavoriteTreeNode)favoritesTreeView.SelectedNode;
			// When node is null the && stops before node.FileDirPath is read, so the existence
			// checks below are safe to evaluate.
			bool isEnabled = (node != null && !node.IsReserved);

			mnOpen.Enabled = isEnabled;
			mnDelete.Enabled = isEnabled;
			mnExplorerOpen.Enabled = isEnabled;
			mnPlaylistAdd.Enabled = isEnabled;
			mnFileCopy.Enabled = isEnabled && LanlalorDirectory.ExistsFileOrDir(node.FileDirPath);
			mnFileDelete.Enabled = isEnabled && LanlalorDirectory.ExistsFile(node.FileDirPath);
			// Disabled once the tree counts as fully expanded (see IsExpandAll).
			mnExpandAll.Enabled = !this.IsExpandAll;
		}

		private void FavoritesForm_Load(object sender, System.EventArgs e)
		{
			this.SuspendLayout();

			// ツリービューの初期化
			favoritesTreeView.Init();

			// StartPosition is Manual, so this saved location is used as is.
			this.Location = _controller.Config.FavoritePosition;
			this.Size = _controller.Config.FavoriteSize;

			// Label and pattern pairs separated by '|'; the first pair, all media files, is the
			// default filter.
			this.ofDlg.Filter = "メディアファイル|*.mpg;*.mpeg;*.avi;*.wmv;*.wma;*.asf;*.mp3;*.wav;*.cda;*.aif;*.au;*.mid;*.midi;*.rmi;*.hpl;*.wpl;*.m3u|ムービーファイル|*.mpg;*.mpeg;*.avi;*.wmv;*.wma;*.asf|ミュージックファイル|*.mp3;*.wav;*.cda;*.aif;*.au;*.mid;*.midi;*.rmi;|プレイリスト(*.hpl;*.wpl;*.m3u)|*.hpl;*.wpl;*.m3u|すべてのファイル(*.*)|*.*";

			this.ResumeLayout(true);

			_isShow = true;
		}

		private void FavoritesForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_controller.Config.FavoritePosition = this.Location;
			_controller.Config.FavoriteSize = this.Size;	

			// Clears the controller's reference so it no longer points at this closing form.
			_controller.FavoritesForm = null;
		}

		private void FavoritesForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

			// Swallows the carriage return so Enter, already handled in KeyDown, does nothing
			// more.
			if(e.KeyChar == '\r')
			{
				e.Handled = true;
			}
		}

		private void FavoritesForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so these keys reach the form before the tree.
			if(e.KeyCode == Keys.Enter)
			{
				mnOpen.PerformClick();
			}
			else if(e.KeyCode == Keys.Escape)
			{
				this.Close();
			}
		}

		public void ReloadNodes()
		{
			this.Cursor = Cursors.WaitCursor;
			favoritesTreeView.Nodes.Clear();
			favoritesTreeView.Init();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Hides Form.Show with new, so a call through a Form reference skips ChangeColors.
		/// </summary>
		public new void Show()
		{
			ChangeColors();
			base.Show();
		}

		public void ChangeColors()
		{
			ColorHelper.SetColor(
				this,
				MediaController.GetController().CurrentForeColor,
				MediaController.GetController().CurrentBackColor
				);
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The case is chosen by button order: 0 adds files, 1 adds a folder, 2 reloads, so
			// reordering the buttons changes the mapping.
			int index = toolBar.Buttons.IndexOf(e.Button);

			switch(index)
			{
				case 0: //ファイル追加
					if(ofDlg.ShowDialog() != DialogResult.Cancel)
					{
						String[] fileNames = ofDlg.FileNames;
						for(index = 0; index < fileNames.Length; index++)
						{
							String fileName = fileNames[index];
							favoritesTreeView.AddNode(fileName,false);
						}
					}
					break;
				case 1: //ディレクトリ追加
					if(fbDlg.ShowDialog() != DialogResult.Cancel)
					{
						favoritesTreeView.AddNode(fbDlg.SelectedPath,false);
					}
					break;
				case 2: //更新(リロード)
					this.ReloadNodes();
					break;
			}
		}

		/// <summary>
		/// True only when the first root node is expanded and each child that has children is
		/// expanded; leaf children are ignored. Example: root expanded, A with 3 children expanded,
		/// B with none collapsed gives true; collapsing A gives false.
		/// </summary>
		private bool IsExpandAll
		{
			get
			{
				bool isSelected = favoritesTreeView.Nodes[0].IsExpanded;
				foreach(FavoriteTreeNode node in favoritesTreeView.Nodes[0].Nodes)
				{
					if(node.Nodes.Count > 0) isSelected &= node.IsExpanded;
				}
				return isSelected;
			}
		}
	}
}
