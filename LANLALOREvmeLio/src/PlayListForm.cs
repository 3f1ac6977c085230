/*
 * Shows the media player's playlist window: a borderless, skinnable form whose owner-drawn list
 * box mirrors the Windows Media Player current playlist, and whose handlers rely on a list index
 * being the same as a playlist index. Buttons drop down context menus for adding files, folders
 * and playlists, deleting, sorting, playback modes and playlist open and save. Most handlers act
 * on the selected row through the MediaController, which holds the player, the config and the
 * sibling forms. New rows get placeholder text first, and the controller's SetPlayList, often
 * started on a pool thread, then rebuilds them. AddItem and UpdateTitles let other threads change
 * rows by marshalling onto the UI thread. Batch edits and saves wrap their work in SaveLock and
 * SaveUnLock, which disable editing controls and drops until the work is done.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using LANLALOR.Utility;
using LANLALOR.WCL;
using WMPLib;

namespace LANLALOR.EvmeLio
{
	public class PlayListForm : System.Windows.Forms.Form
	{
		#region フィールド
		#region 定数
		/// <summary>
		/// Client size of the form, also used as the size the background image is stretched to in
		/// OnPaintBackground.
		/// </summary>
		public const int WIDTH = 350;
		public const int HEIGHT = 320;
		/// <summary>
		/// Player attribute read as the artist, and also passed as the sort key for artist sorting.
		/// </summary>
		private const string KEY_AUTHOR = "Author";
		/// <summary>
		/// Sent with HTCAPTION in PlayListForm_MouseDown so Windows treats a click on the form body
		/// as a click on a title bar and starts a window drag, which lets this borderless form be
		/// moved.
		/// </summary>
		private const int WM_NCLBUTTONDOWN = 0xA1;
		private const int HTCAPTION = 2;
		#endregion        
		#region デザイナで管理されるフィールド
		private System.ComponentModel.IContainer components;
		private LanlalorColorListBox lsPlayList;
		private System.Windows.Forms.PictureBox closeBtn;
		private LANLALOR.WCL.BallonToolTip ballonToolTip;
		private System.Drawing.Image _backGroundImage;
		private LanlalorButton plusBtn;
		private LanlalorButton minusBtn;
		private LanlalorButton itemUpBtn;
		private LanlalorButton itemDownBtn;
		private LanlalorButton playListBtn;
		private System.Windows.Forms.OpenFileDialog ofDlg;
		private System.Windows.Forms.ContextMenu contextAdd;
		private LanlalorImageMenuItem mnFileAdd;
		private LanlalorImageMenuItem mnDirAdd;
		private System.Windows.Forms.FolderBrowserDialog fbDlg;
		private System.Windows.Forms.ContextMenu contextPls;
		private LanlalorImageMenuItem mnPlsOpen;
		private LanlalorImageMenuItem mnPlsRefresh;
		private LanlalorImageMenuItem mnPlsSave;
		private System.Windows.Forms.SaveFileDialog sfDlg;
		private System.Windows.Forms.ContextMenu contextDel;
		private LanlalorImageMenuItem mnDelSelect;
		private LanlalorImageMenuItem mnDelAll;
		private System.Windows.Forms.ContextMenu contextFile;
		private LanlalorImageMenuItem menuItem3;
		private LanlalorImageMenuItem menuItem6;
		private LanlalorImageMenuItem menuItem8;
		private LanlalorButton modeBtn;
		private LanlalorImageMenuItem mnFilePlay;
		private LanlalorImageMenuItem mnFileUp;
		private LanlalorImageMenuItem mnFileDown;
		private LanlalorImageMenuItem mnFileDel;
		public LanlalorImageMenuItem mnFileProperty;
		private System.Windows.Forms.ContextMenu contextMode;
		private LanlalorImageMenuItem mnRepeat;
		private LanlalorImageMenuItem mnShuffle;
		private LanlalorImageMenuItem menuItem1;
		private LanlalorImageMenuItem mnConnectCtrl;
		private System.Windows.Forms.Label lblStatus;
		private LanlalorButton searchBtn;
		private System.Windows.Forms.ToolTip toolTip;
		private LanlalorButton sortBtn;
		private System.Windows.Forms.ContextMenu contextSort;
		private LanlalorImageMenuItem mnSortTitle;
		private LanlalorImageMenuItem mnSortArtist;
		private LanlalorImageMenuItem mnSortFileName;
		#endregion
		
		#region フィールド
		/// <summary>
		/// Obtained once in the constructor; almost every handler reaches the player, config and
		/// other forms through it.
		/// </summary>
		private MediaController _controller = null;
		/// <summary>
		/// Set true on Load and activation and false by FormHide; read through IsShow.
		/// </summary>
		private bool _isShow;

		/// <summary>
		/// True between SaveLock and SaveUnLock; DragEnter and DragDrop check it to refuse drops
		/// while a save or batch delete is running.
		/// </summary>
		private bool _isSave = false;
		private LanlalorImageMenuItem mnPlayItemSelect;
		private LanlalorImageMenuItem mnDelRepeat;
		private LanlalorImageMenuItem mnDelNotExists;
		private LanlalorImageMenuItem menuItem5;
		private LanlalorImageMenuItem mnRepeatOne;
		public LanlalorImageMenuItem mnFileMove;

		/// <summary>
		/// Selected row captured in DragEnter, used by DragDrop as the source index when an in-list
		/// drag reorders items.
		/// </summary>
		private int _prevDragSelIndex = -1;
		private LanlalorImageMenuItem menuItem4;
		public LanlalorImageMenuItem mnFileRename;

		private LanlalorButton FavoriteBtn;

		/// <summary>
		/// One-shot request, consumed in Load, to reload the last playlist once the message loop
		/// goes idle.
		/// </summary>
		private bool _isRequiredLoadLastPlaylist = false;
		private LanlalorImageMenuItem mnFileCopy;
		private LanlalorImageMenuItem menuItem7;
		private LanlalorImageMenuItem mnFileCopyTitle;
		private LanlalorImageMenuItem mnFileCopyArtist;
		private LanlalorImageMenuItem mnFileCopyFileName;
		private LanlalorImageMenuItem mnFileCopyFilePath;

		private LanlalorImageMenuItem mnAddFromClipboard;

		private LanlalorImageMenuItem mnRepeatRange;
		public LanlalorImageMenuItem mnFileCopyFile;
		private LanlalorImageMenuItem menuItem9;
		public LanlalorImageMenuItem mnFileCopyFileAdd;
		public LanlalorImageMenuItem mnFileDelFile;

		private LanlalorImageMenuItem mnFileCopyAlbum;
		#endregion
		
		#region プロパティ
		/// <summary>
		/// プレイリスト用のリストコントロールを取得および設定します。
		/// </summary>
		public LanlalorColorListBox PlayListControl
		{
			get { return lsPlayList; }
			set { lsPlayList = value; }
		}

		/// <summary>
		/// プレイリストのデータソースを取得および設定します。
		/// </summary>
		public object DataSource
		{
			get
			{
				return lsPlayList.DataSource;
			}
			set
			{
				// BeginUpdate and EndUpdate keep the list from repainting while the new data
				// source is bound.
				lsPlayList.BeginUpdate();
				lsPlayList.DataSource = value;
				lsPlayList.EndUpdate();
			}
		}

		/// <summary>
		/// プレイリストが表示されているかどうかを取得します。
		/// </summary>
		public bool IsShow
		{
			get{ return this._isShow; }
		}

		/// <summary>
		/// プレイリストの最終読込状態を復元するかを取得または設定します。
		/// </summary>
		public bool IsRequiredLoadLastPlaylist
		{
			get{ return this._isRequiredLoadLastPlaylist; }
			set{ this._isRequiredLoadLastPlaylist = value; }
		}
		#endregion
		#endregion
		
		#region メソッド
		#region コンストラクタ
		public PlayListForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			//
			// プレイリストの背景画像設定
			//
			System.Reflection.Assembly myAssembly = Assembly.GetExecutingAssembly();
			// The background image comes from an embedded resource; LoadSkin and LoadDefaultSkin
			// dispose it and replace it later.
			this._backGroundImage = new Bitmap(myAssembly.GetManifestResourceStream("LANLALOR.EvmeLio.Image.PlayListBack.png"));
			//
			// メディアコントローラ初期化
			//
			this._controller = MediaController.GetController();
			// GetController is a static accessor, so the form does not create the controller
			// itself.
			myAssembly = null;
		}
		#endregion

		#region デザイナで生成されたコード
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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

		/// <summary>
		/// Designer-built setup that creates every control and menu and wires their handlers. The
		/// form's BackColor and TransparencyKey are both red, so any red area that is left showing
		/// becomes see-through and the background image gives the window its shape. KeyPreview lets
		/// the form's KeyDown run before the list box handles keys.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlayListForm));
			this.lsPlayList = new LANLALOR.WCL.LanlalorColorListBox();
			this.contextFile = new System.Windows.Forms.ContextMenu();
			this.mnFilePlay = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem8 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileUp = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileDown = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileDel = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem6 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnPlayItemSelect = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileProperty = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem4 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileRename = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileMove = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileDelFile = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem7 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopy = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopyTitle = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopyArtist = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopyAlbum = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopyFileName = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopyFilePath = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem9 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopyFile = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileCopyFileAdd = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.closeBtn = new System.Windows.Forms.PictureBox();
			this.ballonToolTip = new LANLALOR.WCL.BallonToolTip(this.components);
			this.plusBtn = new LANLALOR.WCL.LanlalorButton();
			this.minusBtn = new LANLALOR.WCL.LanlalorButton();
			this.itemUpBtn = new LANLALOR.WCL.LanlalorButton();
			this.itemDownBtn = new LANLALOR.WCL.LanlalorButton();
			this.playListBtn = new LANLALOR.WCL.LanlalorButton();
			this.ofDlg = new System.Windows.Forms.OpenFileDialog();
			this.contextAdd = new System.Windows.Forms.ContextMenu();
			this.mnFileAdd = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDirAdd = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnAddFromClipboard = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.contextPls = new System.Windows.Forms.ContextMenu();
			this.mnPlsOpen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnPlsRefresh = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnPlsSave = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.sfDlg = new System.Windows.Forms.SaveFileDialog();
			this.contextDel = new System.Windows.Forms.ContextMenu();
			this.mnDelSelect = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDelAll = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem5 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDelRepeat = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDelNotExists = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.modeBtn = new LANLALOR.WCL.LanlalorButton();
			this.contextMode = new System.Windows.Forms.ContextMenu();
			this.mnShuffle = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnRepeat = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnRepeatOne = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnRepeatRange = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnConnectCtrl = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.lblStatus = new System.Windows.Forms.Label();
			this.searchBtn = new LANLALOR.WCL.LanlalorButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.sortBtn = new LANLALOR.WCL.LanlalorButton();
			this.contextSort = new System.Windows.Forms.ContextMenu();
			this.mnSortTitle = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnSortArtist = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnSortFileName = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.FavoriteBtn = new LANLALOR.WCL.LanlalorButton();
			this.SuspendLayout();
			// 
			// lsPlayList
			// 
			this.lsPlayList.AllowDrop = true;
			this.lsPlayList.BackColor = System.Drawing.Color.Pink;
			this.lsPlayList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lsPlayList.ContextMenu = this.contextFile;
			this.lsPlayList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lsPlayList.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lsPlayList.ForeColor = System.Drawing.Color.Blue;
			this.lsPlayList.ImageList = null;
			this.lsPlayList.IsDrawFocus = false;
			this.lsPlayList.ItemHeight = 12;
			this.lsPlayList.LabelEdit = false;
			this.lsPlayList.LineColor = System.Drawing.Color.DarkBlue;
			this.lsPlayList.Location = new System.Drawing.Point(9, 26);
			this.lsPlayList.Name = "lsPlayList";
			this.lsPlayList.ScrollAlwaysVisible = true;
			this.lsPlayList.SelectBackColor = System.Drawing.Color.DarkRed;
			this.lsPlayList.SelectForeColor = System.Drawing.Color.Yellow;
			this.lsPlayList.Size = new System.Drawing.Size(333, 240);
			this.lsPlayList.StrongBackColor = System.Drawing.Color.HotPink;
			this.lsPlayList.StrongItemColor = System.Drawing.Color.White;
			this.lsPlayList.StrongItemIndex = -10;
			this.lsPlayList.TabIndex = 0;
			this.lsPlayList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lsPlayList_MouseDown);
			this.lsPlayList.DoubleClick += new System.EventHandler(this.lsPlayList_DoubleClick);
			this.lsPlayList.VScroll += new System.EventHandler(this.lsPlayList_VScroll);
			this.lsPlayList.DragDrop += new System.Windows.Forms.DragEventHandler(this.lsPlayList_DragDrop);
			this.lsPlayList.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.lsPlayList_QueryContinueDrag);
			this.lsPlayList.DragEnter += new System.Windows.Forms.DragEventHandler(this.lsPlayList_DragEnter);
			this.lsPlayList.PreKeyDownWithControl += new System.Windows.Forms.KeyEventHandler(this.lsPlayList_PreKeyDownWithControl);
			// 
			// contextFile
			// 
			this.contextFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.mnFilePlay,
                                                                                        this.menuItem8,
                                                                                        this.mnFileUp,
                                                                                        this.mnFileDown,
                                                                                        this.menuItem3,
                                                                                        this.mnFileDel,
                                                                                        this.menuItem6,
                                                                                        this.mnPlayItemSelect,
                                                                                        this.mnFileProperty,
                                                                                        this.menuItem4,
                                                                                        this.mnFileRename,
                                                                                        this.mnFileMove,
                                                                                        this.mnFileDelFile,
                                                                                        this.menuItem7,
                                                                                        this.mnFileCopy});
			this.contextFile.Popup += new System.EventHandler(this.contextFile_Popup);
			// 
			// mnFilePlay
			// 
			this.mnFilePlay.Icon = null;
			this.mnFilePlay.Image = ((System.Drawing.Image)(resources.GetObject("mnFilePlay.Image")));
			this.mnFilePlay.Index = 0;
			this.mnFilePlay.OwnerDraw = true;
			this.mnFilePlay.ShortCutKey = "Enter";
			this.mnFilePlay.Tag = null;
			this.mnFilePlay.Text = "再生(&P)";
			this.mnFilePlay.TopLevel = false;
			this.mnFilePlay.Click += new System.EventHandler(this.mnFilePlay_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Icon = null;
			this.menuItem8.Image = null;
			this.menuItem8.Index = 1;
			this.menuItem8.OwnerDraw = true;
			this.menuItem8.ShortCutKey = "";
			this.menuItem8.Tag = null;
			this.menuItem8.Text = "-";
			this.menuItem8.TopLevel = false;
			// 
			// mnFileUp
			// 
			this.mnFileUp.Icon = null;
			this.mnFileUp.Image = null;
			this.mnFileUp.Index = 2;
			this.mnFileUp.OwnerDraw = true;
			this.mnFileUp.ShortCutKey = "Ctrl+Up";
			this.mnFileUp.Tag = null;
			this.mnFileUp.Text = "上へ(&U)";
			this.mnFileUp.TopLevel = false;
			this.mnFileUp.Click += new System.EventHandler(this.mnFileUp_Click);
			// 
			// mnFileDown
			// 
			this.mnFileDown.Icon = null;
			this.mnFileDown.Image = null;
			this.mnFileDown.Index = 3;
			this.mnFileDown.OwnerDraw = true;
			this.mnFileDown.ShortCutKey = "Ctrl+Down";
			this.mnFileDown.Tag = null;
			this.mnFileDown.Text = "下へ(&D)";
			this.mnFileDown.TopLevel = false;
			this.mnFileDown.Click += new System.EventHandler(this.mnFileDown_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Icon = null;
			this.menuItem3.Image = null;
			this.menuItem3.Index = 4;
			this.menuItem3.OwnerDraw = true;
			this.menuItem3.ShortCutKey = "";
			this.menuItem3.Tag = null;
			this.menuItem3.Text = "-";
			this.menuItem3.TopLevel = false;
			// 
			// mnFileDel
			// 
			this.mnFileDel.Icon = null;
			this.mnFileDel.Image = ((System.Drawing.Image)(resources.GetObject("mnFileDel.Image")));
			this.mnFileDel.Index = 5;
			this.mnFileDel.OwnerDraw = true;
			this.mnFileDel.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.mnFileDel.ShortCutKey = "";
			this.mnFileDel.Tag = null;
			this.mnFileDel.Text = "リストから削除(&L)";
			this.mnFileDel.TopLevel = false;
			this.mnFileDel.Click += new System.EventHandler(this.mnFileDel_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Icon = null;
			this.menuItem6.Image = null;
			this.menuItem6.Index = 6;
			this.menuItem6.OwnerDraw = true;
			this.menuItem6.ShortCutKey = "";
			this.menuItem6.Tag = null;
			this.menuItem6.Text = "-";
			this.menuItem6.TopLevel = false;
			// 
			// mnPlayItemSelect
			// 
			this.mnPlayItemSelect.Icon = null;
			this.mnPlayItemSelect.Image = null;
			this.mnPlayItemSelect.Index = 7;
			this.mnPlayItemSelect.OwnerDraw = true;
			this.mnPlayItemSelect.ShortCutKey = "";
			this.mnPlayItemSelect.Tag = null;
			this.mnPlayItemSelect.Text = "現在再生中の曲を表示(&S)";
			this.mnPlayItemSelect.TopLevel = false;
			this.mnPlayItemSelect.Click += new System.EventHandler(this.mnPlayItemSelect_Click);
			// 
			// mnFileProperty
			// 
			this.mnFileProperty.Icon = null;
			this.mnFileProperty.Image = null;
			this.mnFileProperty.Index = 8;
			this.mnFileProperty.OwnerDraw = true;
			this.mnFileProperty.ShortCutKey = "Alt+Enter";
			this.mnFileProperty.Tag = null;
			this.mnFileProperty.Text = "プロパティ(&R)...";
			this.mnFileProperty.TopLevel = false;
			this.mnFileProperty.Click += new System.EventHandler(this.mnFileProperty_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Icon = null;
			this.menuItem4.Image = null;
			this.menuItem4.Index = 9;
			this.menuItem4.OwnerDraw = true;
			this.menuItem4.ShortCutKey = "";
			this.menuItem4.Tag = null;
			this.menuItem4.Text = "-";
			this.menuItem4.TopLevel = false;
			// 
			// mnFileRename
			// 
			this.mnFileRename.Icon = null;
			this.mnFileRename.Image = null;
			this.mnFileRename.Index = 10;
			this.mnFileRename.OwnerDraw = true;
			this.mnFileRename.ShortCutKey = "Ctrl+R";
			this.mnFileRename.Tag = null;
			this.mnFileRename.Text = "ファイルのリネーム(&N)...";
			this.mnFileRename.TopLevel = false;
			this.mnFileRename.Click += new System.EventHandler(this.mnFileRename_Click);
			// 
			// mnFileMove
			// 
			this.mnFileMove.Icon = null;
			this.mnFileMove.Image = ((System.Drawing.Image)(resources.GetObject("mnFileMove.Image")));
			this.mnFileMove.Index = 11;
			this.mnFileMove.OwnerDraw = true;
			this.mnFileMove.ShortCutKey = "Ctrl+M";
			this.mnFileMove.Tag = null;
			this.mnFileMove.Text = "ファイルの移動(&M)...";
			this.mnFileMove.TopLevel = false;
			this.mnFileMove.Click += new System.EventHandler(this.mnFileMove_Click);
			// 
			// mnFileDelFile
			// 
			this.mnFileDelFile.Icon = null;
			this.mnFileDelFile.Image = null;
			this.mnFileDelFile.Index = 12;
			this.mnFileDelFile.OwnerDraw = true;
			this.mnFileDelFile.ShortCutKey = "Ctrl+Del";
			this.mnFileDelFile.Tag = null;
			this.mnFileDelFile.Text = "ファイルの削除(&T)";
			this.mnFileDelFile.TopLevel = false;
			this.mnFileDelFile.Click += new System.EventHandler(this.mnFileDelFile_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Icon = null;
			this.menuItem7.Image = null;
			this.menuItem7.Index = 13;
			this.menuItem7.OwnerDraw = true;
			this.menuItem7.ShortCutKey = "";
			this.menuItem7.Tag = null;
			this.menuItem7.Text = "-";
			this.menuItem7.TopLevel = false;
			// 
			// mnFileCopy
			// 
			this.mnFileCopy.Icon = null;
			this.mnFileCopy.Image = null;
			this.mnFileCopy.Index = 14;
			this.mnFileCopy.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mnFileCopyTitle,
                                                                                       this.mnFileCopyArtist,
                                                                                       this.mnFileCopyAlbum,
                                                                                       this.mnFileCopyFileName,
                                                                                       this.mnFileCopyFilePath,
                                                                                       this.menuItem9,
                                                                                       this.mnFileCopyFile,
                                                                                       this.mnFileCopyFileAdd});
			this.mnFileCopy.OwnerDraw = true;
			this.mnFileCopy.ShortCutKey = "";
			this.mnFileCopy.Tag = null;
			this.mnFileCopy.Text = "クリップボードにコピー(&C)";
			this.mnFileCopy.TopLevel = false;
			// 
			// mnFileCopyTitle
			// 
			this.mnFileCopyTitle.Icon = null;
			this.mnFileCopyTitle.Image = null;
			this.mnFileCopyTitle.Index = 0;
			this.mnFileCopyTitle.OwnerDraw = true;
			this.mnFileCopyTitle.ShortCutKey = "";
			this.mnFileCopyTitle.Tag = null;
			this.mnFileCopyTitle.Text = "タイトルのコピー(&T)";
			this.mnFileCopyTitle.TopLevel = false;
			this.mnFileCopyTitle.Click += new System.EventHandler(this.mnFileCopyTitle_Click);
			// 
			// mnFileCopyArtist
			// 
			this.mnFileCopyArtist.Icon = null;
			this.mnFileCopyArtist.Image = null;
			this.mnFileCopyArtist.Index = 1;
			this.mnFileCopyArtist.OwnerDraw = true;
			this.mnFileCopyArtist.ShortCutKey = "";
			this.mnFileCopyArtist.Tag = null;
			this.mnFileCopyArtist.Text = "アーティスト名のコピー(&A)";
			this.mnFileCopyArtist.TopLevel = false;
			this.mnFileCopyArtist.Click += new System.EventHandler(this.mnFileCopyArtist_Click);
			// 
			// mnFileCopyAlbum
			// 
			this.mnFileCopyAlbum.Icon = null;
			this.mnFileCopyAlbum.Image = null;
			this.mnFileCopyAlbum.Index = 2;
			this.mnFileCopyAlbum.OwnerDraw = true;
			this.mnFileCopyAlbum.ShortCutKey = "";
			this.mnFileCopyAlbum.Tag = null;
			this.mnFileCopyAlbum.Text = "アルバム名のコピー(&B)";
			this.mnFileCopyAlbum.TopLevel = false;
			this.mnFileCopyAlbum.Click += new System.EventHandler(this.mnFileCopyAlbum_Click);
			// 
			// mnFileCopyFileName
			// 
			this.mnFileCopyFileName.Icon = null;
			this.mnFileCopyFileName.Image = null;
			this.mnFileCopyFileName.Index = 3;
			this.mnFileCopyFileName.OwnerDraw = true;
			this.mnFileCopyFileName.ShortCutKey = "";
			this.mnFileCopyFileName.Tag = null;
			this.mnFileCopyFileName.Text = "ファイル名のコピー(&F)";
			this.mnFileCopyFileName.TopLevel = false;
			this.mnFileCopyFileName.Click += new System.EventHandler(this.mnFileCopyFileName_Click);
			// 
			// mnFileCopyFilePath
			// 
			this.mnFileCopyFilePath.Icon = null;
			this.mnFileCopyFilePath.Image = null;
			this.mnFileCopyFilePath.Index = 4;
			this.mnFileCopyFilePath.OwnerDraw = true;
			this.mnFileCopyFilePath.ShortCutKey = "";
			this.mnFileCopyFilePath.Tag = null;
			this.mnFileCopyFilePath.Text = "ファイルパスのコピー(&P)";
			this.mnFileCopyFilePath.TopLevel = false;
			this.mnFileCopyFilePath.Click += new System.EventHandler(this.mnFileCopyFilePath_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Icon = null;
			this.menuItem9.Image = null;
			this.menuItem9.Index = 5;
			this.menuItem9.OwnerDraw = true;
			this.menuItem9.ShortCutKey = "";
			this.menuItem9.Tag = null;
			this.menuItem9.Text = "-";
			this.menuItem9.TopLevel = false;
			// 
			// mnFileCopyFile
			// 
			this.mnFileCopyFile.Icon = null;
			this.mnFileCopyFile.Image = null;
			this.mnFileCopyFile.Index = 6;
			this.mnFileCopyFile.OwnerDraw = true;
			this.mnFileCopyFile.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.mnFileCopyFile.ShortCutKey = "";
			this.mnFileCopyFile.Tag = null;
			this.mnFileCopyFile.Text = "ファイルとしてコピー(&I)";
			this.mnFileCopyFile.TopLevel = false;
			this.mnFileCopyFile.Click += new System.EventHandler(this.mnFileCopyFile_Click);
			// 
			// mnFileCopyFileAdd
			// 
			this.mnFileCopyFileAdd.Icon = null;
			this.mnFileCopyFileAdd.Image = null;
			this.mnFileCopyFileAdd.Index = 7;
			this.mnFileCopyFileAdd.OwnerDraw = true;
			this.mnFileCopyFileAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.mnFileCopyFileAdd.ShortCutKey = "";
			this.mnFileCopyFileAdd.Tag = null;
			this.mnFileCopyFileAdd.Text = "ファイルとして追加(&L)";
			this.mnFileCopyFileAdd.TopLevel = false;
			this.mnFileCopyFileAdd.Click += new System.EventHandler(this.mnFileCopyFileAdd_Click);
			// 
			// closeBtn
			// 
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.Image = ((System.Drawing.Image)(resources.GetObject("closeBtn.Image")));
			this.closeBtn.Location = new System.Drawing.Point(323, 3);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(22, 22);
			this.closeBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.closeBtn.TabIndex = 1;
			this.closeBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.closeBtn, "閉じる");
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// plusBtn
			// 
			this.plusBtn.Angle = 0F;
			this.plusBtn.BackColor = System.Drawing.Color.Pink;
			this.plusBtn.EnabledOverColor = false;
			this.plusBtn.EndColor = System.Drawing.Color.HotPink;
			this.plusBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.plusBtn.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.plusBtn.ForeColor = System.Drawing.Color.Blue;
			this.plusBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.plusBtn.IsClose = false;
			this.plusBtn.Location = new System.Drawing.Point(8, 272);
			this.plusBtn.Name = "plusBtn";
			this.plusBtn.Size = new System.Drawing.Size(22, 40);
			this.plusBtn.StartColor = System.Drawing.Color.Pink;
			this.plusBtn.TabIndex = 1;
			this.plusBtn.Text = "＋";
			this.plusBtn.Click += new System.EventHandler(this.plusBtn_Click);
			// 
			// minusBtn
			// 
			this.minusBtn.Angle = 0F;
			this.minusBtn.BackColor = System.Drawing.Color.Pink;
			this.minusBtn.EnabledOverColor = false;
			this.minusBtn.EndColor = System.Drawing.Color.HotPink;
			this.minusBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.minusBtn.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.minusBtn.ForeColor = System.Drawing.Color.Blue;
			this.minusBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.minusBtn.IsClose = false;
			this.minusBtn.Location = new System.Drawing.Point(29, 272);
			this.minusBtn.Name = "minusBtn";
			this.minusBtn.Size = new System.Drawing.Size(22, 40);
			this.minusBtn.StartColor = System.Drawing.Color.Pink;
			this.minusBtn.TabIndex = 2;
			this.minusBtn.Text = "－";
			this.minusBtn.Click += new System.EventHandler(this.minusBtn_Click);
			// 
			// itemUpBtn
			// 
			this.itemUpBtn.Angle = 0F;
			this.itemUpBtn.BackColor = System.Drawing.Color.Pink;
			this.itemUpBtn.EnabledOverColor = false;
			this.itemUpBtn.EndColor = System.Drawing.Color.HotPink;
			this.itemUpBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.itemUpBtn.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.itemUpBtn.ForeColor = System.Drawing.Color.Blue;
			this.itemUpBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.itemUpBtn.IsClose = false;
			this.itemUpBtn.Location = new System.Drawing.Point(54, 272);
			this.itemUpBtn.Name = "itemUpBtn";
			this.itemUpBtn.Size = new System.Drawing.Size(22, 20);
			this.itemUpBtn.StartColor = System.Drawing.Color.Pink;
			this.itemUpBtn.TabIndex = 3;
			this.itemUpBtn.Text = "↑";
			this.itemUpBtn.Click += new System.EventHandler(this.itemUpBtn_Click);
			// 
			// itemDownBtn
			// 
			this.itemDownBtn.Angle = 0F;
			this.itemDownBtn.BackColor = System.Drawing.Color.Pink;
			this.itemDownBtn.EnabledOverColor = false;
			this.itemDownBtn.EndColor = System.Drawing.Color.HotPink;
			this.itemDownBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.itemDownBtn.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.itemDownBtn.ForeColor = System.Drawing.Color.Blue;
			this.itemDownBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.itemDownBtn.IsClose = false;
			this.itemDownBtn.Location = new System.Drawing.Point(75, 272);
			this.itemDownBtn.Name = "itemDownBtn";
			this.itemDownBtn.Size = new System.Drawing.Size(22, 20);
			this.itemDownBtn.StartColor = System.Drawing.Color.Pink;
			this.itemDownBtn.TabIndex = 4;
			this.itemDownBtn.Text = "↓";
			this.itemDownBtn.Click += new System.EventHandler(this.itemDownBtn_Click);
			// 
			// playListBtn
			// 
			this.playListBtn.Angle = 0F;
			this.playListBtn.BackColor = System.Drawing.Color.Pink;
			this.playListBtn.EnabledOverColor = false;
			this.playListBtn.EndColor = System.Drawing.Color.HotPink;
			this.playListBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.playListBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.playListBtn.ForeColor = System.Drawing.Color.Blue;
			this.playListBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.playListBtn.IsClose = false;
			this.playListBtn.Location = new System.Drawing.Point(100, 291);
			this.playListBtn.Name = "playListBtn";
			this.playListBtn.Size = new System.Drawing.Size(52, 21);
			this.playListBtn.StartColor = System.Drawing.Color.Pink;
			this.playListBtn.TabIndex = 5;
			this.playListBtn.Text = "PlayList";
			this.playListBtn.Click += new System.EventHandler(this.playListBtn_Click);
			// 
			// ofDlg
			// 
			this.ofDlg.Multiselect = true;
			// 
			// contextAdd
			// 
			this.contextAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mnFileAdd,
                                                                                       this.mnDirAdd,
                                                                                       this.mnAddFromClipboard});
			// 
			// mnFileAdd
			// 
			this.mnFileAdd.Icon = null;
			this.mnFileAdd.Image = ((System.Drawing.Image)(resources.GetObject("mnFileAdd.Image")));
			this.mnFileAdd.Index = 0;
			this.mnFileAdd.OwnerDraw = true;
			this.mnFileAdd.ShortCutKey = "";
			this.mnFileAdd.Tag = null;
			this.mnFileAdd.Text = "ファイルの追加(&F)...";
			this.mnFileAdd.TopLevel = false;
			this.mnFileAdd.Click += new System.EventHandler(this.mnFileAdd_Click);
			// 
			// mnDirAdd
			// 
			this.mnDirAdd.Icon = null;
			this.mnDirAdd.Image = ((System.Drawing.Image)(resources.GetObject("mnDirAdd.Image")));
			this.mnDirAdd.Index = 1;
			this.mnDirAdd.OwnerDraw = true;
			this.mnDirAdd.ShortCutKey = "";
			this.mnDirAdd.Tag = null;
			this.mnDirAdd.Text = "フォルダの追加(&D)...";
			this.mnDirAdd.TopLevel = false;
			this.mnDirAdd.Click += new System.EventHandler(this.mnDirAdd_Click);
			// 
			// mnAddFromClipboard
			// 
			this.mnAddFromClipboard.Icon = null;
			this.mnAddFromClipboard.Image = null;
			this.mnAddFromClipboard.Index = 2;
			this.mnAddFromClipboard.OwnerDraw = true;
			this.mnAddFromClipboard.ShortCutKey = "";
			this.mnAddFromClipboard.Tag = null;
			this.mnAddFromClipboard.Text = "クリップボードから追加(&C)";
			this.mnAddFromClipboard.TopLevel = false;
			this.mnAddFromClipboard.Click += new System.EventHandler(this.mnAddFromClipboard_Click);
			// 
			// fbDlg
			// 
			this.fbDlg.Description = "追加するフォルダを選択してください。";
			// 
			// contextPls
			// 
			this.contextPls.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mnPlsOpen,
                                                                                       this.mnPlsRefresh,
                                                                                       this.mnPlsSave});
			// 
			// mnPlsOpen
			// 
			this.mnPlsOpen.Icon = null;
			this.mnPlsOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnPlsOpen.Image")));
			this.mnPlsOpen.Index = 0;
			this.mnPlsOpen.OwnerDraw = true;
			this.mnPlsOpen.ShortCutKey = "";
			this.mnPlsOpen.Tag = null;
			this.mnPlsOpen.Text = "プレイリストを開く(&O)...";
			this.mnPlsOpen.TopLevel = false;
			this.mnPlsOpen.Click += new System.EventHandler(this.mnPlsOpen_Click);
			// 
			// mnPlsRefresh
			// 
			this.mnPlsRefresh.Icon = null;
			this.mnPlsRefresh.Image = null;
			this.mnPlsRefresh.Index = 1;
			this.mnPlsRefresh.OwnerDraw = true;
			this.mnPlsRefresh.ShortCutKey = "F4";
			this.mnPlsRefresh.Tag = null;
			this.mnPlsRefresh.Text = "プレイリストの更新(&R)";
			this.mnPlsRefresh.TopLevel = false;
			this.mnPlsRefresh.Click += new System.EventHandler(this.mnPlsRefresh_Click);
			// 
			// mnPlsSave
			// 
			this.mnPlsSave.Icon = null;
			this.mnPlsSave.Image = ((System.Drawing.Image)(resources.GetObject("mnPlsSave.Image")));
			this.mnPlsSave.Index = 2;
			this.mnPlsSave.OwnerDraw = true;
			this.mnPlsSave.ShortCutKey = "";
			this.mnPlsSave.Tag = null;
			this.mnPlsSave.Text = "プレイリストを保存(&S)...";
			this.mnPlsSave.TopLevel = false;
			this.mnPlsSave.Click += new System.EventHandler(this.mnPlsSave_Click);
			// 
			// sfDlg
			// 
			this.sfDlg.DefaultExt = "hpl";
			// 
			// contextDel
			// 
			this.contextDel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mnDelSelect,
                                                                                       this.mnDelAll,
                                                                                       this.menuItem5,
                                                                                       this.mnDelRepeat,
                                                                                       this.mnDelNotExists});
			// 
			// mnDelSelect
			// 
			this.mnDelSelect.Icon = null;
			this.mnDelSelect.Image = ((System.Drawing.Image)(resources.GetObject("mnDelSelect.Image")));
			this.mnDelSelect.Index = 0;
			this.mnDelSelect.OwnerDraw = true;
			this.mnDelSelect.ShortCutKey = "";
			this.mnDelSelect.Tag = null;
			this.mnDelSelect.Text = "選択項目を削除(&S)";
			this.mnDelSelect.TopLevel = false;
			this.mnDelSelect.Click += new System.EventHandler(this.mnDelSelect_Click);
			// 
			// mnDelAll
			// 
			this.mnDelAll.Icon = null;
			this.mnDelAll.Image = null;
			this.mnDelAll.Index = 1;
			this.mnDelAll.OwnerDraw = true;
			this.mnDelAll.ShortCutKey = "";
			this.mnDelAll.Tag = null;
			this.mnDelAll.Text = "全て削除(&A)";
			this.mnDelAll.TopLevel = false;
			this.mnDelAll.Click += new System.EventHandler(this.mnDelAll_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Icon = null;
			this.menuItem5.Image = null;
			this.menuItem5.Index = 2;
			this.menuItem5.OwnerDraw = true;
			this.menuItem5.ShortCutKey = "";
			this.menuItem5.Tag = null;
			this.menuItem5.Text = "-";
			this.menuItem5.TopLevel = false;
			// 
			// mnDelRepeat
			// 
			this.mnDelRepeat.Icon = null;
			this.mnDelRepeat.Image = null;
			this.mnDelRepeat.Index = 3;
			this.mnDelRepeat.OwnerDraw = true;
			this.mnDelRepeat.ShortCutKey = "";
			this.mnDelRepeat.Tag = null;
			this.mnDelRepeat.Text = "重複項目を削除(&D)";
			this.mnDelRepeat.TopLevel = false;
			this.mnDelRepeat.Click += new System.EventHandler(this.mnDelRepeat_Click);
			// 
			// mnDelNotExists
			// 
			this.mnDelNotExists.Icon = null;
			this.mnDelNotExists.Image = null;
			this.mnDelNotExists.Index = 4;
			this.mnDelNotExists.OwnerDraw = true;
			this.mnDelNotExists.ShortCutKey = "";
			this.mnDelNotExists.Tag = null;
			this.mnDelNotExists.Text = "存在しない項目を削除(&E)";
			this.mnDelNotExists.TopLevel = false;
			this.mnDelNotExists.Click += new System.EventHandler(this.mnDelNotExists_Click);
			// 
			// modeBtn
			// 
			this.modeBtn.Angle = 0F;
			this.modeBtn.BackColor = System.Drawing.Color.Pink;
			this.modeBtn.EnabledOverColor = false;
			this.modeBtn.EndColor = System.Drawing.Color.HotPink;
			this.modeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.modeBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.modeBtn.ForeColor = System.Drawing.Color.Blue;
			this.modeBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.modeBtn.IsClose = false;
			this.modeBtn.Location = new System.Drawing.Point(155, 291);
			this.modeBtn.Name = "modeBtn";
			this.modeBtn.Size = new System.Drawing.Size(56, 21);
			this.modeBtn.StartColor = System.Drawing.Color.Pink;
			this.modeBtn.TabIndex = 6;
			this.modeBtn.Text = "Mode";
			this.modeBtn.Click += new System.EventHandler(this.modeBtn_Click);
			// 
			// contextMode
			// 
			this.contextMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.mnShuffle,
                                                                                        this.mnRepeat,
                                                                                        this.mnRepeatOne,
                                                                                        this.mnRepeatRange,
                                                                                        this.menuItem1,
                                                                                        this.mnConnectCtrl});
			this.contextMode.Popup += new System.EventHandler(this.contextMode_Popup);
			// 
			// mnShuffle
			// 
			this.mnShuffle.Icon = null;
			this.mnShuffle.Image = null;
			this.mnShuffle.Index = 0;
			this.mnShuffle.OwnerDraw = true;
			this.mnShuffle.ShortCutKey = "";
			this.mnShuffle.Tag = null;
			this.mnShuffle.Text = "シャッフル(&S)";
			this.mnShuffle.TopLevel = false;
			this.mnShuffle.Click += new System.EventHandler(this.mnShuffle_Click);
			// 
			// mnRepeat
			// 
			this.mnRepeat.Icon = null;
			this.mnRepeat.Image = null;
			this.mnRepeat.Index = 1;
			this.mnRepeat.OwnerDraw = true;
			this.mnRepeat.ShortCutKey = "";
			this.mnRepeat.Tag = null;
			this.mnRepeat.Text = "リピート(&R)";
			this.mnRepeat.TopLevel = false;
			this.mnRepeat.Click += new System.EventHandler(this.mnRepeat_Click);
			// 
			// mnRepeatOne
			// 
			this.mnRepeatOne.Icon = null;
			this.mnRepeatOne.Image = null;
			this.mnRepeatOne.Index = 2;
			this.mnRepeatOne.OwnerDraw = true;
			this.mnRepeatOne.ShortCutKey = "";
			this.mnRepeatOne.Tag = null;
			this.mnRepeatOne.Text = "１曲リピート(&O)";
			this.mnRepeatOne.TopLevel = false;
			this.mnRepeatOne.Click += new System.EventHandler(this.mnRepeatOne_Click);
			// 
			// mnRepeatRange
			// 
			this.mnRepeatRange.Icon = null;
			this.mnRepeatRange.Image = null;
			this.mnRepeatRange.Index = 3;
			this.mnRepeatRange.OwnerDraw = true;
			this.mnRepeatRange.ShortCutKey = "";
			this.mnRepeatRange.Tag = null;
			this.mnRepeatRange.Text = "A-B間リピート(&A)...";
			this.mnRepeatRange.TopLevel = false;
			this.mnRepeatRange.Click += new System.EventHandler(this.mnRepeatRange_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Icon = null;
			this.menuItem1.Image = null;
			this.menuItem1.Index = 4;
			this.menuItem1.OwnerDraw = true;
			this.menuItem1.ShortCutKey = "";
			this.menuItem1.Tag = null;
			this.menuItem1.Text = "-";
			this.menuItem1.TopLevel = false;
			// 
			// mnConnectCtrl
			// 
			this.mnConnectCtrl.Icon = null;
			this.mnConnectCtrl.Image = null;
			this.mnConnectCtrl.Index = 5;
			this.mnConnectCtrl.OwnerDraw = true;
			this.mnConnectCtrl.ShortCutKey = "";
			this.mnConnectCtrl.Tag = null;
			this.mnConnectCtrl.Text = "コントローラーと連動(&T)";
			this.mnConnectCtrl.TopLevel = false;
			this.mnConnectCtrl.Click += new System.EventHandler(this.mnConnectCtrl_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblStatus.ForeColor = System.Drawing.Color.Blue;
			this.lblStatus.Location = new System.Drawing.Point(216, 280);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(128, 32);
			this.lblStatus.TabIndex = 7;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// searchBtn
			// 
			this.searchBtn.Angle = 0F;
			this.searchBtn.BackColor = System.Drawing.Color.Pink;
			this.searchBtn.EnabledOverColor = false;
			this.searchBtn.EndColor = System.Drawing.Color.HotPink;
			this.searchBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.searchBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.searchBtn.ForeColor = System.Drawing.Color.Blue;
			this.searchBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.searchBtn.IsClose = false;
			this.searchBtn.Location = new System.Drawing.Point(100, 272);
			this.searchBtn.Name = "searchBtn";
			this.searchBtn.Size = new System.Drawing.Size(52, 20);
			this.searchBtn.StartColor = System.Drawing.Color.Pink;
			this.searchBtn.TabIndex = 8;
			this.searchBtn.Text = "Search";
			this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 200;
			// 
			// sortBtn
			// 
			this.sortBtn.Angle = 0F;
			this.sortBtn.BackColor = System.Drawing.Color.Pink;
			this.sortBtn.EnabledOverColor = false;
			this.sortBtn.EndColor = System.Drawing.Color.HotPink;
			this.sortBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sortBtn.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.sortBtn.ForeColor = System.Drawing.Color.Blue;
			this.sortBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.sortBtn.IsClose = false;
			this.sortBtn.Location = new System.Drawing.Point(54, 291);
			this.sortBtn.Name = "sortBtn";
			this.sortBtn.Size = new System.Drawing.Size(43, 21);
			this.sortBtn.StartColor = System.Drawing.Color.Pink;
			this.sortBtn.TabIndex = 9;
			this.sortBtn.Text = "Sort";
			this.sortBtn.Click += new System.EventHandler(this.sortBtn_Click);
			// 
			// contextSort
			// 
			this.contextSort.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.mnSortTitle,
                                                                                        this.mnSortArtist,
                                                                                        this.mnSortFileName});
			// 
			// mnSortTitle
			// 
			this.mnSortTitle.Icon = null;
			this.mnSortTitle.Image = null;
			this.mnSortTitle.Index = 0;
			this.mnSortTitle.OwnerDraw = true;
			this.mnSortTitle.ShortCutKey = "";
			this.mnSortTitle.Tag = null;
			this.mnSortTitle.Text = "タイトル名でソート(&T)";
			this.mnSortTitle.TopLevel = false;
			this.mnSortTitle.Click += new System.EventHandler(this.mnSortTitle_Click);
			// 
			// mnSortArtist
			// 
			this.mnSortArtist.Icon = null;
			this.mnSortArtist.Image = null;
			this.mnSortArtist.Index = 1;
			this.mnSortArtist.OwnerDraw = true;
			this.mnSortArtist.ShortCutKey = "";
			this.mnSortArtist.Tag = null;
			this.mnSortArtist.Text = "アーティスト名でソート(&A)";
			this.mnSortArtist.TopLevel = false;
			this.mnSortArtist.Click += new System.EventHandler(this.mnSortArtist_Click);
			// 
			// mnSortFileName
			// 
			this.mnSortFileName.Icon = null;
			this.mnSortFileName.Image = null;
			this.mnSortFileName.Index = 2;
			this.mnSortFileName.OwnerDraw = true;
			this.mnSortFileName.ShortCutKey = "";
			this.mnSortFileName.Tag = null;
			this.mnSortFileName.Text = "ファイル名でソート(&F)";
			this.mnSortFileName.TopLevel = false;
			this.mnSortFileName.Click += new System.EventHandler(this.mnSortFileName_Click);
			// 
			// FavoriteBtn
			// 
			this.FavoriteBtn.Angle = 0F;
			this.FavoriteBtn.BackColor = System.Drawing.Color.Pink;
			this.FavoriteBtn.EnabledOverColor = false;
			this.FavoriteBtn.EndColor = System.Drawing.Color.HotPink;
			this.FavoriteBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.FavoriteBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FavoriteBtn.ForeColor = System.Drawing.Color.Blue;
			this.FavoriteBtn.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.FavoriteBtn.IsClose = false;
			this.FavoriteBtn.Location = new System.Drawing.Point(155, 272);
			this.FavoriteBtn.Name = "FavoriteBtn";
			this.FavoriteBtn.Size = new System.Drawing.Size(56, 21);
			this.FavoriteBtn.StartColor = System.Drawing.Color.Pink;
			this.FavoriteBtn.TabIndex = 10;
			this.FavoriteBtn.Text = "Favorite";
			this.FavoriteBtn.Click += new System.EventHandler(this.FavoriteBtn_Click);
			// 
			// PlayListForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Red;
			this.ClientSize = new System.Drawing.Size(WIDTH, HEIGHT);
			this.Controls.Add(this.FavoriteBtn);
			this.Controls.Add(this.sortBtn);
			this.Controls.Add(this.searchBtn);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.modeBtn);
			this.Controls.Add(this.playListBtn);
			this.Controls.Add(this.itemDownBtn);
			this.Controls.Add(this.itemUpBtn);
			this.Controls.Add(this.minusBtn);
			this.Controls.Add(this.plusBtn);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.lsPlayList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PlayListForm";
			this.Opacity = 0.99;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "プレイリスト";
			this.TransparencyKey = System.Drawing.Color.Red;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PlayListForm_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PlayListForm_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PlayListForm_Closing);
			this.Load += new System.EventHandler(this.PlayListForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PlayListForm_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		#region イベント処理
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The base fills the red back colour first, then the skin image is stretched over the
			// whole client area, so only the image's red pixels stay transparent.
			base.OnPaintBackground (e);
			e.Graphics.DrawImage(this._backGroundImage, 0, 0, WIDTH, HEIGHT);
		}

		private void PlayListForm_Paint(object sender, PaintEventArgs e)
		{
		
		}

		private void PlayListForm_Load(object sender, System.EventArgs e)
		{
			this._isShow = true;
			// Only HPL and M3U are offered; PlayListSave picks the writer by extension and writes
			// anything that is not .hpl as M3U.
			this.sfDlg.Filter = "Hinaメディアプレイリスト(*.hpl)|*.hpl"
				+"|M3Uプレイリスト(*.m3u)|*.m3u";
			// The form borrows the main form's context menu for clicks outside the list and
			// buttons.
			this.ContextMenu = this._controller.MainForm.contextMenu;
			//
			// プレイリストの読込状態を復元するかどうか
			//
			if(this._isRequiredLoadLastPlaylist)
			{
				// Cleared before subscribing so a later Load cannot queue the reload a second
				// time.
				this._isRequiredLoadLastPlaylist = false;
				// Application_Idle unsubscribes itself, so the last playlist is loaded once, after
				// the form has been shown and the message queue is empty.
				Application.Idle += new EventHandler(Application_Idle);
			}
		}

		private void PlayListForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//フォームを閉じようとしたときに、まだ使用するときは、コントローラを閉じてキャンセルする。
			if(!this._controller.CanClose)
			{
				// When the controller reports it cannot close yet, it is disposed and this close
				// is cancelled, so the window stays open.
				this._controller.Dispose();
				e.Cancel = true;
			}
		}

		/// <summary>
		/// 自画面がアクティブになったときのイベントを処理します。
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);
			this._isShow = true;
		}

		private void PlayListForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Dragging the window is skipped while it is docked to the controller window, because
			// mnConnectCtrl_Click then sets its position.
			if(e.Button == MouseButtons.Left && !this._controller.Config.EnabledConnectWindows)
			{
				Win32.ReleaseCapture(); 
				Win32.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0); 
			}
		}

		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			FormHide();
		}

		private void lsPlayList_DoubleClick(object sender, EventArgs e)
		{
			PlayItem();
		}

		private void plusBtn_Click(object sender, System.EventArgs e)
		{
			// The menu is attached only while Show runs and is removed afterwards, so a
			// right-click on the button does not open it; it drops down below the button at (0,
			// Height).
			this.plusBtn.ContextMenu = this.contextAdd;
			this.contextAdd.Show(this.plusBtn, new Point(0, this.plusBtn.Height));
			this.plusBtn.ContextMenu = null;
		}

		private void mnFileAdd_Click(object sender, System.EventArgs e)
		{
            // The filter and Multiselect are set again on each use because mnPlsOpen shares this
            // dialog and changes both.
            this.ofDlg.Filter = "メディアファイル|*.mpg;*.mpeg;*.avi;*.wmv;*.wma;*.asf;*.mp3;*.wav;*.cda;*.aif;*.au;*.mid;*.midi;*.rmi;*.hpl;*.wpl;*.m3u" +
                "|ムービーファイル|*.mpg;*.mpeg;*.avi;*.wmv;*.wma;*.asf" +
                "|ミュージックファイル|*.mp3;*.wav;*.cda;*.aif;*.au;*.mid;*.midi;*.rmi;" +
                "|プレイリスト(*.hpl;*.wpl;*.m3u)|*.hpl;*.wpl;*.m3u" +
                "|すべてのファイル(*.*)|*.*";
			this.ofDlg.Multiselect = true;
			DialogResult result = this.ofDlg.ShowDialog();
			if(result != DialogResult.Cancel)
			{
				string[] files = ofDlg.FileNames;
				SetStatus("ファイル読込中");
				this.Cursor = Cursors.WaitCursor;
				FileAddRange(files);
				this.Cursor = Cursors.Default;
			}
		}

		private void mnDirAdd_Click(object sender, System.EventArgs e)
		{
			DialogResult result = this.fbDlg.ShowDialog();
			if(result != DialogResult.Cancel)
			{
				SetStatus("フォルダ読込中");
				this.Cursor = Cursors.WaitCursor;
				string directory = this.fbDlg.SelectedPath;
				// Runs on the UI thread; unlike FileAddRange, the recursive add does not start
				// SetPlayList, so this handler starts it itself.
				DirectoryFilesAddRecursive(directory);
				this.Cursor = Cursors.Default;
				this.lsPlayList.Refresh();
				SetStatus("リスト作成中");
				MethodInvoker method = new MethodInvoker(this._controller.SetPlayList);
				// BeginInvoke on a delegate runs SetPlayList on a thread-pool thread, so the list
				// is rebuilt while the UI stays responsive.
				method.BeginInvoke(null, null);
			}
		}

		private void mnAddFromClipboard_Click(object sender, EventArgs e)
		{
			try
			{
				MediaHelper.AddMediaFromClipBoard();
			}
			catch(Exception ex)
			{
				// Any failure while reading the clipboard is shown as a warning rather than
				// raised.
				MsgBoxManager.ShowWarning(Application.ProductName, ex.Message);
			}
		}

		private void minusBtn_Click(object sender, System.EventArgs e)
		{
			this.minusBtn.ContextMenu = this.contextDel;
			this.contextDel.Show(this.minusBtn, new Point(0, this.minusBtn.Height));
			this.minusBtn.ContextMenu = null;
		}

		private void mnDelSelect_Click(object sender, System.EventArgs e)
		{
			DeleteItem();
			//ツールチップ削除
			this.ballonToolTip.SetToolTip(this.lsPlayList, string.Empty);
			// The list tooltip is removed entirely once the last row is gone, since there is no
			// item left to describe.
			if(lsPlayList.Items.Count <= 0)
			{
				this.toolTip.RemoveAll();
			}
		}

		private void mnDelAll_Click(object sender, System.EventArgs e)
		{
			// 停止
			this._controller.ControlForm.Stop();
			// Clearing the URL detaches the current media before the playlist itself is emptied.
			this._controller.MediaPlayer.URL = string.Empty;

			MediaHelper.ClearCurrentPlaylist();
			this.lsPlayList.Refresh();
			this._controller.ControlForm.ClearTitle();
			this.toolTip.RemoveAll();
		}

		private void playListBtn_Click(object sender, System.EventArgs e)
		{
			this.playListBtn.ContextMenu = this.contextPls;
			this.contextPls.Show(this.playListBtn, new Point(0, this.playListBtn.Height));
			this.playListBtn.ContextMenu = null;
		}

		private void mnPlsOpen_Click(object sender, System.EventArgs e)
		{

			this.ofDlg.Filter = "Hinaメディアプレイリスト(*.hpl)|*.hpl" 
				+ "|その他のプレイリスト(*.wpl;*.m3u)|*.wpl;*.m3u";
			this.ofDlg.Multiselect = false;
			DialogResult result = this.ofDlg.ShowDialog();
			if(result != DialogResult.Cancel)
			{
				//hpl読込
				string fileName = ofDlg.FileName;
				// HPL files are read by the helper; WPL and M3U are assigned as the player URL,
				// which makes the player load them as its current playlist, and then SetPlayList
				// rebuilds the rows from it on this thread.
				if(Path.GetExtension(fileName).ToUpper() == ".HPL")
				{
					MediaHelper.LoadLanlalorMediaPlaylist(fileName);
				}
				else
				{
					this._controller.MediaPlayer.URL = ofDlg.FileName;
					this._controller.SetPlayList();
				}
			}
		}

		private void mnPlsRefresh_Click(object sender, System.EventArgs e)
		{
			// The selection is restored right after the rebuild is started on a pool thread, and
			// only if that index is still within the current row count.
			int selectIndex = this.lsPlayList.SelectedIndex;
			MethodInvoker method = new MethodInvoker(this._controller.SetPlayList);
			method.BeginInvoke(null, null);
			if(selectIndex < this.lsPlayList.Items.Count)
			{
				this.lsPlayList.SelectedIndex = selectIndex;
			}
		}

		private void mnPlsSave_Click(object sender, System.EventArgs e)
		{
			DialogResult result = this.sfDlg.ShowDialog();
			if(result != DialogResult.Cancel)
			{
				//プレイリストを保存が終わらないとm3u読み込みが終わらなくなるのでInvoke
				MethodInvoker method = new MethodInvoker(PlayListSave);
				// Control.BeginInvoke posts PlayListSave to the UI thread, so it runs after this
				// handler has returned and the dialog is gone.
				this.BeginInvoke(method);
			}
		}

		private void itemUpBtn_Click(object sender, System.EventArgs e)
		{
			ItemMoveUp();
		}

		private void itemDownBtn_Click(object sender, System.EventArgs e)
		{
			ItemMoveDown();
		}

		private void searchBtn_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// A new search window is created on each click, and it stays on top only when the
			// display form does.
			SearchForm searchForm = new SearchForm();
			if(this._controller.DisplayForm.TopMost)
			{
				searchForm.TopMost = true;
			}
			searchForm.Show();
			this.Cursor = Cursors.Default;
		}

		private void FavoriteBtn_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// One favorites window is kept on the controller; it is created again only when
			// missing or disposed, and is owned by the main form.
			if(this._controller.FavoritesForm == null || this._controller.FavoritesForm.IsDisposed)
			{
				this._controller.FavoritesForm = new FavoritesForm();
				this._controller.MainForm.AddOwnedForm(this._controller.FavoritesForm);
				if(this._controller.DisplayForm.TopMost)
				{
					this._controller.FavoritesForm.TopMost = true;
				}
				this._controller.FavoritesForm.Show();
			}
			else
			{
				this._controller.FavoritesForm.Show();
				this._controller.FavoritesForm.Activate();
			}
			this.Cursor = Cursors.Default;
		}

		private void modeBtn_Click(object sender, System.EventArgs e)
		{
			this.modeBtn.ContextMenu = this.contextMode;
			this.contextMode.Show(this.modeBtn, new Point(0, this.modeBtn.Height));
			this.modeBtn.ContextMenu = null;
		}

		#region コンテキスト
		#region フィールドコンテキスト
		private void contextFile_Popup(object sender, System.EventArgs e)
		{
			foreach(MenuItem menu in this.contextFile.MenuItems)
			{
				// With no rows, every item is hidden, including the separators, so the menu opens
				// empty instead of offering actions with no target.
				if(this.lsPlayList.Items.Count > 0)
				{
					menu.Visible = true;
				}
				else
				{
					menu.Visible = false;
				}
			}
		}

		private void mnFilePlay_Click(object sender, EventArgs e)
		{
			PlayItem();
		}

		private void mnFileUp_Click(object sender, System.EventArgs e)
		{
			ItemMoveUp();
		}

		private void mnFileDown_Click(object sender, System.EventArgs e)
		{
			ItemMoveDown();
		}

		private void mnFileDel_Click(object sender, System.EventArgs e)
		{
			DeleteItem();
		}

		private void mnDelRepeat_Click(object sender, EventArgs e)
		{
			MethodInvoker method = new MethodInvoker(this.DeleteRepeatItem);
			// Posting through the list's BeginInvoke lets the menu close before the batch delete
			// runs on the UI thread.
			this.lsPlayList.BeginInvoke(method);
		}

		private void mnDelNotExists_Click(object sender, EventArgs e)
		{
			MethodInvoker method = new MethodInvoker(this.DeleteNotExistsItem);
			this.lsPlayList.BeginInvoke(method);
		}

		private void mnPlayItemSelect_Click(object sender, EventArgs e)
		{
			// A negative highlight index (the designer sets -10 and sorting sets -1) means the
			// playing row is unknown, so it is searched for again and selected.
			if(this.lsPlayList.StrongItemIndex < 0)
			{
				PlayItemColorChange(true);
				return;
			}
			this.lsPlayList.SelectedIndex = this.lsPlayList.StrongItemIndex;
		}

		private void mnFileProperty_Click(object sender, System.EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			// The list row index is used directly as the player playlist index.
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			PropertyForm form = new PropertyForm(media);
			if(this._controller.DisplayForm.TopMost)
			{
				form.TopMost = true;
			}
			this.Cursor = Cursors.Default;
			form.ShowDialog();
		}

		private void mnFileRename_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			// Only media whose source is an existing local file can be renamed; File.Exists is
			// false for URLs and for missing files.
			if(!File.Exists(media.sourceURL))
			{
				this.Cursor = Cursors.Default;
				MsgBoxManager.ShowWarning("警告","このメディアをリネームすることはできません。");
				return;
			}
			RenameForm form = new RenameForm(media);
			if(this._controller.DisplayForm.TopMost)
			{
				form.TopMost = true;
			}
			this.Cursor = Cursors.Default;
			form.ShowDialog();
		}

		private void mnFileMove_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			// As with rename, moving is refused unless the source is an existing local file.
			if(!File.Exists(media.sourceURL))
			{
				this.Cursor = Cursors.Default;
				MsgBoxManager.ShowWarning("警告","このメディアを移動することはできません。");
				return;
			}
			MoveForm form = new MoveForm(media);
			if(this._controller.DisplayForm.TopMost)
			{
				form.TopMost = true;
			}
			this.Cursor = Cursors.Default;
			form.ShowDialog();
		}

		private void mnFileCopyTitle_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			Clipboard.SetDataObject(media.name, true);
		}

		private void mnFileCopyArtist_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			// The artist is read from the same attribute used for sorting by artist.
			Clipboard.SetDataObject(media.getItemInfo(KEY_AUTHOR), true);
		}

		private void mnFileCopyAlbum_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			Clipboard.SetDataObject(media.getItemInfo("WM/AlbumTitle"), true);
		}

		private void mnFileCopyFileName_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			string path = media.sourceURL;
			if(!File.Exists(path))
			{
				// When the source URL is not an existing file, the helper builds a CD-ROM path for
				// the media instead.
				path = MediaHelper.GetCdromFilePath(media);
			}
			Clipboard.SetDataObject(Path.GetFileName(path), true);
		}

		private void mnFileCopyFilePath_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			string path = media.sourceURL;
			if(!File.Exists(path))
			{
				path = MediaHelper.GetCdromFilePath(media);
			}
			Clipboard.SetDataObject(path, true);
		}

		private void mnFileCopyFile_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			ClipBoardUtil.SetFile(media.sourceURL);
		}

		private void mnFileCopyFileAdd_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			// AddFile adds to whatever files are on the clipboard, whereas SetFile in the copy
			// handler above replaces them.
			ClipBoardUtil.AddFile(media.sourceURL);
		}

		private void mnFileDelFile_Click(object sender, EventArgs e)
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			string path = media.sourceURL;
			// The row is removed from the playlist only when the file service reports the delete
			// succeeded.
			if(this._controller.FileSvc.DeleteFile(path))
			{
				DeleteItem();
			}
		}
		#endregion

		#region モードコンテキスト
		private void contextMode_Popup(object sender, EventArgs e)
		{
			// Check marks are read from the config each time the menu opens, so they follow
			// changes made elsewhere.
			this.mnRepeat.Checked = this._controller.Config.EnabledLoop;
			this.mnRepeatOne.Checked = this._controller.Config.EnabledLoopOne;
			this.mnShuffle.Checked = this._controller.Config.EnabledShuffle;
			this.mnConnectCtrl.Checked = this._controller.Config.EnabledConnectWindows;
			this.mnRepeatRange.Checked = this._controller.Config.Enabled_AB_Repeat;
		}

		private void mnRepeat_Click(object sender, EventArgs e)
		{
			this._controller.Config.EnabledLoop = !(this._controller.Config.EnabledLoop);
			// The toggled config value is passed to the player's "loop" mode so that playback
			// follows the menu.
			this._controller.MediaPlayer.settings.setMode("loop", this._controller.Config.EnabledLoop);
		}

		private void mnRepeatOne_Click(object sender, EventArgs e)
		{
			this._controller.Config.EnabledLoopOne = !(this._controller.Config.EnabledLoopOne);
			// Turning on single-track repeat turns A-B repeat off; turning it off leaves A-B
			// repeat alone.
			if(this._controller.Config.EnabledLoopOne)
			{
				//一回再生を有効にしたら、AB間リピートは無効にする
				this._controller.Config.Enabled_AB_Repeat = false;
			}
		}

		private void mnShuffle_Click(object sender, EventArgs e)
		{
			this._controller.Config.EnabledShuffle = !(this._controller.Config.EnabledShuffle);
			if(this._controller.Config.EnabledShuffle)
			{
				// Enabling shuffle also turns off A-B repeat and single-track repeat and briefly
				// forces player looping on; the check below sets looping back off unless repeat is
				// enabled in config. Example: repeat off, shuffle turned on gives loop true, then
				// shuffle true, then loop false.
				this._controller.MediaPlayer.settings.setMode("loop", true);
				this._controller.Config.Enabled_AB_Repeat = false;
				this._controller.Config.EnabledLoopOne = false;
			}
			this._controller.MediaPlayer.settings.setMode("shuffle", this._controller.Config.EnabledShuffle);
			if(this._controller.Config.EnabledShuffle && !this._controller.Config.EnabledLoop)
			{
				//シャッフルを有効にしたとき、リピートが有効でなかったら変更前に戻す。
				this._controller.MediaPlayer.settings.setMode("loop", false);
			}
		}

		private void mnRepeatRange_Click(object sender, EventArgs e)
		{
			//無効のときなら、見る
			if(!this._controller.Config.Enabled_AB_Repeat)
			{
				// The dialog stays on top only when the display form is full screen; while A-B
				// repeat is on, a click turns it off without showing the dialog.
				ABRepeatForm abForm = new ABRepeatForm();
				abForm.TopMost = this._controller.DisplayForm.IsFullScreen;
				abForm.ShowDialog();
			}
			else
			{
				this._controller.Config.Enabled_AB_Repeat = false;
			}
		}

		private void mnConnectCtrl_Click(object sender, EventArgs e)
		{
			this._controller.Config.EnabledConnectWindows = !(this._controller.Config.EnabledConnectWindows);
			if(this._controller.Config.EnabledConnectWindows)
			{
				// When docking is turned on, the window snaps to sit directly under the controller
				// window, aligned to its left edge.
				this.Top = this._controller.ControlForm.Top + this._controller.ControlForm.Height;
				this.Left = this._controller.ControlForm.Left;
			}
		}
		#endregion

		#region ソートコンテキスト
		private void sortBtn_Click(object sender, EventArgs e)
		{
			this.sortBtn.ContextMenu = this.contextSort;
			this.contextSort.Show(this.sortBtn, new Point(0, this.sortBtn.Height));
			this.sortBtn.ContextMenu = null;
		}

		private void mnSortTitle_Click(object sender, EventArgs e)
		{
			// The string is used as the player's sort attribute name; the artist and file-name
			// sorts pass the Author and SourceURL attributes.
			SortPlaylist("Title");
		}

		private void mnSortArtist_Click(object sender, EventArgs e)
		{
			SortPlaylist(KEY_AUTHOR);
		}

		private void mnSortFileName_Click(object sender, EventArgs e)
		{
			SortPlaylist("SourceURL");
		}
		#endregion
		#endregion

		#region ドラッグ＆ドロップ
		private void lsPlayList_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(this._isSave)
			{
				// Drops are refused while a save or batch delete holds the lock.
				e.Effect = DragDropEffects.None;
			}
			else
			{
				e.Effect = DragDropEffects.Copy;
			}
			
			//親ウィンドウをアクティブ化しなくてはいけないのらしい
			Win32.AbsoluteSetForegroundWindow(this.Handle);
			//ツールチップの非表示。
			this.toolTip.RemoveAll();
			//選択されている項目位置を保存しておく
			this._prevDragSelIndex = this.lsPlayList.SelectedIndex;
		}

		/// <summary>
		/// Dropped files are added through FileAddRange. An in-list drag, carried as an object
		/// array, is acted on only when the drop effect is Move, and then moves the dragged row
		/// both in the list box and in the player playlist.
		/// </summary>
		private void lsPlayList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(this._isSave)
			{
				return;
			}
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				this.Cursor = Cursors.WaitCursor;
				string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
				FileAddRange(fileNames);
				this.Cursor = Cursors.Default;
			}
			else if(e.Data.GetDataPresent(typeof(System.Object[])))
			{
				if(e.Effect != DragDropEffects.Move)
				{
					return;
				}
				lock(this.lsPlayList)
				{
					try
					{
						Point clientPoint = this.lsPlayList.PointToClient(new Point(e.X, e.Y));
						int index = this.lsPlayList.IndexFromPoint(clientPoint);
						// A drop below the last row counts as a drop at the end of the list.
						if(index < 0)
						{
							index = this.lsPlayList.Items.Count;
						}
						int insertIndex = index;
						int prevIndex = this._prevDragSelIndex;//移動前の選択項目位置
						if(insertIndex > prevIndex)//下へドラッグされた場合
						{
							// Removing the source row shifts later rows up by one. Example: a drag
							// from row 2 to row 5 removes row 2, so the target is now row 4; a
							// drag from row 3 past the end of 10 rows gives 9, which appends to
							// the 9 rows that remain.
							insertIndex--;
						}

						//項目入れ替え
						object data = this.lsPlayList.Items[prevIndex];
						this.lsPlayList.Items.RemoveAt(prevIndex);
						this.lsPlayList.Items.Insert(insertIndex, data);
						// The player playlist gets the same move so that list and playlist indexes
						// stay aligned.
						this._controller.MediaPlayer.currentPlaylist.moveItem(prevIndex, insertIndex);
						//再生中の色チェック
						PlayItemColorChange(false);
						
						this.lsPlayList.Refresh();
						this.lsPlayList.SelectedIndex = insertIndex;
					}
					catch{}
				}
			}
		}

		private void lsPlayList_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if(e.EscapePressed)
			{
				// ドラッグ・アンド・ドロップ操作を終了させる
				e.Action = DragAction.Cancel;
			}
		}

		private void lsPlayList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				UpdateSelectItemText();
			}
		}
		#endregion

		private void lsPlayList_VScroll(object sender, System.EventArgs e)
		{
		}

		private void PlayListForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == Keys.Delete)
			{
				// Delete is not passed to the key commands here.
				return;
			}
			//リスト上ならもう処理なし
			if(e.KeyData == Keys.Enter)
			{
				PlayItem();
				return;
			}
			//リスト上でないときはなし
			if(!this.lsPlayList.Focused || e.KeyCode == Keys.F1
				|| e.KeyCode == Keys.F4 || e.KeyCode == Keys.F5
				|| e.KeyCode == Keys.F6 || e.KeyCode == Keys.F7)
			{
				IKeyCommand command = KeyCommandFactory.Create(e);
				command.Execute();
			}
		}

		private void lsPlayList_PreKeyDownWithControl(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Keys the list box reports before handling them itself go straight to the shared
			// key-command factory.
			IKeyCommand command = KeyCommandFactory.Create(e);
			command.Execute();
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			// Unsubscribing first makes this run once, since Idle fires on every idle pass of the
			// message loop.
			Application.Idle -= new EventHandler(this.Application_Idle);
			// Control.BeginInvoke needs a window handle, so this polls every 100 ms until the
			// list's handle exists.
			while(!this.lsPlayList.IsHandleCreated)
			{
				DateTimeUtility.WaitTime(100);
			}
			MethodInvoker method = new MethodInvoker(this._controller.LastPlayListLoad);
			this.lsPlayList.BeginInvoke(method);
		}
		#endregion
		
		#region プライベートメソッド
		/// <summary>
		/// Removes the selected row from the list box and the player playlist, then moves the
		/// selection to the row that took its place, if any.
		/// </summary>
		private void DeleteItem()
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				return;
			}
			int index = this.lsPlayList.SelectedIndex;
			this.lsPlayList.Items.RemoveAt(index);
			// The list row is removed first; the player playlist is not shifted yet, so the same
			// index still finds the matching media.
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[index];
			this._controller.MediaPlayer.currentPlaylist.removeItem(media);
			PlayItemColorChange(false);
			// After the last row is deleted, index equals Count and no row is selected.
			if(index < this.lsPlayList.Items.Count)
			{
				this.lsPlayList.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Keeps the first occurrence of each source URL and removes the later ones, then rebuilds
		/// the rows from the playlist. Example: URLs A, B, A, C, B remove the items at 2 and 4.
		/// </summary>
		private void DeleteRepeatItem()
		{
			SetStatus("重複項目を削除中");
			SaveLock();
			ArrayList urlList = new ArrayList();
			ArrayList newUrlList = new ArrayList();
			IWMPPlaylist playList = this._controller.MediaPlayer.currentPlaylist;
			for(int i=0; i<playList.count; i++)
			{
				IWMPMedia media = playList[i];
				string url = media.sourceURL;
				if(urlList.Contains(url))
				{
					newUrlList.Add(media);
				}
				else
				{
					urlList.Add(url);
				}
			}
			// Removal happens after the scan because removing during the indexed loop would shift
			// the items not yet checked.
			foreach(IWMPMedia media in newUrlList)
			{
				playList.removeItem(media);
			}
			SaveUnLock();
			SetStatus("重複項目の削除完了");
			// The rows are cleared and rebuilt by SetPlayList on this thread, since the playlist
			// indexes have changed.
			this.lsPlayList.Items.Clear();
			this._controller.SetPlayList();
			PlayItemColorChange(true);
		}

		private void DeleteNotExistsItem()
		{
			SetStatus("存在しない項目を削除中");
			SaveLock();
			ArrayList newUrlList = new ArrayList();
			IWMPPlaylist playList = this._controller.MediaPlayer.currentPlaylist;
			for(int i=0; i<playList.count; i++)
			{
				IWMPMedia media = playList[i];
				// Streams and other URLs also fail File.Exists, so they are removed together with
				// missing files.
				if(!File.Exists(media.sourceURL))
				{
					newUrlList.Add(media);
				}
			}
			foreach(IWMPMedia media in newUrlList)
			{
				playList.removeItem(media);
			}
			SaveUnLock();
			SetStatus("存在しない項目の削除完了");
			this.lsPlayList.Items.Clear();
			this._controller.SetPlayList();
			PlayItemColorChange(true);
		}

		private void PlayListSave()
		{
			SetStatus("プレイリスト保存中");
			SaveLock();
			IWMPPlaylist list = this._controller.MediaPlayer.currentPlaylist;
			string fileName = this.sfDlg.FileName;
			// An .hpl extension, compared without regard to case, selects the HPL writer; any
			// other name is written as M3U using each item's name and source URL.
			if(Path.GetExtension(fileName).ToUpper() == ".HPL")
			{
				this._controller.HplSvc.Write(fileName, list);
			}
			else
			{
				M3uItem[] items = new M3uItem[list.count];
				lock(list)
				{
					for(int i=0; i<list.count; i++)
					{
						IWMPMedia media = list[i];
						M3uItem item = new M3uItem();
						item.Title = media.name;
						item.FileName = media.sourceURL;
						items[i] = item;
						DateTimeUtility.WaitTime(3);
					}
				}
				M3uUtility.Create(fileName, items);
			}
			SaveUnLock();
			SetStatus("プレイリスト保存完了");
		}

		public void SaveLock()
		{
			// The flag and the control form's lock are set on the calling thread, so drops are
			// refused at once, before the button changes are marshalled.
			this._isSave = true;
			this._controller.ControlForm.SaveLock();
			if(this.InvokeRequired)
			{
				MethodInvoker method = new MethodInvoker(SaveLock);
				this.Invoke(method);
				return;
			}
			// Editing buttons, drops and the row-changing menu items are disabled; SaveUnLock
			// enables the same set again.
			this.plusBtn.Enabled = false;
			this.minusBtn.Enabled = false;
			this.itemDownBtn.Enabled = false;
			this.itemUpBtn.Enabled = false;
			this.playListBtn.Enabled = false;
			this.searchBtn.Enabled = false;
			this.sortBtn.Enabled = false;
			this.lsPlayList.AllowDrop = false;
			//プレイリストのコンテキスト
			this.mnFileUp.Enabled = false;
			this.mnFileDown.Enabled = false;
			this.mnFileDel.Enabled = false;
			this.mnFileProperty.Enabled = false;
			this.mnFileRename.Enabled = false;
			this.mnFileMove.Enabled = false;
		}

		public void SaveUnLock()
		{
			if(this.InvokeRequired)
			{
				MethodInvoker method = new MethodInvoker(SaveUnLock);
				this.Invoke(method);
			}
			else
			{
				this.plusBtn.Enabled = true;
				this.minusBtn.Enabled = true;
				this.itemDownBtn.Enabled = true;
				this.itemUpBtn.Enabled = true;
				this.playListBtn.Enabled = true;
				this.searchBtn.Enabled = true;
				this.sortBtn.Enabled = true;
				this.lsPlayList.AllowDrop = true;
				//プレイリストのコンテキスト
				this.mnFileUp.Enabled = true;
				this.mnFileDown.Enabled = true;
				this.mnFileDel.Enabled = true;
				this.mnFileProperty.Enabled = true;
				this.mnFileRename.Enabled = true;
				this.mnFileMove.Enabled = true;
			}
			this._controller.ControlForm.SaveUnLock();
			// The save flag is cleared last, after controls and the control form are unlocked.
			this._isSave = false;
		}

		private string CreatePlayItemInfo(IWMPMedia media)
		{
			// Builds the four-line tooltip: title, artist, album and duration; the duration is cut
			// to whole seconds before formatting.
			StringBuilder sb = new StringBuilder();
			sb.Append("タイトル：");
			sb.Append(media.name);
			sb.Append(Environment.NewLine);
			sb.Append("アーティスト：");
			sb.Append(media.getItemInfo(KEY_AUTHOR));
			sb.Append(Environment.NewLine);
			sb.Append("アルバム：");
			sb.Append(media.getItemInfo("WM/AlbumTitle"));
			sb.Append(Environment.NewLine);
			sb.Append("時間：");
			sb.Append(DateTimeUtility.GetTimeString((int)(media.duration)));
			return sb.ToString();
		}

		private void SortPlaylist(string key)
		{
			this.Cursor = Cursors.WaitCursor;
			this.lsPlayList.BeginUpdate();
			this.lsPlayList.Items.Clear();
			// The list is emptied and the highlight reset because every row's index changes after
			// the sort.
			this.lsPlayList.StrongItemIndex = -1;
			this.lsPlayList.EndUpdate();
			// Setting the playlist's SortAttribute makes the player reorder the playlist by that
			// attribute; SetPlayList, posted to the UI thread, then rebuilds the rows in the new
			// order.
			this._controller.MediaPlayer.currentPlaylist.setItemInfo("SortAttribute", key);
			MethodInvoker method = new MethodInvoker(this._controller.SetPlayList);
			this.lsPlayList.BeginInvoke(method);
			this.Cursor = Cursors.Default;
		}
		#endregion
		
		#region パブリックメソッド
		/// <summary>
		/// 選択されているアイテムを上へ移動します。
		/// </summary>
		public void ItemMoveUp()
		{
			int index = this.lsPlayList.SelectedIndex;
			if(index <= 0)
			{
				return;
			}
			// The player playlist is moved first, and both affected rows are then rebuilt from it.
			// After the move, position index-1 holds the selected media and position index holds
			// the one it passed.
			this._controller.MediaPlayer.currentPlaylist.moveItem(index, index - 1);
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[index - 1];
			IWMPMedia selectedmedia = this._controller.MediaPlayer.currentPlaylist[index];
			this.lsPlayList.Items[index - 1] = this._controller.CreatePlayListItem(index - 1, media.getItemInfo(KEY_AUTHOR), media.name, media.duration);
			this.lsPlayList.Items[index] = this._controller.CreatePlayListItem(index, selectedmedia.getItemInfo(KEY_AUTHOR), selectedmedia.name, selectedmedia.duration);
			this.lsPlayList.SelectedIndex = index - 1;
			PlayItemColorChange(false);
		}

		/// <summary>
		/// 選択されているアイテムを下へ移動します。
		/// </summary>
		public void ItemMoveDown()
		{
			int index = this.lsPlayList.SelectedIndex;
			if(index < 0)
			{
				return;
			}
			// The last row cannot move down; with 5 rows, index 4 returns here.
			if(index + 1 >= this.lsPlayList.Items.Count)
			{
				return;
			}
			this._controller.MediaPlayer.currentPlaylist.moveItem(index, index + 1);
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[index];
			IWMPMedia selectedmedia = this._controller.MediaPlayer.currentPlaylist[index + 1];
			this.lsPlayList.Items[index] = this._controller.CreatePlayListItem(index, media.getItemInfo(KEY_AUTHOR), media.name, media.duration);
			this.lsPlayList.Items[index+1] = this._controller.CreatePlayListItem(index+1, selectedmedia.getItemInfo(KEY_AUTHOR), selectedmedia.name, selectedmedia.duration);
			this.lsPlayList.SelectedIndex = index + 1;
			PlayItemColorChange(false);
		}

		/// <summary>
		/// 選択されているアイテムで音楽を再生します。
		/// </summary>
		public void PlayItem()
		{
			if(this.lsPlayList.SelectedIndex < 0)
			{
				if(this.lsPlayList.Items.Count > 0)
				{
					// With nothing selected, playback starts at the first row.
					this.lsPlayList.SelectedIndex = 0;
				}
				else
				{
					return;
				}
			}
			IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[this.lsPlayList.SelectedIndex];
			this._controller.MediaPlayer.Ctlcontrols.playItem(media);
			string item = this._controller.CreatePlayListItem(this.lsPlayList.SelectedIndex + 1, media.getItemInfo(KEY_AUTHOR), media.name, media.duration);
			// The row is rebuilt with metadata that may be known only after playback starts, and
			// Invalidate redraws the highlight.
			this.lsPlayList.Items[this.lsPlayList.SelectedIndex] = item;
			//ステータス再表示
			this.lsPlayList.Invalidate();
			//ツールチップ表示
			this.toolTip.SetToolTip(this.lsPlayList, this.CreatePlayItemInfo(media));
		}

		/// <summary>
		/// プレイリストのステータスを更新します。
		/// </summary>
		public void SetStatus(string text)
		{
			this.lblStatus.Text = text;
			// Refresh repaints at once, because callers often run long work on the UI thread right
			// after setting the text.
			this.lblStatus.Refresh();
		}

		/// <summary>
		/// プレイリストのツールチップを更新します。
		/// </summary>
		public void SetToolTip()
		{
			IWMPMedia media = this._controller.MediaPlayer.currentMedia;
			this.toolTip.SetToolTip(this.lsPlayList, this.CreatePlayItemInfo(media));
		}

		/// <summary>
		/// プレイリストの再生中背景色を更新します。
		/// </summary>
		/// <remarks>
		/// 実行したときに、再生している曲が現存しないときは、最初を再生中曲にします。
		/// </remarks>
		public void PlayItemColorChange(bool withSelect)
		{
			int selectIndex = this.lsPlayList.SelectedIndex;
			// The playing media is matched to the playlist with get_isIdentical, and the search
			// stops at the first match. If nothing matches, the highlight index is left as it was.
			IWMPMedia current = this._controller.MediaPlayer.currentMedia;
			for(int i=0; i<this._controller.MediaPlayer.currentPlaylist.count; i++)
			{
				IWMPMedia currentPlayList = this._controller.MediaPlayer.currentPlaylist[i];
				if(current.get_isIdentical(currentPlayList))
				{
					this.lsPlayList.StrongItemIndex = i;
					if(withSelect)
					{
						selectIndex = i;
					}
					this.lsPlayList.Refresh();
					break;
				}
			}
			//選択項目位置が正しいかチェック
			if(0 <= selectIndex && selectIndex < this.lsPlayList.Items.Count && this.lsPlayList.Items.Count > 0)
			{
				this.lsPlayList.SelectedIndex = selectIndex;
			}

			UpdateSelectItemText();
		}

		/// <summary>
		/// ファイル配列を渡し、リストファイルを読み込みます。
		/// </summary>
		/// <param name="files">ファイルパスの配列</param>
		public void FileAddRange(string[] files)
		{
			this.Cursor = Cursors.WaitCursor;
			SetStatus("ファイル追加中");
			foreach(string file in files)
			{
                // The literal "/a" entry is skipped and never treated as a path.
                if(file == "/a")
				{
					continue;
				}
				//フォルダの場合は再帰コール
				if(Directory.Exists(file))
				{
					DirectoryFilesAddRecursive(file);
				}
				else
				{
					try
					{
						string context = Path.GetExtension(file).ToLower();
						// Playable files get a placeholder row showing the file name and zero
						// duration; SetPlayList, started at the end, fills in the real details.
						if(Array.IndexOf(ViewConst.CANOPEN_EXT, context) >= 0)
						{
							IWMPMedia media = this._controller.MediaPlayer.newMedia(file);
							this._controller.MediaPlayer.currentPlaylist.appendItem(media);
							this.lsPlayList.Items.Add(
								this._controller.CreatePlayListItem(this.lsPlayList.Items.Count, Path.GetFileName(file), 0));
						}
						else if(context == ".hpl")
						{
							// HPL entries bring their stored title and duration, so their rows
							// need no placeholder name.
							HplItem[] list = this._controller.HplSvc.Read(file);
							foreach(HplItem item in list)
							{
								IWMPMedia media = this._controller.MediaPlayer.newMedia(item.FileName);
								this._controller.MediaPlayer.currentPlaylist.appendItem(media);
								this.lsPlayList.Items.Add(this._controller.CreatePlayListItem(0, item.Title, item.Duration));
							}
						}
						else if(Array.IndexOf(ViewConst.PLAYLIST_EXT, context) >= 0)
						{
							//wplとかm3uとかを読み込む場合はIWMPPlaylist経由でダウンロードを行う。
							IWMPPlaylist list = this._controller.MediaPlayer.newPlaylist("プレイリスト",file);
							for(int j=0; j<list.count; j++)
							{
								try
								{
									IWMPMedia media = list[j];
									this._controller.MediaPlayer.currentPlaylist.appendItem(media);
									this.lsPlayList.Items.Add(this._controller.CreatePlayListItem(0, Path.GetFileName(media.sourceURL), 0));
								}
								catch{}
							}
						}
					}
					catch(Exception){}
				}
			}
			SetStatus("ファイル追加完了");
			this.Cursor = Cursors.Default;
			MethodInvoker mediaListInfo = new MethodInvoker(this._controller.SetPlayList);
			// The list details are rebuilt on a thread-pool thread after all files are appended.
			mediaListInfo.BeginInvoke(null, null);
		}

		public void DirectoryFilesAddRecursive(string dirPath)
		{
			try
			{
				LanlalorFileSystemEntry entry = LanlalorDirectory.GetFileEntries(dirPath);
				//ファイル追加
				foreach(string file in entry.Files)
				{
					string context = Path.GetExtension(file).ToLower();
					// Only playable extensions are added here; playlist files inside folders are
					// skipped, unlike in FileAddRange.
					if(Array.IndexOf(ViewConst.CANOPEN_EXT, context) >= 0)
					{
						try
						{
							IWMPMedia media = this._controller.MediaPlayer.newMedia(file);
							this._controller.MediaPlayer.currentPlaylist.appendItem(media);
							this.lsPlayList.Items.Add(
								this._controller.CreatePlayListItem(this.lsPlayList.Items.Count, Path.GetFileName(file), 0));
						}
						catch(Exception){}
					}
				}
				//ディレクトリ追加
				foreach(string dir in entry.Directories)
				{
					// Subfolders are walked depth-first after this folder's files; a folder that
					// cannot be read is skipped without stopping the rest.
					DirectoryFilesAddRecursive(dir);
				}
			}
			catch(Exception){}
		}

		/// <summary>
		/// デフォルトスキンを設定します
		/// </summary>
		public void LoadDefaultSkin()
		{
			this.SuspendLayout();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlayListForm));
			//画像
			this.closeBtn.Image = (Image)resources.GetObject("closeBtn.Image");
			//プレイリスト色
			this.lsPlayList.BackColor = Color.Pink;
			this.lsPlayList.ForeColor = Color.Sienna;
			this.lsPlayList.SelectBackColor = Color.HotPink;
			this.lsPlayList.SelectForeColor = Color.Khaki;
			this.lsPlayList.StrongBackColor = Color.LightCoral;
			this.lsPlayList.StrongItemColor = Color.Honeydew;
			//ボタン色
			foreach(Control control in this.Controls)
			{
				// The exact type is compared, so only controls that are exactly LanlalorButton and
				// placed directly on the form are recoloured.
				if(control.GetType() == typeof(LanlalorButton))
				{
					((LanlalorButton)control).StartColor = Color.Pink;
					((LanlalorButton)control).EndColor = Color.HotPink;
					((LanlalorButton)control).ForeColor = Color.IndianRed;
				}
			}
			//
			this.lblStatus.ForeColor = Color.IndianRed;
			//プレイリスト背景画像
			{
				Assembly myAssembly = Assembly.GetExecutingAssembly();
				// The old background bitmap is disposed before it is replaced, since the paint
				// code holds only this one reference.
				this._backGroundImage.Dispose();
				this._backGroundImage = new Bitmap(myAssembly.GetManifestResourceStream("LANLALOR.EvmeLio.Image.PlayListBack.png"));
				this.ResumeLayout(false);
				this.Refresh();
			}
		}

		/// <summary>
		/// スキン情報を適用します。
		/// </summary>
		/// <param name="skinItem">設定を変更するスキン情報</param>
		public void LoadSkin(LANLALOR.EvmeLio.Skin.LanlalorMediaSkinItem skinItem)
		{
			this.SuspendLayout();
			string savedDirectory = Environment.CurrentDirectory;
			// The current directory is moved to the skin's folder so that relative image paths in
			// the skin resolve; finally puts it back even when loading fails.
			Environment.CurrentDirectory = Application.StartupPath + "\\Skins\\" + skinItem.Name;
			try
			{
				//閉じるボタン
				if(skinItem.PlsCloseBtnImagePath != LANLALOR.EvmeLio.Skin.LanlalorMediaSkinItem.DEFAULT)
				{
					using(Image img = FileUtility.GetImage(skinItem.PlsCloseBtnImagePath))
					{
						// The image is cloned because the using block disposes the loaded one.
						this.closeBtn.Image = (Image)img.Clone();
					}
				}
				else
				{
					System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlayListForm));
					this.closeBtn.Image = (Image)resources.GetObject("closeBtn.Image");
					
				}
				//プレイリスト色
				lsPlayList.BackColor = Color.FromName(skinItem.PlsBackgroundColor);
				// Skin colours are given as known colour names and converted with Color.FromName.
				lsPlayList.ForeColor = Color.FromName(skinItem.PlsForeColor);
				this.lsPlayList.SelectBackColor = Color.FromName(skinItem.PlsSelectBackColor);
				this.lsPlayList.SelectForeColor = Color.FromName(skinItem.PlsSelectForeColor);
				this.lsPlayList.StrongBackColor = Color.FromName(skinItem.PlsStrongBackColor);
				this.lsPlayList.StrongItemColor = Color.FromName(skinItem.PlsStrongForeColor);
				//ボタン色
				foreach(Control control in this.Controls)
				{
					if(control.GetType() == typeof(LanlalorButton))
					{
						((LanlalorButton)control).StartColor = Color.FromName(skinItem.PlsBtnBackStartColor);
						((LanlalorButton)control).EndColor = Color.FromName(skinItem.PlsBtnBackEndColor);
						((LanlalorButton)control).ForeColor = Color.FromName(skinItem.PlsBtnForeColor);
					}
				}
				//ステータス
				this.lblStatus.ForeColor = Color.FromName(skinItem.PlsBtnForeColor);
				// プレイリスト背景画像
				{
					
					// The DEFAULT marker selects the built-in embedded background instead of a
					// skin file.
					if(skinItem.PlsBackgroundImagePath != LANLALOR.EvmeLio.Skin.LanlalorMediaSkinItem.DEFAULT)
					{
						using(System.Drawing.Image img = FileUtility.GetImage(skinItem.PlsBackgroundImagePath))
						{
							this._backGroundImage.Dispose();
							this._backGroundImage = (System.Drawing.Image)img.Clone();
						}
					}
					else
					{
						System.Reflection.Assembly myAssembly = Assembly.GetExecutingAssembly();
						this._backGroundImage.Dispose();
						this._backGroundImage = new Bitmap(myAssembly.GetManifestResourceStream("LANLALOR.EvmeLio.Image.PlayListBack.png"));
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				this.ResumeLayout(false);
				Environment.CurrentDirectory = savedDirectory;
				this.Refresh();
			}

		}

		public void FormHide()
		{
			base.Hide();
			this._isShow = false;
		}

		/// <summary>
		/// プレイリストの選択項目テキストを更新します。
		/// </summary>
		public void UpdateSelectItemText()
		{
			if(this.lsPlayList.Items.Count > 0)
			{
				int index = this.lsPlayList.SelectedIndex;
				if(index < 0)
				{
					return;
				}
				IWMPMedia media = this._controller.MediaPlayer.currentPlaylist[index];
				media.setItemInfo(string.Empty, string.Empty);
				string text = this._controller.CreatePlayListItem(index, media.getItemInfo(KEY_AUTHOR), media.name, media.duration);
				// The row is written only when its text has changed, which avoids an extra repaint
				// of an unchanged row.
				if(this.lsPlayList.Items[index].ToString() != text)
				{
					this.lsPlayList.Items[index] = text;
				}
				this.toolTip.SetToolTip(this.lsPlayList, this.CreatePlayItemInfo(media));
			}
		}

		/// <summary>
		/// Delegate used by AddItem to call itself again on the UI thread.
		/// </summary>
		delegate void AddItemHandler(string title);
		/// <summary>
		/// プレイリストアイテムを追加します。
		/// </summary>
		/// <param name="title">アイテムのタイトル</param>
		public void AddItem(string title)
		{
			// Callable from any thread: a call from another thread is passed synchronously to the
			// UI thread with Invoke and then adds the row there.
			if(this.lsPlayList.InvokeRequired)
			{
				AddItemHandler handler = new AddItemHandler(AddItem);
				this.Invoke(handler, new object[]{title});
				return;
			}
			this.lsPlayList.Items.Add(title);
		}

		delegate void UpdateTitlesHandler(IList mediaInfoList);
		/// <summary>
		/// プレイリストアイテムのタイトルを更新します。
		/// </summary>
		/// <param name="mediaInfoList">メディアタイトル情報のリスト</param>
		public void UpdateTitles(IList mediaInfoList)
		{
			if(this.lsPlayList.InvokeRequired)
			{
				UpdateTitlesHandler handler = new UpdateTitlesHandler(UpdateTitles);
				this.Invoke(handler, new object[]{mediaInfoList});
				return;
			}
			// Each entry pairs a row index with its new text; an exception, for example from an
			// index past the current row count, drops the rest of that batch without reporting it.
			lock(this.lsPlayList)
			{
				try
				{
					foreach(ListTitleInfo info in mediaInfoList)
					{
						this.lsPlayList.Items[info.Index] = info.Title;
					}
				}
				catch(Exception){}
			}
		}
		#endregion

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F4 && e.Modifiers == Keys.Alt)
			{
				//Alt+F4 でプレイリストを閉じないようにする
				e.Handled = true;
				return;
			}
			// Other keys go to the base, which raises KeyDown and so reaches PlayListForm_KeyDown.
			base.OnKeyDown (e);
		}
		#endregion
	}
}
