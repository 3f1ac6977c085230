/*
 * Implements a Windows Forms editor for media player skins: it lets the user pick a folder, reads
 * that folder's skin settings, shows them in combo boxes, and writes them back. On load, the form
 * gets the skin manager instance. The Open menu then runs LoadSkinFile, which fills each image
 * combo with the folder's file names and sets every combo's text from the loaded item. The Save
 * menus run WriteSkinFile, which builds a new item from the non-empty combo texts and hands it to
 * the manager. The path text box holds the current Skin.xml path, and that path decides whether
 * Save writes in place or asks for a folder first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using LANLALOR.WCL;
using LANLALOR.EvmeLio;
using LANLALOR.EvmeLio.Skin;

namespace LANLALOR.ObdaVio
{
	/// <summary>
	/// The main window of the editor, with a File menu and a Help menu over two groups of combo
	/// boxes: one group for the controller form's images and colours, one for the playlist form's.
	/// </summary>
	public class EditorForm : LanlalorFlatMenuForm
	{
		private LanlalorImageMenuItem mnFile;
		private LanlalorImageMenuItem mnFileOpen;
		private LanlalorImageMenuItem mnFileExit;
		private MainMenu mainMenu;
		private Label lblName;
		private TextBox txtName;
		private Label lblCtrlBackGround;
		private GroupBox gpControl;
		private LanlalorFlatComboBox cbCtrlBackGround;
		private Label lblPlayBtnImage;
		private LanlalorFlatComboBox cbPlayBtnImage;
		private Label lblStopBtnImage;
		private LanlalorFlatComboBox cbStopBtnImage;
		private LanlalorFlatComboBox cbPauseBtnImage;
		private Label lblPauseBtnImage;
		private LanlalorFlatComboBox cbPrevBtnImage;
		private Label lblPrevBtnImage;
		private LanlalorFlatComboBox cbNextBtnImage;
		private Label lblNextBtnImage;
		private LanlalorFlatComboBox cbFastPrevBtnImage;
		private Label lblFastPrevBtnImage;
		private LanlalorFlatComboBox cbFastForwardBtnImage;
		private Label lblFastForwardBtnImage;
		private LanlalorFlatComboBox cbPlaySpeedBtnImage;
		private Label lblPlaySpeedBtnImage;
		private LanlalorFlatComboBox cbSettingBtnImage;
		private Label lblSettingBtnImage;
		private LanlalorFlatComboBox cbDisplayBtnImage;
		private Label lblDispBtnImage;
		private LanlalorFlatComboBox cbPlaylistBtnImage;
		private Label lblPlaylistBtnImage;
		private LanlalorFlatComboBox cbOpenBtnImage;
		private Label lblOpenBtnImage;
		private LanlalorFlatComboBox cbMiniBtnImage;
		private Label lblMiniBtnImage;
		private LanlalorFlatComboBox cbCloseBtnImage;
		private Label lblCloseBtnImage;
		private GroupBox gpPlaylist;
		private LanlalorFlatComboBox cbPlsBackGroundImage;
		private Label lblPlsBackGroundImage;
		private Label lblPlsCloseBtnImage;
		private ColorComboBox cbPlsSelectBackColor;
		private Label lblPlsSelectBackColor;
		private ColorComboBox cbPlsSelectForeColor;
		private Label lblPlsSelectForeColor;
		private ColorComboBox cbPlsStrongForeColor;
		private Label lblPlsStrongForeColor;
		private ColorComboBox cbPlsStrongBackColor;
		private Label lblPlsStrongBackColor;
		private ColorComboBox cbPlsBtnBackStartColor;
		private Label lblPlsBtnBackStartColor;
		private ColorComboBox cbPlsBtnBackEndColor;
		private Label lblPlsBtnBackEndColor;
		private ColorComboBox cbPlsBtnForeColor;
		private Label lblPlsBtnForeColor;
		private FolderBrowserDialog fbDlg;
		private LanlalorFlatComboBox cbPlsCloseBtnImage;
		private ColorComboBox cbPlsBackgroundColor;
		private Label lblPlsBackgroundColor;
		private ColorComboBox cbPlsForeColor;
		private Label lblPlsForeColor;
		private ColorComboBox cbDropDownBackColor;
		private Label lblDropDownBackColor;
		private ColorComboBox cbTrackBarColor;
		private Label lblTrackBarColor;
		private ColorComboBox cbBarColor;
		private Label lblBarColor;
		private ColorComboBox cbDropDownForeColor;
		private Label lblDropDownForeColor;
		private LanlalorImageMenuItem mnNew;
		private LanlalorImageMenuItem mnFileSaveAs;
		private LanlalorImageMenuItem mnFileSave;
		private LanlalorImageMenuItem mnVersion;
		private LanlalorImageMenuItem mnHelpMenu;
		private LanlalorImageMenuItem mnHelp;
		private LanlalorImageMenuItem mnBar2;
		private LanlalorImageMenuItem mnBar1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The compiled help file is looked up next to the executable, for example "&lt;startup
		/// folder&gt;\EvmeLio.chm".
		/// </summary>
		private static readonly string HELP_FILE
			= Application.StartupPath + "\\EvmeLio.chm";

		/// <summary>
		/// Filled only by LoadColors: an empty entry followed by colour names taken from the Color
		/// type.
		/// </summary>
		private ArrayList _colorList = null;
		/// <summary>
		/// Stays null until the form's Load event runs, so loading and saving depend on that event
		/// having fired first.
		/// </summary>
		private LanlalorMediaSkinManager _skinManager = null;
		public EditorForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (EditorForm));
			mainMenu = new MainMenu();
			mnFile = new LanlalorImageMenuItem();
			mnNew = new LanlalorImageMenuItem();
			mnBar1 = new LanlalorImageMenuItem();
			mnFileOpen = new LanlalorImageMenuItem();
			mnFileSave = new LanlalorImageMenuItem();
			mnFileSaveAs = new LanlalorImageMenuItem();
			mnBar2 = new LanlalorImageMenuItem();
			mnFileExit = new LanlalorImageMenuItem();
			mnHelpMenu = new LanlalorImageMenuItem();
			mnHelp = new LanlalorImageMenuItem();
			mnVersion = new LanlalorImageMenuItem();
			lblName = new Label();
			txtName = new TextBox();
			lblCtrlBackGround = new Label();
			gpControl = new GroupBox();
			cbDropDownForeColor = new ColorComboBox();
			lblDropDownForeColor = new Label();
			cbDropDownBackColor = new ColorComboBox();
			lblDropDownBackColor = new Label();
			cbTrackBarColor = new ColorComboBox();
			lblTrackBarColor = new Label();
			cbBarColor = new ColorComboBox();
			lblBarColor = new Label();
			cbCloseBtnImage = new LanlalorFlatComboBox();
			lblCloseBtnImage = new Label();
			cbMiniBtnImage = new LanlalorFlatComboBox();
			lblMiniBtnImage = new Label();
			cbOpenBtnImage = new LanlalorFlatComboBox();
			lblOpenBtnImage = new Label();
			cbPlaylistBtnImage = new LanlalorFlatComboBox();
			lblPlaylistBtnImage = new Label();
			cbDisplayBtnImage = new LanlalorFlatComboBox();
			lblDispBtnImage = new Label();
			cbSettingBtnImage = new LanlalorFlatComboBox();
			lblSettingBtnImage = new Label();
			cbPlaySpeedBtnImage = new LanlalorFlatComboBox();
			lblPlaySpeedBtnImage = new Label();
			cbFastForwardBtnImage = new LanlalorFlatComboBox();
			lblFastForwardBtnImage = new Label();
			cbFastPrevBtnImage = new LanlalorFlatComboBox();
			lblFastPrevBtnImage = new Label();
			cbNextBtnImage = new LanlalorFlatComboBox();
			lblNextBtnImage = new Label();
			cbPrevBtnImage = new LanlalorFlatComboBox();
			lblPrevBtnImage = new Label();
			cbPauseBtnImage = new LanlalorFlatComboBox();
			lblPauseBtnImage = new Label();
			cbStopBtnImage = new LanlalorFlatComboBox();
			lblStopBtnImage = new Label();
			cbPlayBtnImage = new LanlalorFlatComboBox();
			lblPlayBtnImage = new Label();
			cbCtrlBackGround = new LanlalorFlatComboBox();
			gpPlaylist = new GroupBox();
			cbPlsForeColor = new ColorComboBox();
			lblPlsForeColor = new Label();
			cbPlsBackgroundColor = new ColorComboBox();
			lblPlsBackgroundColor = new Label();
			cbPlsBtnForeColor = new ColorComboBox();
			lblPlsBtnForeColor = new Label();
			cbPlsBtnBackEndColor = new ColorComboBox();
			lblPlsBtnBackEndColor = new Label();
			cbPlsBtnBackStartColor = new ColorComboBox();
			lblPlsBtnBackStartColor = new Label();
			cbPlsStrongBackColor = new ColorComboBox();
			lblPlsStrongBackColor = new Label();
			cbPlsStrongForeColor = new ColorComboBox();
			lblPlsStrongForeColor = new Label();
			cbPlsSelectForeColor = new ColorComboBox();
			lblPlsSelectForeColor = new Label();
			cbPlsSelectBackColor = new ColorComboBox();
			lblPlsSelectBackColor = new Label();
			cbPlsCloseBtnImage = new LanlalorFlatComboBox();
			lblPlsCloseBtnImage = new Label();
			cbPlsBackGroundImage = new LanlalorFlatComboBox();
			lblPlsBackGroundImage = new Label();
			fbDlg = new FolderBrowserDialog();
			this.gpControl.SuspendLayout();
			this.gpPlaylist.SuspendLayout();
			this.SuspendLayout();
			//
			// mainMenu
			//
			this.mainMenu.MenuItems.AddRange(new MenuItem[] {
																mnFile,
																mnHelpMenu});
			//
			// mnFile
			//
			this.mnFile.Icon = null;
			this.mnFile.Image = null;
			this.mnFile.Index = 0;
			this.mnFile.MenuItems.AddRange(new MenuItem[] {
															  mnNew,
															  mnBar1,
															  mnFileOpen,
															  mnFileSave,
															  mnFileSaveAs,
															  mnBar2,
															  mnFileExit});
			this.mnFile.OwnerDraw = true;
			this.mnFile.ShortCutKey = "";
			this.mnFile.Tag = null;
			this.mnFile.Text = "ファイル(&F)";
			this.mnFile.TopLevel = true;
			//
			// mnNew
			//
			this.mnNew.Icon = null;
			this.mnNew.Image = ((System.Drawing.Image)(resources.GetObject("mnNew.Image")));
			this.mnNew.Index = 0;
			this.mnNew.OwnerDraw = true;
			this.mnNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.mnNew.ShortCutKey = "";
			this.mnNew.Tag = null;
			this.mnNew.Text = "新規作成(&N)";
			this.mnNew.TopLevel = false;
			this.mnNew.Click += new System.EventHandler(this.mnNew_Click);
			//
			// mnBar1
			//
			this.mnBar1.Icon = null;
			this.mnBar1.Image = null;
			this.mnBar1.Index = 1;
			this.mnBar1.OwnerDraw = true;
			this.mnBar1.ShortCutKey = "";
			this.mnBar1.Tag = null;
			this.mnBar1.Text = "-";
			this.mnBar1.TopLevel = false;
			//
			// mnFileOpen
			//
			this.mnFileOpen.Icon = null;
			this.mnFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnFileOpen.Image")));
			this.mnFileOpen.Index = 2;
			this.mnFileOpen.OwnerDraw = true;
			this.mnFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.mnFileOpen.ShortCutKey = "";
			this.mnFileOpen.Tag = null;
			this.mnFileOpen.Text = "スキンファイルを開く(&O)";
			this.mnFileOpen.TopLevel = false;
			this.mnFileOpen.Click += new System.EventHandler(this.mnFileOpen_Click);
			//
			// mnFileSave
			//
			this.mnFileSave.Icon = null;
			this.mnFileSave.Image = ((System.Drawing.Image)(resources.GetObject("mnFileSave.Image")));
			this.mnFileSave.Index = 3;
			this.mnFileSave.OwnerDraw = true;
			this.mnFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnFileSave.ShortCutKey = "";
			this.mnFileSave.Tag = null;
			this.mnFileSave.Text = "スキンファイルの上書き保存(&S)";
			this.mnFileSave.TopLevel = false;
			this.mnFileSave.Click += new System.EventHandler(this.mnFileSave_Click);
			//
			// mnFileSaveAs
			//
			this.mnFileSaveAs.Icon = null;
			this.mnFileSaveAs.Image = null;
			this.mnFileSaveAs.Index = 4;
			this.mnFileSaveAs.OwnerDraw = true;
			this.mnFileSaveAs.ShortCutKey = "";
			this.mnFileSaveAs.Tag = null;
			this.mnFileSaveAs.Text = "スキンファイルの保存(&S)";
			this.mnFileSaveAs.TopLevel = false;
			this.mnFileSaveAs.Click += new System.EventHandler(this.mnFileSaveAs_Click);
			//
			// mnBar2
			//
			this.mnBar2.Icon = null;
			this.mnBar2.Image = null;
			this.mnBar2.Index = 5;
			this.mnBar2.OwnerDraw = true;
			this.mnBar2.ShortCutKey = "";
			this.mnBar2.Tag = null;
			this.mnBar2.Text = "-";
			this.mnBar2.TopLevel = false;
			//
			// mnFileExit
			//
			this.mnFileExit.Icon = null;
			this.mnFileExit.Image = null;
			this.mnFileExit.Index = 6;
			this.mnFileExit.OwnerDraw = true;
			this.mnFileExit.ShortCutKey = "";
			this.mnFileExit.Tag = null;
			this.mnFileExit.Text = "終了(&X)";
			this.mnFileExit.TopLevel = false;
			this.mnFileExit.Click += new System.EventHandler(this.mnFileExit_Click);
			//
			// mnHelpMenu
			//
			this.mnHelpMenu.Icon = null;
			this.mnHelpMenu.Image = null;
			this.mnHelpMenu.Index = 1;
			this.mnHelpMenu.MenuItems.AddRange(new MenuItem[] {
																  mnHelp,
																  mnVersion});
			this.mnHelpMenu.OwnerDraw = true;
			this.mnHelpMenu.ShortCutKey = "";
			this.mnHelpMenu.Tag = null;
			this.mnHelpMenu.Text = "ヘルプ(&H)";
			this.mnHelpMenu.TopLevel = true;
			//
			// mnHelp
			//
			this.mnHelp.Icon = null;
			this.mnHelp.Image = null;
			this.mnHelp.Index = 0;
			this.mnHelp.OwnerDraw = true;
			this.mnHelp.ShortCutKey = "";
			this.mnHelp.Tag = null;
			this.mnHelp.Text = "ヘルプ(&H)";
			this.mnHelp.TopLevel = false;
			this.mnHelp.Click += new System.EventHandler(this.mnHelp_Click);
			//
			// mnVersion
			//
			this.mnVersion.Icon = null;
			this.mnVersion.Image = null;
			this.mnVersion.Index = 1;
			this.mnVersion.OwnerDraw = true;
			this.mnVersion.ShortCutKey = "";
			this.mnVersion.Tag = null;
			this.mnVersion.Text = "バージョン情報(&V)";
			this.mnVersion.TopLevel = false;
			this.mnVersion.Click += new System.EventHandler(this.mnVersion_Click);
			//
			// lblName
			//
			this.lblName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblName.Location = new System.Drawing.Point(8, 8);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(72, 23);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "ファイルパス";
			this.lblName.TextAlign = ContentAlignment.MiddleLeft;
			//
			// txtName
			//
			this.txtName.BackColor = System.Drawing.Color.Pink;
			this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtName.ForeColor = System.Drawing.Color.Blue;
			this.txtName.Location = new System.Drawing.Point(88, 8);
			this.txtName.Name = "txtName";
			this.txtName.ReadOnly = true;
			this.txtName.Size = new System.Drawing.Size(496, 19);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "";
			//
			// lblCtrlBackGround
			//
			this.lblCtrlBackGround.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCtrlBackGround.Location = new System.Drawing.Point(8, 24);
			this.lblCtrlBackGround.Name = "lblCtrlBackGround";
			this.lblCtrlBackGround.Size = new System.Drawing.Size(72, 23);
			this.lblCtrlBackGround.TabIndex = 2;
			this.lblCtrlBackGround.Text = "背景画像";
			this.lblCtrlBackGround.TextAlign = ContentAlignment.MiddleLeft;
			//
			// gpControl
			//
			this.gpControl.Controls.AddRange(new Control[] {
															   this.cbDropDownForeColor,
															   this.lblDropDownForeColor,
															   this.cbDropDownBackColor,
															   this.lblDropDownBackColor,
															   this.cbTrackBarColor,
															   this.lblTrackBarColor,
															   this.cbBarColor,
															   this.lblBarColor,
															   this.cbCloseBtnImage,
															   this.lblCloseBtnImage,
															   this.cbMiniBtnImage,
															   this.lblMiniBtnImage,
															   this.cbOpenBtnImage,
															   this.lblOpenBtnImage,
															   this.cbPlaylistBtnImage,
															   this.lblPlaylistBtnImage,
															   this.cbDisplayBtnImage,
															   this.lblDispBtnImage,
															   this.cbSettingBtnImage,
															   this.lblSettingBtnImage,
															   this.cbPlaySpeedBtnImage,
															   this.lblPlaySpeedBtnImage,
															   this.cbFastForwardBtnImage,
															   this.lblFastForwardBtnImage,
															   this.cbFastPrevBtnImage,
															   this.lblFastPrevBtnImage,
															   this.cbNextBtnImage,
															   this.lblNextBtnImage,
															   this.cbPrevBtnImage,
															   this.lblPrevBtnImage,
															   this.cbPauseBtnImage,
															   this.lblPauseBtnImage,
															   this.cbStopBtnImage,
															   this.lblStopBtnImage,
															   this.cbPlayBtnImage,
															   this.lblPlayBtnImage,
															   this.cbCtrlBackGround,
															   this.lblCtrlBackGround});
			this.gpControl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gpControl.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.gpControl.Location = new System.Drawing.Point(8, 40);
			this.gpControl.Name = "gpControl";
			this.gpControl.Size = new System.Drawing.Size(584, 344);
			this.gpControl.TabIndex = 3;
			this.gpControl.TabStop = false;
			this.gpControl.Text = "コントローラーフォーム";
			//
			// cbDropDownForeColor
			//
			this.cbDropDownForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbDropDownForeColor.BackColor = System.Drawing.Color.Pink;
			this.cbDropDownForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbDropDownForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbDropDownForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbDropDownForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDropDownForeColor.EnabledAutoComplete = false;
			this.cbDropDownForeColor.ForeColor = System.Drawing.Color.Blue;
			this.cbDropDownForeColor.Location = new System.Drawing.Point(416, 312);
			this.cbDropDownForeColor.Name = "cbDropDownForeColor";
			this.cbDropDownForeColor.Size = new System.Drawing.Size(144, 20);
			this.cbDropDownForeColor.TabIndex = 39;
			this.cbDropDownForeColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblDropDownForeColor
			//
			this.lblDropDownForeColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblDropDownForeColor.Location = new System.Drawing.Point(296, 312);
			this.lblDropDownForeColor.Name = "lblDropDownForeColor";
			this.lblDropDownForeColor.Size = new System.Drawing.Size(112, 23);
			this.lblDropDownForeColor.TabIndex = 38;
			this.lblDropDownForeColor.Text = "ドロップダウン前景色";
			this.lblDropDownForeColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbDropDownBackColor
			//
			this.cbDropDownBackColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbDropDownBackColor.BackColor = System.Drawing.Color.Pink;
			this.cbDropDownBackColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbDropDownBackColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbDropDownBackColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbDropDownBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDropDownBackColor.EnabledAutoComplete = false;
			this.cbDropDownBackColor.ForeColor = System.Drawing.Color.Blue;
			this.cbDropDownBackColor.Location = new System.Drawing.Point(416, 280);
			this.cbDropDownBackColor.Name = "cbDropDownBackColor";
			this.cbDropDownBackColor.Size = new System.Drawing.Size(144, 20);
			this.cbDropDownBackColor.TabIndex = 37;
			this.cbDropDownBackColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblDropDownBackColor
			//
			this.lblDropDownBackColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblDropDownBackColor.Location = new System.Drawing.Point(296, 280);
			this.lblDropDownBackColor.Name = "lblDropDownBackColor";
			this.lblDropDownBackColor.Size = new System.Drawing.Size(112, 23);
			this.lblDropDownBackColor.TabIndex = 36;
			this.lblDropDownBackColor.Text = "ドロップダウン背景色";
			this.lblDropDownBackColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbTrackBarColor
			//
			this.cbTrackBarColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTrackBarColor.BackColor = System.Drawing.Color.Pink;
			this.cbTrackBarColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbTrackBarColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTrackBarColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTrackBarColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTrackBarColor.EnabledAutoComplete = false;
			this.cbTrackBarColor.ForeColor = System.Drawing.Color.Blue;
			this.cbTrackBarColor.Location = new System.Drawing.Point(416, 248);
			this.cbTrackBarColor.Name = "cbTrackBarColor";
			this.cbTrackBarColor.Size = new System.Drawing.Size(144, 20);
			this.cbTrackBarColor.TabIndex = 35;
			this.cbTrackBarColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblTrackBarColor
			//
			this.lblTrackBarColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblTrackBarColor.Location = new System.Drawing.Point(296, 248);
			this.lblTrackBarColor.Name = "lblTrackBarColor";
			this.lblTrackBarColor.Size = new System.Drawing.Size(112, 23);
			this.lblTrackBarColor.TabIndex = 34;
			this.lblTrackBarColor.Text = "トラックバーの背景色";
			this.lblTrackBarColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbBarColor
			//
			this.cbBarColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbBarColor.BackColor = System.Drawing.Color.Pink;
			this.cbBarColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbBarColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbBarColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbBarColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBarColor.EnabledAutoComplete = false;
			this.cbBarColor.ForeColor = System.Drawing.Color.Blue;
			this.cbBarColor.Location = new System.Drawing.Point(416, 216);
			this.cbBarColor.Name = "cbBarColor";
			this.cbBarColor.Size = new System.Drawing.Size(144, 20);
			this.cbBarColor.TabIndex = 33;
			this.cbBarColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblBarColor
			//
			this.lblBarColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblBarColor.Location = new System.Drawing.Point(296, 216);
			this.lblBarColor.Name = "lblBarColor";
			this.lblBarColor.Size = new System.Drawing.Size(112, 23);
			this.lblBarColor.TabIndex = 32;
			this.lblBarColor.Text = "バー全体の背景色";
			this.lblBarColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbCloseBtnImage
			//
			this.cbCloseBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbCloseBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbCloseBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbCloseBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbCloseBtnImage.EnabledAutoComplete = false;
			this.cbCloseBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbCloseBtnImage.Location = new System.Drawing.Point(416, 184);
			this.cbCloseBtnImage.Name = "cbCloseBtnImage";
			this.cbCloseBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbCloseBtnImage.TabIndex = 31;
			//
			// lblCloseBtnImage
			//
			this.lblCloseBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblCloseBtnImage.Location = new System.Drawing.Point(296, 184);
			this.lblCloseBtnImage.Name = "lblCloseBtnImage";
			this.lblCloseBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblCloseBtnImage.TabIndex = 30;
			this.lblCloseBtnImage.Text = "閉じるボタン画像";
			this.lblCloseBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbMiniBtnImage
			//
			this.cbMiniBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbMiniBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbMiniBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbMiniBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbMiniBtnImage.EnabledAutoComplete = false;
			this.cbMiniBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbMiniBtnImage.Location = new System.Drawing.Point(416, 152);
			this.cbMiniBtnImage.Name = "cbMiniBtnImage";
			this.cbMiniBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbMiniBtnImage.TabIndex = 29;
			//
			// lblMiniBtnImage
			//
			this.lblMiniBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblMiniBtnImage.Location = new System.Drawing.Point(296, 152);
			this.lblMiniBtnImage.Name = "lblMiniBtnImage";
			this.lblMiniBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblMiniBtnImage.TabIndex = 28;
			this.lblMiniBtnImage.Text = "最小化ボタン画像";
			this.lblMiniBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbOpenBtnImage
			//
			this.cbOpenBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbOpenBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbOpenBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbOpenBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbOpenBtnImage.EnabledAutoComplete = false;
			this.cbOpenBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbOpenBtnImage.Location = new System.Drawing.Point(416, 120);
			this.cbOpenBtnImage.Name = "cbOpenBtnImage";
			this.cbOpenBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbOpenBtnImage.TabIndex = 27;
			//
			// lblOpenBtnImage
			//
			this.lblOpenBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblOpenBtnImage.Location = new System.Drawing.Point(296, 120);
			this.lblOpenBtnImage.Name = "lblOpenBtnImage";
			this.lblOpenBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblOpenBtnImage.TabIndex = 26;
			this.lblOpenBtnImage.Text = "開くボタン画像";
			this.lblOpenBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlaylistBtnImage
			//
			this.cbPlaylistBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlaylistBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbPlaylistBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlaylistBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlaylistBtnImage.EnabledAutoComplete = false;
			this.cbPlaylistBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbPlaylistBtnImage.Location = new System.Drawing.Point(416, 88);
			this.cbPlaylistBtnImage.Name = "cbPlaylistBtnImage";
			this.cbPlaylistBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbPlaylistBtnImage.TabIndex = 25;
			//
			// lblPlaylistBtnImage
			//
			this.lblPlaylistBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlaylistBtnImage.Location = new System.Drawing.Point(296, 88);
			this.lblPlaylistBtnImage.Name = "lblPlaylistBtnImage";
			this.lblPlaylistBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblPlaylistBtnImage.TabIndex = 24;
			this.lblPlaylistBtnImage.Text = "プレイリストボタン画像";
			this.lblPlaylistBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbDisplayBtnImage
			//
			this.cbDisplayBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbDisplayBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbDisplayBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbDisplayBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbDisplayBtnImage.EnabledAutoComplete = false;
			this.cbDisplayBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbDisplayBtnImage.Location = new System.Drawing.Point(416, 56);
			this.cbDisplayBtnImage.Name = "cbDisplayBtnImage";
			this.cbDisplayBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbDisplayBtnImage.TabIndex = 23;
			//
			// lblDispBtnImage
			//
			this.lblDispBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblDispBtnImage.Location = new System.Drawing.Point(296, 56);
			this.lblDispBtnImage.Name = "lblDispBtnImage";
			this.lblDispBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblDispBtnImage.TabIndex = 22;
			this.lblDispBtnImage.Text = "ディスプレイボタン画像";
			this.lblDispBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbSettingBtnImage
			//
			this.cbSettingBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbSettingBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbSettingBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbSettingBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbSettingBtnImage.EnabledAutoComplete = false;
			this.cbSettingBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbSettingBtnImage.Location = new System.Drawing.Point(416, 24);
			this.cbSettingBtnImage.Name = "cbSettingBtnImage";
			this.cbSettingBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbSettingBtnImage.TabIndex = 21;
			//
			// lblSettingBtnImage
			//
			this.lblSettingBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblSettingBtnImage.Location = new System.Drawing.Point(296, 24);
			this.lblSettingBtnImage.Name = "lblSettingBtnImage";
			this.lblSettingBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblSettingBtnImage.TabIndex = 20;
			this.lblSettingBtnImage.Text = "設定ボタン画像";
			this.lblSettingBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlaySpeedBtnImage
			//
			this.cbPlaySpeedBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlaySpeedBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbPlaySpeedBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlaySpeedBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlaySpeedBtnImage.EnabledAutoComplete = false;
			this.cbPlaySpeedBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbPlaySpeedBtnImage.Location = new System.Drawing.Point(128, 280);
			this.cbPlaySpeedBtnImage.Name = "cbPlaySpeedBtnImage";
			this.cbPlaySpeedBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbPlaySpeedBtnImage.TabIndex = 19;
			//
			// lblPlaySpeedBtnImage
			//
			this.lblPlaySpeedBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlaySpeedBtnImage.Location = new System.Drawing.Point(8, 280);
			this.lblPlaySpeedBtnImage.Name = "lblPlaySpeedBtnImage";
			this.lblPlaySpeedBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblPlaySpeedBtnImage.TabIndex = 18;
			this.lblPlaySpeedBtnImage.Text = "倍速モードボタン画像";
			this.lblPlaySpeedBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbFastForwardBtnImage
			//
			this.cbFastForwardBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbFastForwardBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbFastForwardBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbFastForwardBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbFastForwardBtnImage.EnabledAutoComplete = false;
			this.cbFastForwardBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbFastForwardBtnImage.Location = new System.Drawing.Point(128, 248);
			this.cbFastForwardBtnImage.Name = "cbFastForwardBtnImage";
			this.cbFastForwardBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbFastForwardBtnImage.TabIndex = 17;
			//
			// lblFastForwardBtnImage
			//
			this.lblFastForwardBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblFastForwardBtnImage.Location = new System.Drawing.Point(8, 248);
			this.lblFastForwardBtnImage.Name = "lblFastForwardBtnImage";
			this.lblFastForwardBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblFastForwardBtnImage.TabIndex = 16;
			this.lblFastForwardBtnImage.Text = "早送りボタン画像";
			this.lblFastForwardBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbFastPrevBtnImage
			//
			this.cbFastPrevBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbFastPrevBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbFastPrevBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbFastPrevBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbFastPrevBtnImage.EnabledAutoComplete = false;
			this.cbFastPrevBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbFastPrevBtnImage.Location = new System.Drawing.Point(128, 216);
			this.cbFastPrevBtnImage.Name = "cbFastPrevBtnImage";
			this.cbFastPrevBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbFastPrevBtnImage.TabIndex = 15;
			//
			// lblFastPrevBtnImage
			//
			this.lblFastPrevBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblFastPrevBtnImage.Location = new System.Drawing.Point(8, 216);
			this.lblFastPrevBtnImage.Name = "lblFastPrevBtnImage";
			this.lblFastPrevBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblFastPrevBtnImage.TabIndex = 14;
			this.lblFastPrevBtnImage.Text = "巻戻しボタン画像";
			this.lblFastPrevBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbNextBtnImage
			//
			this.cbNextBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbNextBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbNextBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbNextBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbNextBtnImage.EnabledAutoComplete = false;
			this.cbNextBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbNextBtnImage.Location = new System.Drawing.Point(128, 184);
			this.cbNextBtnImage.Name = "cbNextBtnImage";
			this.cbNextBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbNextBtnImage.TabIndex = 13;
			//
			// lblNextBtnImage
			//
			this.lblNextBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblNextBtnImage.Location = new System.Drawing.Point(8, 184);
			this.lblNextBtnImage.Name = "lblNextBtnImage";
			this.lblNextBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblNextBtnImage.TabIndex = 12;
			this.lblNextBtnImage.Text = "次へボタン画像";
			this.lblNextBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPrevBtnImage
			//
			this.cbPrevBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPrevBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbPrevBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPrevBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPrevBtnImage.EnabledAutoComplete = false;
			this.cbPrevBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbPrevBtnImage.Location = new System.Drawing.Point(128, 152);
			this.cbPrevBtnImage.Name = "cbPrevBtnImage";
			this.cbPrevBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbPrevBtnImage.TabIndex = 11;
			//
			// lblPrevBtnImage
			//
			this.lblPrevBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPrevBtnImage.Location = new System.Drawing.Point(8, 152);
			this.lblPrevBtnImage.Name = "lblPrevBtnImage";
			this.lblPrevBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblPrevBtnImage.TabIndex = 10;
			this.lblPrevBtnImage.Text = "前へボタン画像";
			this.lblPrevBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPauseBtnImage
			//
			this.cbPauseBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPauseBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbPauseBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPauseBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPauseBtnImage.EnabledAutoComplete = false;
			this.cbPauseBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbPauseBtnImage.Location = new System.Drawing.Point(128, 120);
			this.cbPauseBtnImage.Name = "cbPauseBtnImage";
			this.cbPauseBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbPauseBtnImage.TabIndex = 9;
			//
			// lblPauseBtnImage
			//
			this.lblPauseBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPauseBtnImage.Location = new System.Drawing.Point(8, 120);
			this.lblPauseBtnImage.Name = "lblPauseBtnImage";
			this.lblPauseBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblPauseBtnImage.TabIndex = 8;
			this.lblPauseBtnImage.Text = "一時停止ボタン画像";
			this.lblPauseBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbStopBtnImage
			//
			this.cbStopBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbStopBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbStopBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbStopBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbStopBtnImage.EnabledAutoComplete = false;
			this.cbStopBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbStopBtnImage.Location = new System.Drawing.Point(128, 88);
			this.cbStopBtnImage.Name = "cbStopBtnImage";
			this.cbStopBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbStopBtnImage.TabIndex = 7;
			//
			// lblStopBtnImage
			//
			this.lblStopBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblStopBtnImage.Location = new System.Drawing.Point(8, 88);
			this.lblStopBtnImage.Name = "lblStopBtnImage";
			this.lblStopBtnImage.Size = new System.Drawing.Size(88, 23);
			this.lblStopBtnImage.TabIndex = 6;
			this.lblStopBtnImage.Text = "停止ボタン画像";
			this.lblStopBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlayBtnImage
			//
			this.cbPlayBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlayBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbPlayBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlayBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlayBtnImage.EnabledAutoComplete = false;
			this.cbPlayBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbPlayBtnImage.Location = new System.Drawing.Point(128, 56);
			this.cbPlayBtnImage.Name = "cbPlayBtnImage";
			this.cbPlayBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbPlayBtnImage.TabIndex = 5;
			//
			// lblPlayBtnImage
			//
			this.lblPlayBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlayBtnImage.Location = new System.Drawing.Point(8, 56);
			this.lblPlayBtnImage.Name = "lblPlayBtnImage";
			this.lblPlayBtnImage.Size = new System.Drawing.Size(88, 23);
			this.lblPlayBtnImage.TabIndex = 4;
			this.lblPlayBtnImage.Text = "再生ボタン画像";
			this.lblPlayBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbCtrlBackGround
			//
			this.cbCtrlBackGround.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbCtrlBackGround.BackColor = System.Drawing.Color.Pink;
			this.cbCtrlBackGround.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbCtrlBackGround.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbCtrlBackGround.EnabledAutoComplete = false;
			this.cbCtrlBackGround.ForeColor = System.Drawing.Color.Blue;
			this.cbCtrlBackGround.Location = new System.Drawing.Point(128, 24);
			this.cbCtrlBackGround.Name = "cbCtrlBackGround";
			this.cbCtrlBackGround.Size = new System.Drawing.Size(144, 20);
			this.cbCtrlBackGround.TabIndex = 3;
			//
			// gpPlaylist
			//
			this.gpPlaylist.Controls.AddRange(new Control[] {
																this.cbPlsForeColor,
																this.lblPlsForeColor,
																this.cbPlsBackgroundColor,
																this.lblPlsBackgroundColor,
																this.cbPlsBtnForeColor,
																this.lblPlsBtnForeColor,
																this.cbPlsBtnBackEndColor,
																this.lblPlsBtnBackEndColor,
																this.cbPlsBtnBackStartColor,
																this.lblPlsBtnBackStartColor,
																this.cbPlsStrongBackColor,
																this.lblPlsStrongBackColor,
																this.cbPlsStrongForeColor,
																this.lblPlsStrongForeColor,
																this.cbPlsSelectForeColor,
																this.lblPlsSelectForeColor,
																this.cbPlsSelectBackColor,
																this.lblPlsSelectBackColor,
																this.cbPlsCloseBtnImage,
																this.lblPlsCloseBtnImage,
																this.cbPlsBackGroundImage,
																this.lblPlsBackGroundImage});
			this.gpPlaylist.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.gpPlaylist.Location = new System.Drawing.Point(8, 400);
			this.gpPlaylist.Name = "gpPlaylist";
			this.gpPlaylist.Size = new System.Drawing.Size(584, 216);
			this.gpPlaylist.TabIndex = 4;
			this.gpPlaylist.TabStop = false;
			this.gpPlaylist.Text = "プレイリストフォーム";
			//
			// cbPlsForeColor
			//
			this.cbPlsForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsForeColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsForeColor.EnabledAutoComplete = false;
			this.cbPlsForeColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsForeColor.Location = new System.Drawing.Point(128, 120);
			this.cbPlsForeColor.Name = "cbPlsForeColor";
			this.cbPlsForeColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsForeColor.TabIndex = 36;
			this.cbPlsForeColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsForeColor
			//
			this.lblPlsForeColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsForeColor.Location = new System.Drawing.Point(8, 120);
			this.lblPlsForeColor.Name = "lblPlsForeColor";
			this.lblPlsForeColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsForeColor.TabIndex = 51;
			this.lblPlsForeColor.Text = "前景色";
			this.lblPlsForeColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsBackgroundColor
			//
			this.cbPlsBackgroundColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsBackgroundColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsBackgroundColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsBackgroundColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsBackgroundColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsBackgroundColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsBackgroundColor.EnabledAutoComplete = false;
			this.cbPlsBackgroundColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsBackgroundColor.Location = new System.Drawing.Point(128, 88);
			this.cbPlsBackgroundColor.Name = "cbPlsBackgroundColor";
			this.cbPlsBackgroundColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsBackgroundColor.TabIndex = 35;
			this.cbPlsBackgroundColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsBackgroundColor
			//
			this.lblPlsBackgroundColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsBackgroundColor.Location = new System.Drawing.Point(8, 88);
			this.lblPlsBackgroundColor.Name = "lblPlsBackgroundColor";
			this.lblPlsBackgroundColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsBackgroundColor.TabIndex = 49;
			this.lblPlsBackgroundColor.Text = "背景色";
			this.lblPlsBackgroundColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsBtnForeColor
			//
			this.cbPlsBtnForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsBtnForeColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsBtnForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsBtnForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsBtnForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsBtnForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsBtnForeColor.EnabledAutoComplete = false;
			this.cbPlsBtnForeColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsBtnForeColor.Location = new System.Drawing.Point(424, 152);
			this.cbPlsBtnForeColor.Name = "cbPlsBtnForeColor";
			this.cbPlsBtnForeColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsBtnForeColor.TabIndex = 43;
			this.cbPlsBtnForeColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsBtnForeColor
			//
			this.lblPlsBtnForeColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsBtnForeColor.Location = new System.Drawing.Point(304, 152);
			this.lblPlsBtnForeColor.Name = "lblPlsBtnForeColor";
			this.lblPlsBtnForeColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsBtnForeColor.TabIndex = 48;
			this.lblPlsBtnForeColor.Text = "ボタン前景色";
			this.lblPlsBtnForeColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsBtnBackEndColor
			//
			this.cbPlsBtnBackEndColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsBtnBackEndColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsBtnBackEndColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsBtnBackEndColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsBtnBackEndColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsBtnBackEndColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsBtnBackEndColor.EnabledAutoComplete = false;
			this.cbPlsBtnBackEndColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsBtnBackEndColor.Location = new System.Drawing.Point(424, 120);
			this.cbPlsBtnBackEndColor.Name = "cbPlsBtnBackEndColor";
			this.cbPlsBtnBackEndColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsBtnBackEndColor.TabIndex = 42;
			this.cbPlsBtnBackEndColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsBtnBackEndColor
			//
			this.lblPlsBtnBackEndColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsBtnBackEndColor.Location = new System.Drawing.Point(304, 120);
			this.lblPlsBtnBackEndColor.Name = "lblPlsBtnBackEndColor";
			this.lblPlsBtnBackEndColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsBtnBackEndColor.TabIndex = 46;
			this.lblPlsBtnBackEndColor.Text = "ボタン背景色２";
			this.lblPlsBtnBackEndColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsBtnBackStartColor
			//
			this.cbPlsBtnBackStartColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsBtnBackStartColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsBtnBackStartColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsBtnBackStartColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsBtnBackStartColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsBtnBackStartColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsBtnBackStartColor.EnabledAutoComplete = false;
			this.cbPlsBtnBackStartColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsBtnBackStartColor.Location = new System.Drawing.Point(424, 88);
			this.cbPlsBtnBackStartColor.Name = "cbPlsBtnBackStartColor";
			this.cbPlsBtnBackStartColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsBtnBackStartColor.TabIndex = 41;
			this.cbPlsBtnBackStartColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsBtnBackStartColor
			//
			this.lblPlsBtnBackStartColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsBtnBackStartColor.Location = new System.Drawing.Point(304, 88);
			this.lblPlsBtnBackStartColor.Name = "lblPlsBtnBackStartColor";
			this.lblPlsBtnBackStartColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsBtnBackStartColor.TabIndex = 44;
			this.lblPlsBtnBackStartColor.Text = "ボタン背景色１";
			this.lblPlsBtnBackStartColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsStrongBackColor
			//
			this.cbPlsStrongBackColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsStrongBackColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsStrongBackColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsStrongBackColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsStrongBackColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsStrongBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsStrongBackColor.EnabledAutoComplete = false;
			this.cbPlsStrongBackColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsStrongBackColor.Location = new System.Drawing.Point(424, 24);
			this.cbPlsStrongBackColor.Name = "cbPlsStrongBackColor";
			this.cbPlsStrongBackColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsStrongBackColor.TabIndex = 39;
			this.cbPlsStrongBackColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsStrongBackColor
			//
			this.lblPlsStrongBackColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsStrongBackColor.Location = new System.Drawing.Point(304, 24);
			this.lblPlsStrongBackColor.Name = "lblPlsStrongBackColor";
			this.lblPlsStrongBackColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsStrongBackColor.TabIndex = 42;
			this.lblPlsStrongBackColor.Text = "再生項目背景色";
			this.lblPlsStrongBackColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsStrongForeColor
			//
			this.cbPlsStrongForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsStrongForeColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsStrongForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsStrongForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsStrongForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsStrongForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsStrongForeColor.EnabledAutoComplete = false;
			this.cbPlsStrongForeColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsStrongForeColor.Location = new System.Drawing.Point(424, 56);
			this.cbPlsStrongForeColor.Name = "cbPlsStrongForeColor";
			this.cbPlsStrongForeColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsStrongForeColor.TabIndex = 40;
			this.cbPlsStrongForeColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsStrongForeColor
			//
			this.lblPlsStrongForeColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsStrongForeColor.Location = new System.Drawing.Point(304, 56);
			this.lblPlsStrongForeColor.Name = "lblPlsStrongForeColor";
			this.lblPlsStrongForeColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsStrongForeColor.TabIndex = 40;
			this.lblPlsStrongForeColor.Text = "再生項目前景色";
			this.lblPlsStrongForeColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsSelectForeColor
			//
			this.cbPlsSelectForeColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsSelectForeColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsSelectForeColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsSelectForeColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsSelectForeColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsSelectForeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsSelectForeColor.EnabledAutoComplete = false;
			this.cbPlsSelectForeColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsSelectForeColor.Location = new System.Drawing.Point(128, 184);
			this.cbPlsSelectForeColor.Name = "cbPlsSelectForeColor";
			this.cbPlsSelectForeColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsSelectForeColor.TabIndex = 38;
			this.cbPlsSelectForeColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsSelectForeColor
			//
			this.lblPlsSelectForeColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsSelectForeColor.Location = new System.Drawing.Point(8, 184);
			this.lblPlsSelectForeColor.Name = "lblPlsSelectForeColor";
			this.lblPlsSelectForeColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsSelectForeColor.TabIndex = 38;
			this.lblPlsSelectForeColor.Text = "選択項目前景色";
			this.lblPlsSelectForeColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsSelectBackColor
			//
			this.cbPlsSelectBackColor.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsSelectBackColor.BackColor = System.Drawing.Color.Pink;
			this.cbPlsSelectBackColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPlsSelectBackColor.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsSelectBackColor.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsSelectBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlsSelectBackColor.EnabledAutoComplete = false;
			this.cbPlsSelectBackColor.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsSelectBackColor.Location = new System.Drawing.Point(128, 152);
			this.cbPlsSelectBackColor.Name = "cbPlsSelectBackColor";
			this.cbPlsSelectBackColor.Size = new System.Drawing.Size(144, 20);
			this.cbPlsSelectBackColor.TabIndex = 37;
			this.cbPlsSelectBackColor.SelectedIndexChanged += new System.EventHandler(this.OnColorListChange);
			//
			// lblPlsSelectBackColor
			//
			this.lblPlsSelectBackColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsSelectBackColor.Location = new System.Drawing.Point(8, 152);
			this.lblPlsSelectBackColor.Name = "lblPlsSelectBackColor";
			this.lblPlsSelectBackColor.Size = new System.Drawing.Size(112, 23);
			this.lblPlsSelectBackColor.TabIndex = 36;
			this.lblPlsSelectBackColor.Text = "選択項目背景色";
			this.lblPlsSelectBackColor.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsCloseBtnImage
			//
			this.cbPlsCloseBtnImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsCloseBtnImage.BackColor = System.Drawing.Color.Pink;
			this.cbPlsCloseBtnImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsCloseBtnImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsCloseBtnImage.EnabledAutoComplete = false;
			this.cbPlsCloseBtnImage.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsCloseBtnImage.Location = new System.Drawing.Point(128, 56);
			this.cbPlsCloseBtnImage.Name = "cbPlsCloseBtnImage";
			this.cbPlsCloseBtnImage.Size = new System.Drawing.Size(144, 20);
			this.cbPlsCloseBtnImage.TabIndex = 34;
			//
			// lblPlsCloseBtnImage
			//
			this.lblPlsCloseBtnImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsCloseBtnImage.Location = new System.Drawing.Point(8, 56);
			this.lblPlsCloseBtnImage.Name = "lblPlsCloseBtnImage";
			this.lblPlsCloseBtnImage.Size = new System.Drawing.Size(112, 23);
			this.lblPlsCloseBtnImage.TabIndex = 34;
			this.lblPlsCloseBtnImage.Text = "閉じるボタン画像";
			this.lblPlsCloseBtnImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cbPlsBackGroundImage
			//
			this.cbPlsBackGroundImage.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlsBackGroundImage.BackColor = System.Drawing.Color.Pink;
			this.cbPlsBackGroundImage.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlsBackGroundImage.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlsBackGroundImage.EnabledAutoComplete = false;
			this.cbPlsBackGroundImage.ForeColor = System.Drawing.Color.Blue;
			this.cbPlsBackGroundImage.Location = new System.Drawing.Point(128, 24);
			this.cbPlsBackGroundImage.Name = "cbPlsBackGroundImage";
			this.cbPlsBackGroundImage.Size = new System.Drawing.Size(144, 20);
			this.cbPlsBackGroundImage.TabIndex = 33;
			//
			// lblPlsBackGroundImage
			//
			this.lblPlsBackGroundImage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblPlsBackGroundImage.Location = new System.Drawing.Point(8, 24);
			this.lblPlsBackGroundImage.Name = "lblPlsBackGroundImage";
			this.lblPlsBackGroundImage.Size = new System.Drawing.Size(112, 23);
			this.lblPlsBackGroundImage.TabIndex = 32;
			this.lblPlsBackGroundImage.Text = "背景画像";
			this.lblPlsBackGroundImage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// EditorForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(602, 651);
			this.Controls.AddRange(new Control[] {
													 this.gpPlaylist,
													 this.gpControl,
													 this.txtName,
													 this.lblName});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "EditorForm";
			this.Text = "EvmeLio用スキンエディタ";
			this.Load += new System.EventHandler(this.EditorForm_Load);
			this.gpControl.ResumeLayout(false);
			this.gpPlaylist.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Main is marked STAThread, which Windows Forms and the folder browser dialog need;
			// the editor form runs as the application's message loop.
			Application.Run(new EditorForm());
		}

		/// <summary>
		/// Gets the skin manager instance used by LoadSkinFile and WriteSkinFile, and starts the
		/// folder browser in the application's own folder.
		/// </summary>
		private void EditorForm_Load(object sender, System.EventArgs e)
		{
			// スキンマネージャの取得
			_skinManager = LanlalorMediaSkinManager.GetInstance();

			// フォルダブラウザの初期設定
			fbDlg.SelectedPath = Application.StartupPath;
		}

		private void mnFileOpen_Click(object sender, System.EventArgs e)
		{
			fbDlg.Description = "Skin.xmlのあるフォルダを選択してください。";
			DialogResult ret = fbDlg.ShowDialog();

			// Any result other than Cancel counts as a choice, and the chosen folder is treated as
			// the skin folder.
			if(ret != DialogResult.Cancel)
			{
				LoadSkinFile(fbDlg.SelectedPath);
			}
		}

		private void mnFileSave_Click(object sender, System.EventArgs e)
		{

			// An empty path means no skin has been opened or saved since start or since New, so
			// Save behaves like Save As.
			if(txtName.Text == string.Empty)
			{
				ShowSaveDialog();
				return;
			}
			// txtName holds "<folder>\Skin.xml", so DirectoryName turns it back into the folder;
			// for example, "C:\Skins\Blue\Skin.xml" gives "C:\Skins\Blue".
			FileInfo fi = new FileInfo(txtName.Text);
			
			WriteSkinFile(fi.DirectoryName);
		}

		private void mnFileSaveAs_Click(object sender, System.EventArgs e)
		{
			ShowSaveDialog();
		}

		private void mnFileExit_Click(object sender, System.EventArgs e)
		{
			// Close is called first so the form's closing runs before the whole message loop is
			// stopped.
			this.Close();
			Application.Exit();
		}

		private void ShowSaveDialog()
		{
			fbDlg.Description = "Skin.xmlを保存するフォルダを選択してください。";
			DialogResult ret = fbDlg.ShowDialog();

			if(ret != DialogResult.Cancel)
			{
				// The write comes before the path update, so a later Save (Ctrl+S) goes to the
				// same folder.
				WriteSkinFile(fbDlg.SelectedPath);
				txtName.Text = fbDlg.SelectedPath + "\\Skin.xml";
			}
		}

		private void LoadColors()
		{
			// Builds a fresh list on every call, starting with an empty string so that "no colour"
			// can be chosen.
			_colorList = new ArrayList();
			_colorList.Add(string.Empty);
			PropertyInfo[] properties = typeof(System.Drawing.Color).GetProperties();
			foreach(PropertyInfo property in properties)
			{
				// A property is kept only if its name is longer than two characters, does not
				// contain "Is", and is not "Name" or "Transparent". For example, "Red" is kept,
				// while "R", "A" and "IsEmpty" are dropped.
				if(property.Name.Length > 2
					&& property.Name.IndexOf("Is") < 0 
					&& property.Name != "Name" 
					&& property.Name != "Transparent")
				{
					_colorList.Add(property.Name);
				}
			}
		}

		private void LoadSkinFile(string dirPath)
		{
			// Only the file names in the folder itself are listed, without paths or subfolders, so
			// each image setting can be matched to a file name.
			ArrayList list = new ArrayList();

			DirectoryInfo di = new DirectoryInfo(dirPath);
			foreach(FileInfo file in di.GetFiles())
			{
				list.Add(file.Name);
			}
			
			// The manager reads the settings for this folder. The returned item supplies the text
			// for every combo below.
			LanlalorMediaSkinItem item = _skinManager.GetSkinItem(dirPath);

			// This path is what Save later turns back into the folder, for example "C:\Skins\Blue"
			// becomes "C:\Skins\Blue\Skin.xml".
			txtName.Text = dirPath + "\\Skin.xml";

			
			// Each combo gets its own copy of the list. In Windows Forms, controls bound to the
			// same list object share one position, so picking a file in one combo would also
			// change the others.
			cbCtrlBackGround.DataSource = list.Clone();
			cbCtrlBackGround.Text = item.CtrlBackgroundImagePath;
			
			cbPlayBtnImage.DataSource = list.Clone();
			cbPlayBtnImage.Text = item.PlayBtnImagePath;

			cbStopBtnImage.DataSource = list.Clone();
			cbStopBtnImage.Text = item.StopBtnImagePath;

			cbPauseBtnImage.DataSource = list.Clone();
			cbPauseBtnImage.Text = item.PauseBtnImagePath;

			cbPrevBtnImage.DataSource = list.Clone();
			cbPrevBtnImage.Text = item.PrevBtnImagePath;

			cbNextBtnImage.DataSource = list.Clone();
			cbNextBtnImage.Text = item.NextBtnImagePath;

			cbFastPrevBtnImage.DataSource = list.Clone();
			cbFastPrevBtnImage.Text = item.FastPrevImagePath;

			cbFastForwardBtnImage.DataSource = list.Clone();
			cbFastForwardBtnImage.Text = item.FastForwardImagePath;

			cbPlaySpeedBtnImage.DataSource = list.Clone();
			cbPlaySpeedBtnImage.Text = item.PlaySpeedBtnImagePath;

			cbSettingBtnImage.DataSource = list.Clone();
			cbSettingBtnImage.Text = item.SettingBtnImagePath;

			cbDisplayBtnImage.DataSource = list.Clone();
			cbDisplayBtnImage.Text = item.DisplayBtnImagePath;

			cbPlaylistBtnImage.DataSource = list.Clone();
			cbPlaylistBtnImage.Text = item.PlayListBtnImagePath;

			cbOpenBtnImage.DataSource = list.Clone();
			cbOpenBtnImage.Text = item.OpenBtnImagePath;

			cbMiniBtnImage.DataSource = list.Clone();
			cbMiniBtnImage.Text = item.MiniBtnImagePath;

			cbCloseBtnImage.DataSource = list.Clone();
			cbCloseBtnImage.Text = item.CloseBtnImagePath;

			// The colour combos get no DataSource here; only their text is set from the item.
			cbBarColor.Text = item.BarColor;
			cbTrackBarColor.Text = item.TrackBarColor;
			cbDropDownBackColor.Text = item.DropDownBackColor;
			cbDropDownForeColor.Text = item.DropDownForeColor;

			cbPlsBackGroundImage.DataSource = list.Clone();
			cbPlsBackGroundImage.Text = item.PlsBackgroundImagePath;

			cbPlsCloseBtnImage.DataSource = list.Clone();
			cbPlsCloseBtnImage.Text = item.PlsCloseBtnImagePath;
			cbPlsBackgroundColor.Text = item.PlsBackgroundColor;
			cbPlsForeColor.Text = item.PlsForeColor;
			cbPlsSelectBackColor.Text = item.PlsSelectBackColor;
			cbPlsSelectForeColor.Text = item.PlsSelectForeColor;
			cbPlsStrongBackColor.Text = item.PlsStrongBackColor;
			cbPlsStrongForeColor.Text = item.PlsStrongForeColor;
			cbPlsBtnBackStartColor.Text = item.PlsBtnBackStartColor;
			cbPlsBtnBackEndColor.Text = item.PlsBtnBackEndColor;
			cbPlsBtnForeColor.Text = item.PlsBtnForeColor;			
		}

		private void WriteSkinFile(string dirPath)
		{
			// A new item is built each time, so any setting whose combo is empty keeps the new
			// item's default instead of an earlier value.
			LanlalorMediaSkinItem item = new LanlalorMediaSkinItem();
			DirectoryInfo di = new DirectoryInfo(dirPath);
			
			// The skin's name is the folder's last segment; for "C:\Skins\Blue" it is "Blue".
			item.Name = di.Name;
			
			// Each field is copied only when its combo text is non-empty. The same test repeats
			// for every image and colour below.
			if(cbCtrlBackGround.Text != string.Empty) item.CtrlBackgroundImagePath = cbCtrlBackGround.Text;
		
			if(cbPlayBtnImage.Text != string.Empty) item.PlayBtnImagePath = cbPlayBtnImage.Text;

			if(cbStopBtnImage.Text != string.Empty) item.StopBtnImagePath = cbStopBtnImage.Text;

			if(cbPauseBtnImage.Text != string.Empty) item.PauseBtnImagePath = cbPauseBtnImage.Text;

			if(cbPrevBtnImage.Text != string.Empty) item.PrevBtnImagePath = cbPrevBtnImage.Text;

			if(cbNextBtnImage.Text != string.Empty) item.NextBtnImagePath = cbNextBtnImage.Text;

			if(cbFastPrevBtnImage.Text != string.Empty) item.FastPrevImagePath = cbFastPrevBtnImage.Text;

			if(cbFastForwardBtnImage.Text != string.Empty) item.FastForwardImagePath = cbFastForwardBtnImage.Text;

			if(cbPlaySpeedBtnImage.Text != string.Empty) item.PlaySpeedBtnImagePath = cbPlaySpeedBtnImage.Text;

			if(cbSettingBtnImage.Text != string.Empty) item.SettingBtnImagePath = cbSettingBtnImage.Text;

			if(cbDisplayBtnImage.Text != string.Empty) item.DisplayBtnImagePath = cbDisplayBtnImage.Text;

			if(cbPlaylistBtnImage.Text != string.Empty) item.PlayListBtnImagePath = cbPlaylistBtnImage.Text;

			if(cbOpenBtnImage.Text != string.Empty) item.OpenBtnImagePath = cbOpenBtnImage.Text;
			
			if(cbMiniBtnImage.Text != string.Empty) item.MiniBtnImagePath = cbMiniBtnImage.Text;

			if(cbCloseBtnImage.Text != string.Empty) item.CloseBtnImagePath = cbCloseBtnImage.Text;

			if(cbBarColor.Text != string.Empty) item.BarColor = cbBarColor.Text;
			
			if(cbTrackBarColor.Text != string.Empty) item.TrackBarColor = cbTrackBarColor.Text;

			if(cbDropDownBackColor.Text != string.Empty) item.DropDownBackColor = cbDropDownBackColor.Text;

			if(cbDropDownForeColor.Text != string.Empty) item.DropDownForeColor = cbDropDownForeColor.Text;

			if(cbPlsBackGroundImage.Text != string.Empty) item.PlsBackgroundImagePath = cbPlsBackGroundImage.Text;

			if(cbPlsCloseBtnImage.Text != string.Empty) item.PlsCloseBtnImagePath = cbPlsCloseBtnImage.Text;
			if(cbPlsBackgroundColor.Text != string.Empty) item.PlsBackgroundColor = cbPlsBackgroundColor.Text;
			if(cbPlsForeColor.Text != string.Empty) item.PlsForeColor = cbPlsForeColor.Text;
			if(cbPlsSelectBackColor.Text != string.Empty) item.PlsSelectBackColor = cbPlsSelectBackColor.Text;
			if(cbPlsSelectForeColor.Text != string.Empty) item.PlsSelectForeColor = cbPlsSelectForeColor.Text;
			if(cbPlsStrongBackColor.Text != string.Empty) item.PlsStrongBackColor = cbPlsStrongBackColor.Text;
			if(cbPlsStrongForeColor.Text != string.Empty) item.PlsStrongForeColor = cbPlsStrongForeColor.Text;
			if(cbPlsBtnBackStartColor.Text != string.Empty) item.PlsBtnBackStartColor = cbPlsBtnBackStartColor.Text;
			if(cbPlsBtnBackEndColor.Text != string.Empty) item.PlsBtnBackEndColor = cbPlsBtnBackEndColor.Text;
			if(cbPlsBtnForeColor.Text != string.Empty) item.PlsBtnForeColor = cbPlsBtnForeColor.Text;

			// The manager writes the completed item into the chosen folder.
			_skinManager.WriteSkinItem(dirPath,item);
		}

		private void mnNew_Click(object sender, System.EventArgs e)
		{
			// Clearing the path makes the next Save ask for a folder.
			txtName.Text = string.Empty;

			foreach(Control ct in gpControl.Controls)
			{
				if(ct is LanlalorFlatComboBox)
				{
					ct.Text = string.Empty;
					((LanlalorFlatComboBox)ct).SelectedIndex = -1;

					// Only DropDown-style boxes lose their file list. DropDownList boxes keep
					// their items and are only deselected.
					if(((LanlalorFlatComboBox)ct).DropDownStyle == ComboBoxStyle.DropDown)
					{
						((LanlalorFlatComboBox)ct).DataSource = null;
					}
				}
			}

			// The playlist group is reset the same way as the controller group.
			foreach(Control ct in gpPlaylist.Controls)
			{
				if(ct is LanlalorFlatComboBox)
				{
					ct.Text = string.Empty;
					((LanlalorFlatComboBox)ct).SelectedIndex = -1;
					if(((LanlalorFlatComboBox)ct).DropDownStyle == ComboBoxStyle.DropDown)
					{
						((LanlalorFlatComboBox)ct).DataSource = null;
					}
				}
			}
		}

		private void OnColorListChange(object sender, System.EventArgs e)
		{
		}

		private void mnHelp_Click(object sender, System.EventArgs e)
		{
			// Any exception from showing help is caught and ignored, so clicking the menu does not
			// end the editor with an error.
			try
			{	
				// Opens the help file's keyword index at the entry for creating skins.
				Help.ShowHelp(this,HELP_FILE,HelpNavigator.KeywordIndex,"スキンの作成方法");
			}
			catch(Exception)
			{
			}
		}

		private void mnVersion_Click(object sender, System.EventArgs e)
		{
			// The version window is shown modally and disposed afterwards, because a form shown
			// with ShowDialog is not disposed when it closes.
			VersionForm form = new VersionForm();
			form.ShowDialog();
			form.Dispose();

		}
	}
}
