/*
 * Provides the borderless, skinned control panel of a media player that drives the Windows Media
 * Player COM object through the shared MediaController returned by GetController. Button
 * mouse-down handlers call the public media methods (Play, Stop, Pause, seek, next and previous),
 * and each of these acts on _controller.MediaPlayer and swallows any exception. A 30 ms timer
 * polls the play state to move the progress bar, refresh the time label, and apply loop-one and
 * A-B playlist repeat. Opening a file plays it and fills the sorted drop-down with the playable
 * files from its folder; _selDirectory links those bare names back to full paths. Skins replace
 * the button images, bar colours and painted background, SaveLock and SaveUnLock disable
 * conflicting controls, and strings received through WM_COPYDATA are passed on to the main form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Runtime.InteropServices;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.EvmeLio.Skin;
using LANLALOR.EvmeLio.ShellExt;
using DialogResult = System.Windows.Forms.DialogResult;

namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// ControlForm の概要の説明です。
	/// </summary>
	public class ControlForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// ControlForm表示サイズ(横)
		/// </summary>
		public const int WIDTH = 350;

		/// <summary>
		/// ControlForm表示サイズ(縦)
		/// </summary>
		public const int HEIGHT = 120;

		/// <summary>
		/// Item-info attribute name that SetTitle passes to getItemInfo to read the author of the
		/// current media.
		/// </summary>
		private const string AUTHOR = "Author";

		/// <summary>
		///  MediaControlerのインスタンス
		/// </summary>
		private MediaController _controller = null;

		private PictureButton closeBtn;
		private PictureButton miniBtn;
		private PictureButton playBtn;
		private BallonToolTip ballonToolTip;
		private PictureButton stopBtn;
		private PictureButton pauseBtn;

		/// <summary>
		/// Public so other code can read or set it. Each timer tick resets Maximum to the media
		/// duration in whole seconds, so Value is a playback position in seconds.
		/// </summary>
		public LanlalorColorTrackBar progressBar;
		private System.Windows.Forms.Timer playTimer;

		/// <summary>
		/// Range 0 to 100. Its Scroll handler copies Value straight into the player volume.
		/// </summary>
		public LanlalorColorTrackBar volumeBar;
		private PictureButton openBtn;
		public System.Windows.Forms.OpenFileDialog openFileDialog;
		private PictureButton fastPrevBtn;
		private PictureButton nextBtn;
		private PictureButton prevBtn;
		private PictureButton fastForwardBtn;
		private PictureButton settingBtn;
		private PictureButton playSpeedBtn;
		private LanlalorFlatComboBox cbName;
		/// <summary>
		/// Painted stretched to WIDTH×HEIGHT in OnPaintBackground. LoadDefaultSkin and LoadSkin
		/// replace it, and the constructor sizes the form from it.
		/// </summary>
		private System.Drawing.Image _backGroundImage;
		private System.Windows.Forms.Label lblTimeCount;
		private System.Windows.Forms.ContextMenu contextOpen;
		private LANLALOR.WCL.LanlalorImageMenuItem mnOpen;
		private LANLALOR.WCL.LanlalorImageMenuItem mnUrlOpen;
		private PictureButton playListBtn;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ContextMenu contextVolume;
		private LANLALOR.WCL.LanlalorImageMenuItem mnVolumeUp;
		private LANLALOR.WCL.LanlalorImageMenuItem mnVolumeDown;
		private LANLALOR.WCL.LanlalorImageMenuItem mnMute;
		private System.Windows.Forms.ContextMenu contextDrop;
		private LanlalorImageMenuItem mnTransfer;
		private PictureButton displayBtn;
		private LanlalorImageMenuItem mnAddFavorite;
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Folder of the last file opened through FileOpenWithSetDirectory. cbName holds only file
		/// names, which are joined to this to rebuild full paths; it is null until a file has been
		/// opened.
		/// </summary>
		private string _selDirectory = null;

		// 倍速モードの状態を管理するフラグ
		private bool _isSpeedChange = false;

		/// <summary>
		/// ファイルダイアログ表示フラグ
		/// </summary>
		private bool _isOfDlgShow = false;

		/// <summary>
		/// DropDownの変更ｲﾍﾞﾝﾄ対応フラグ
		/// </summary>
		private bool _enabledCbNameSelectedIndexChangeEvent = true;
		/// <summary>
		/// Removed from the open menu in ControlForm_Load when no CD drive exists; otherwise it
		/// gets one child item per drive.
		/// </summary>
		private LanlalorImageMenuItem mnCdPlay;

		public ControlForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// The controller and its MainForm must already exist, because the next lines read the
			// main form's icon and context menu.
			_controller = MediaController.GetController();

			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			// The default background comes from an embedded manifest resource stream, not from the
			// designer .resx.
			_backGroundImage = new Bitmap(assembly.GetManifestResourceStream("LANLALOR.EvmeLio.Image.BackGround.png"));
			// The main form's icon is cloned, so this form holds its own Icon instance.
			this.Icon = (System.Drawing.Icon)_controller.MainForm.Icon.Clone();

			// ダブルバッファ有効
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			// The form size follows the background bitmap, while painting always stretches that
			// bitmap to the WIDTH×HEIGHT constants.
			this.Size = _backGroundImage.Size;
			this.ContextMenu = _controller.MainForm.contextMenu;

			// Shows the product version until SetTitle replaces it with the media title.
			lblTitle.Text = @"EvmeLio Ver" + System.Windows.Forms.Application.ProductVersion;
			// Wheel scrolling is hooked up here, outside the designer code, and changes the volume
			// in ControlForm_MouseWheel.
			this.MouseWheel += new MouseEventHandler(ControlForm_MouseWheel);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container holds the balloon tooltip, the play timer and the tooltip,
			// so disposing it also stops the timer ticks.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlForm));
			this.closeBtn = new PictureButton();
			this.miniBtn = new PictureButton();
			this.playBtn = new PictureButton();
			this.ballonToolTip = new LANLALOR.WCL.BallonToolTip(this.components);
			this.stopBtn = new PictureButton();
			this.pauseBtn = new PictureButton();
			this.volumeBar = new LANLALOR.WCL.LanlalorColorTrackBar();
			this.openBtn = new PictureButton();
			this.fastPrevBtn = new PictureButton();
			this.fastForwardBtn = new PictureButton();
			this.nextBtn = new PictureButton();
			this.prevBtn = new PictureButton();
			this.settingBtn = new PictureButton();
			this.playSpeedBtn = new PictureButton();
			this.playListBtn = new PictureButton();
			this.displayBtn = new PictureButton();
			this.progressBar = new LANLALOR.WCL.LanlalorColorTrackBar();
			this.playTimer = new System.Windows.Forms.Timer(this.components);
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.cbName = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.contextDrop = new System.Windows.Forms.ContextMenu();
			this.mnTransfer = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnAddFavorite = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.lblTimeCount = new System.Windows.Forms.Label();
			this.contextOpen = new System.Windows.Forms.ContextMenu();
			this.mnOpen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnUrlOpen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnCdPlay = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.lblTitle = new System.Windows.Forms.Label();
			this.contextVolume = new System.Windows.Forms.ContextMenu();
			this.mnVolumeUp = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnVolumeDown = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnMute = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// closeBtn
			// 
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.Image = ((System.Drawing.Image)(resources.GetObject("closeBtn.Image")));
			this.closeBtn.Location = new System.Drawing.Point(322, 6);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(25, 25);
			this.closeBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.closeBtn.TabIndex = 0;
			this.closeBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.closeBtn, "閉じる");
			this.closeBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.closeBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// miniBtn
			// 
			this.miniBtn.BackColor = System.Drawing.Color.Transparent;
			this.miniBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.miniBtn.Image = ((System.Drawing.Image)(resources.GetObject("miniBtn.Image")));
			this.miniBtn.Location = new System.Drawing.Point(297, 6);
			this.miniBtn.Name = "miniBtn";
			this.miniBtn.Size = new System.Drawing.Size(25, 25);
			this.miniBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.miniBtn.TabIndex = 1;
			this.miniBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.miniBtn, "最小化");
			this.miniBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.miniBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.miniBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.miniBtn_MouseDown);
			// 
			// playBtn
			// 
			this.playBtn.BackColor = System.Drawing.Color.Transparent;
			this.playBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.playBtn.Image = ((System.Drawing.Image)(resources.GetObject("playBtn.Image")));
			this.playBtn.Location = new System.Drawing.Point(8, 68);
			this.playBtn.Name = "playBtn";
			this.playBtn.Size = new System.Drawing.Size(40, 35);
			this.playBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.playBtn.TabIndex = 2;
			this.playBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.playBtn, "再生");
			this.playBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.playBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.playBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.playBtn_MouseDown);
			// 
			// stopBtn
			// 
			this.stopBtn.BackColor = System.Drawing.Color.Transparent;
			this.stopBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.stopBtn.Image = ((System.Drawing.Image)(resources.GetObject("stopBtn.Image")));
			this.stopBtn.Location = new System.Drawing.Point(54, 77);
			this.stopBtn.Name = "stopBtn";
			this.stopBtn.Size = new System.Drawing.Size(30, 26);
			this.stopBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.stopBtn.TabIndex = 3;
			this.stopBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.stopBtn, "停止");
			this.stopBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.stopBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.stopBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.stopBtn_MouseDown);
			// 
			// pauseBtn
			// 
			this.pauseBtn.BackColor = System.Drawing.Color.Transparent;
			this.pauseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pauseBtn.Image = ((System.Drawing.Image)(resources.GetObject("pauseBtn.Image")));
			this.pauseBtn.Location = new System.Drawing.Point(89, 77);
			this.pauseBtn.Name = "pauseBtn";
			this.pauseBtn.Size = new System.Drawing.Size(30, 26);
			this.pauseBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pauseBtn.TabIndex = 4;
			this.pauseBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.pauseBtn, "一時停止");
			this.pauseBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.pauseBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.pauseBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pauseBtn_MouseDown);
			// 
			// volumeBar
			// 
			this.volumeBar.BarBorderColor = System.Drawing.Color.Silver;
			this.volumeBar.BarColor = System.Drawing.Color.LightPink;
			this.volumeBar.BarOrientation = LANLALOR.WCL.Orientations.Vertical;
			this.volumeBar.ControlCornerStyle = LANLALOR.WCL.CornerStyles.Slim;
			this.volumeBar.Location = new System.Drawing.Point(330, 40);
			this.volumeBar.Maximum = 100;
			this.volumeBar.MaximumValueSide = LANLALOR.WCL.Poles.Northeast;
			this.volumeBar.Minimum = 0;
			this.volumeBar.Name = "volumeBar";
			this.volumeBar.Size = new System.Drawing.Size(16, 56);
			this.volumeBar.TabIndex = 5;
			this.ballonToolTip.SetToolTip(this.volumeBar, "ボリューム");
			this.volumeBar.TrackerBorderColor = System.Drawing.Color.Black;
			this.volumeBar.TrackerColor = System.Drawing.Color.Pink;
			this.volumeBar.TrackerSize = 10;
			this.volumeBar.Value = 100;
			this.volumeBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumeBar_MouseDown);
			this.volumeBar.Scroll += new LANLALOR.WCL.LanlalorColorTrackBar.ScrollEventHandler(this.volumeBar_Scroll);
			// 
			// openBtn
			// 
			this.openBtn.BackColor = System.Drawing.Color.Transparent;
			this.openBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.openBtn.Image = ((System.Drawing.Image)(resources.GetObject("openBtn.Image")));
			this.openBtn.Location = new System.Drawing.Point(294, 44);
			this.openBtn.Name = "openBtn";
			this.openBtn.Size = new System.Drawing.Size(35, 35);
			this.openBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.openBtn.TabIndex = 8;
			this.openBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.openBtn, "開く");
			this.openBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.openBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.openBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.openBtn_MouseDown);
			// 
			// fastPrevBtn
			// 
			this.fastPrevBtn.BackColor = System.Drawing.Color.Transparent;
			this.fastPrevBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.fastPrevBtn.Image = ((System.Drawing.Image)(resources.GetObject("fastPrevBtn.Image")));
			this.fastPrevBtn.Location = new System.Drawing.Point(236, 79);
			this.fastPrevBtn.Name = "fastPrevBtn";
			this.fastPrevBtn.Size = new System.Drawing.Size(26, 24);
			this.fastPrevBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.fastPrevBtn.TabIndex = 9;
			this.fastPrevBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.fastPrevBtn, "巻き戻し");
			this.fastPrevBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.fastPrevBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.fastPrevBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fastPrevBtn_MouseDown);
			// 
			// fastForwardBtn
			// 
			this.fastForwardBtn.BackColor = System.Drawing.Color.Transparent;
			this.fastForwardBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.fastForwardBtn.Image = ((System.Drawing.Image)(resources.GetObject("fastForwardBtn.Image")));
			this.fastForwardBtn.Location = new System.Drawing.Point(264, 79);
			this.fastForwardBtn.Name = "fastForwardBtn";
			this.fastForwardBtn.Size = new System.Drawing.Size(26, 24);
			this.fastForwardBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.fastForwardBtn.TabIndex = 10;
			this.fastForwardBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.fastForwardBtn, "早送り");
			this.fastForwardBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.fastForwardBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.fastForwardBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fastForwardBtn_MouseDown);
			// 
			// nextBtn
			// 
			this.nextBtn.BackColor = System.Drawing.Color.Transparent;
			this.nextBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nextBtn.Image = ((System.Drawing.Image)(resources.GetObject("nextBtn.Image")));
			this.nextBtn.Location = new System.Drawing.Point(164, 79);
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.Size = new System.Drawing.Size(26, 24);
			this.nextBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.nextBtn.TabIndex = 12;
			this.nextBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.nextBtn, "次へ");
			this.nextBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.nextBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.nextBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// prevBtn
			// 
			this.prevBtn.BackColor = System.Drawing.Color.Transparent;
			this.prevBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prevBtn.Image = ((System.Drawing.Image)(resources.GetObject("prevBtn.Image")));
			this.prevBtn.Location = new System.Drawing.Point(136, 79);
			this.prevBtn.Name = "prevBtn";
			this.prevBtn.Size = new System.Drawing.Size(26, 24);
			this.prevBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.prevBtn.TabIndex = 11;
			this.prevBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.prevBtn, "前へ");
			this.prevBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.prevBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.prevBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prevBtn_MouseDown);
			// 
			// settingBtn
			// 
			this.settingBtn.BackColor = System.Drawing.Color.Transparent;
			this.settingBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.settingBtn.Image = ((System.Drawing.Image)(resources.GetObject("settingBtn.Image")));
			this.settingBtn.Location = new System.Drawing.Point(200, 53);
			this.settingBtn.Name = "settingBtn";
			this.settingBtn.Size = new System.Drawing.Size(26, 24);
			this.settingBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.settingBtn.TabIndex = 15;
			this.settingBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.settingBtn, "設定");
			this.settingBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.settingBtn_MouseDown);
			// 
			// playSpeedBtn
			// 
			this.playSpeedBtn.BackColor = System.Drawing.Color.Transparent;
			this.playSpeedBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.playSpeedBtn.Image = ((System.Drawing.Image)(resources.GetObject("playSpeedBtn.Image")));
			this.playSpeedBtn.Location = new System.Drawing.Point(297, 79);
			this.playSpeedBtn.Name = "playSpeedBtn";
			this.playSpeedBtn.Size = new System.Drawing.Size(26, 24);
			this.playSpeedBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.playSpeedBtn.TabIndex = 16;
			this.playSpeedBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.playSpeedBtn, "倍速モード切替");
			this.playSpeedBtn.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.playSpeedBtn.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.playSpeedBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.playSpeedBtn_MouseDown);
			// 
			// playListBtn
			// 
			this.playListBtn.BackColor = System.Drawing.Color.Transparent;
			this.playListBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.playListBtn.Image = ((System.Drawing.Image)(resources.GetObject("playListBtn.Image")));
			this.playListBtn.Location = new System.Drawing.Point(264, 53);
			this.playListBtn.Name = "playListBtn";
			this.playListBtn.Size = new System.Drawing.Size(26, 24);
			this.playListBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.playListBtn.TabIndex = 17;
			this.playListBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.playListBtn, "プレイリスト");
			this.playListBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.playListBtn_MouseDown);
			// 
			// displayBtn
			// 
			this.displayBtn.BackColor = System.Drawing.Color.Transparent;
			this.displayBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.displayBtn.Image = ((System.Drawing.Image)(resources.GetObject("displayBtn.Image")));
			this.displayBtn.Location = new System.Drawing.Point(236, 53);
			this.displayBtn.Name = "displayBtn";
			this.displayBtn.Size = new System.Drawing.Size(26, 24);
			this.displayBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.displayBtn.TabIndex = 19;
			this.displayBtn.TabStop = false;
			this.ballonToolTip.SetToolTip(this.displayBtn, "ディスプレイ");
			this.displayBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.displayBtn_MouseDown);
			// 
			// progressBar
			// 
			this.progressBar.BarBorderColor = System.Drawing.Color.Silver;
			this.progressBar.BarColor = System.Drawing.Color.Pink;
			this.progressBar.BarOrientation = LANLALOR.WCL.Orientations.Horizontal;
			this.progressBar.ControlCornerStyle = LANLALOR.WCL.CornerStyles.Slim;
			this.progressBar.Location = new System.Drawing.Point(7, 104);
			this.progressBar.Maximum = 1000;
			this.progressBar.MaximumValueSide = LANLALOR.WCL.Poles.Southwest;
			this.progressBar.Minimum = 0;
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(336, 12);
			this.progressBar.TabIndex = 6;
			this.progressBar.TrackerBorderColor = System.Drawing.Color.Black;
			this.progressBar.TrackerColor = System.Drawing.Color.Red;
			this.progressBar.TrackerSize = 10;
			this.progressBar.Value = 0;
			this.progressBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.progressBar_MouseUp);
			this.progressBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.progressBar_MouseMove);
			this.progressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.progressBar_MouseDown);
			// 
			// playTimer
			// 
			this.playTimer.Enabled = true;
			this.playTimer.Interval = 30;
			this.playTimer.Tick += new System.EventHandler(this.playTimer_Tick);
			// 
			// openFileDialog
			// 
			this.openFileDialog.RestoreDirectory = true;
			this.openFileDialog.Title = "ファイルを開く";
            // 
            // cbName
            // 
            this.cbName.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLHISTORY | LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLMRU;
            this.cbName.BackColor = System.Drawing.Color.Pink;
            this.cbName.DropDownButtonBackColor = System.Drawing.Color.Pink;
            this.cbName.DropDownButtonForeColor = System.Drawing.Color.Blue;
            this.cbName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbName.EnabledAutoComplete = false;
            this.cbName.EnabledGradient = true;
            this.cbName.EnabledHoverPaint = true;
            this.cbName.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cbName.ForeColor = System.Drawing.Color.Blue;
            this.cbName.ItemHeight = 11;
            this.cbName.Location = new System.Drawing.Point(10, 4);
            this.cbName.MaxDropDownItems = 12;
            this.cbName.Name = "cbName";
            this.cbName.Size = new System.Drawing.Size(279, 19);
            this.cbName.Sorted = true;
            this.cbName.TabIndex = 13;
            this.cbName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cbName_MouseDown);
            this.cbName.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
            this.cbName.SelectedIndexChanged += new System.EventHandler(this.cbName_SelectedIndexChanged);
            this.cbName.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
            // 
			// contextDrop
			// 
			this.contextDrop.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnTransfer,
            this.mnAddFavorite});
			// 
			// mnTransfer
			// 
			this.mnTransfer.Icon = null;
			this.mnTransfer.Image = null;
			this.mnTransfer.Index = 0;
			this.mnTransfer.OwnerDraw = true;
			this.mnTransfer.ShortCutKey = "";
			this.mnTransfer.Tag = null;
			this.mnTransfer.Text = "プレイリストに転送する(&T)";
			this.mnTransfer.TopLevel = false;
			this.mnTransfer.Click += new System.EventHandler(this.mnTransfer_Click);
			// 
			// mnAddFavorite
			// 
			this.mnAddFavorite.Icon = null;
			this.mnAddFavorite.Image = null;
			this.mnAddFavorite.Index = 1;
			this.mnAddFavorite.OwnerDraw = true;
			this.mnAddFavorite.ShortCutKey = "";
			this.mnAddFavorite.Tag = null;
			this.mnAddFavorite.Text = "このフォルダをお気に入りに追加する(&F)";
			this.mnAddFavorite.TopLevel = false;
			this.mnAddFavorite.Click += new System.EventHandler(this.mnAddFavorite_Click);
			// 
			// lblTimeCount
			// 
			this.lblTimeCount.BackColor = System.Drawing.Color.Transparent;
			this.lblTimeCount.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblTimeCount.Location = new System.Drawing.Point(8, 56);
			this.lblTimeCount.Name = "lblTimeCount";
			this.lblTimeCount.Size = new System.Drawing.Size(144, 12);
			this.lblTimeCount.TabIndex = 14;
			this.lblTimeCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTimeCount.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.lblTimeCount.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.lblTimeCount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlForm_MouseDown);
			// 
			// contextOpen
			// 
			this.contextOpen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnOpen,
            this.mnUrlOpen,
            this.mnCdPlay});
			// 
			// mnOpen
			// 
			this.mnOpen.DefaultItem = true;
			this.mnOpen.Icon = null;
			this.mnOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnOpen.Image")));
			this.mnOpen.Index = 0;
			this.mnOpen.OwnerDraw = true;
			this.mnOpen.ShortCutKey = "Ctrl+O";
			this.mnOpen.Tag = null;
			this.mnOpen.Text = "ファイルを開く(&O)";
			this.mnOpen.TopLevel = false;
			this.mnOpen.Click += new System.EventHandler(this.mnOpen_Click);
			// 
			// mnUrlOpen
			// 
			this.mnUrlOpen.Icon = null;
			this.mnUrlOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnUrlOpen.Image")));
			this.mnUrlOpen.Index = 1;
			this.mnUrlOpen.OwnerDraw = true;
			this.mnUrlOpen.ShortCutKey = "Ctrl+U";
			this.mnUrlOpen.Tag = null;
			this.mnUrlOpen.Text = "URLを開く(&U)";
			this.mnUrlOpen.TopLevel = false;
			this.mnUrlOpen.Click += new System.EventHandler(this.mnUrlOpen_Click);
			// 
			// mnCdPlay
			// 
			this.mnCdPlay.Icon = null;
			this.mnCdPlay.Image = ((System.Drawing.Image)(resources.GetObject("mnCdPlay.Image")));
			this.mnCdPlay.Index = 2;
			this.mnCdPlay.OwnerDraw = true;
			this.mnCdPlay.ShortCutKey = "";
			this.mnCdPlay.Tag = null;
			this.mnCdPlay.Text = "CD・DVDの再生(&C)";
			this.mnCdPlay.TopLevel = false;
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblTitle.Location = new System.Drawing.Point(8, 29);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(280, 25);
			this.lblTitle.TabIndex = 18;
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTitle.UseMnemonic = false;
			this.lblTitle.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.lblTitle.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlForm_MouseDown);
			// 
			// contextVolume
			// 
			this.contextVolume.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnVolumeUp,
            this.mnVolumeDown,
            this.mnMute});
			this.contextVolume.Popup += new System.EventHandler(this.contextVolume_Popup);
			// 
			// mnVolumeUp
			// 
			this.mnVolumeUp.Icon = null;
			this.mnVolumeUp.Image = null;
			this.mnVolumeUp.Index = 0;
			this.mnVolumeUp.OwnerDraw = true;
			this.mnVolumeUp.ShortCutKey = "";
			this.mnVolumeUp.Tag = null;
			this.mnVolumeUp.Text = "音量を上げる(&U)";
			this.mnVolumeUp.TopLevel = false;
			this.mnVolumeUp.Click += new System.EventHandler(this.mnVolumeUp_Click);
			// 
			// mnVolumeDown
			// 
			this.mnVolumeDown.Icon = null;
			this.mnVolumeDown.Image = null;
			this.mnVolumeDown.Index = 1;
			this.mnVolumeDown.OwnerDraw = true;
			this.mnVolumeDown.ShortCutKey = "";
			this.mnVolumeDown.Tag = null;
			this.mnVolumeDown.Text = "音量を下げる(&D)";
			this.mnVolumeDown.TopLevel = false;
			this.mnVolumeDown.Click += new System.EventHandler(this.mnVolumeDown_Click);
			// 
			// mnMute
			// 
			this.mnMute.Icon = null;
			this.mnMute.Image = null;
			this.mnMute.Index = 2;
			this.mnMute.OwnerDraw = true;
			this.mnMute.ShortCutKey = "";
			this.mnMute.Tag = null;
			this.mnMute.Text = "ミュート(&M)";
			this.mnMute.TopLevel = false;
			this.mnMute.Click += new System.EventHandler(this.mnMute_Click);
			// 
			// ControlForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Red;
			this.ClientSize = new System.Drawing.Size(350, 120);
			this.Controls.Add(this.displayBtn);
			this.Controls.Add(this.playListBtn);
			this.Controls.Add(this.settingBtn);
			this.Controls.Add(this.lblTimeCount);
			this.Controls.Add(this.cbName);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.nextBtn);
			this.Controls.Add(this.prevBtn);
			this.Controls.Add(this.fastForwardBtn);
			this.Controls.Add(this.fastPrevBtn);
			this.Controls.Add(this.openBtn);
			this.Controls.Add(this.volumeBar);
			this.Controls.Add(this.pauseBtn);
			this.Controls.Add(this.stopBtn);
			this.Controls.Add(this.playBtn);
			this.Controls.Add(this.miniBtn);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.playSpeedBtn);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "ControlForm";
			this.Opacity = 0.99;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "EvmeLio";
			this.TransparencyKey = System.Drawing.Color.Red;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlForm_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlForm_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ControlForm_Closing);
			this.Load += new System.EventHandler(this.ControlForm_Load);
			this.Move += new System.EventHandler(this.ControlForm_Move);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragDrop);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ControlForm_MouseMove);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlForm_DragEnter);
			this.ResumeLayout(false);

		}
		#endregion
		#region メディア操作
		/// <summary>
		/// ファイルを開き、フォルダをメディア一覧に追加
		/// </summary>
		/// <param name="filePath"></param>
		public void FileOpenWithSetDirectory(string filePath)
		{
			// A folder is handed to the playlist form as a one-item range and leaves current
			// playback untouched.
			if (Directory.Exists(filePath))
			{
				_controller.PlayListForm.FileAddRange(new string[]{filePath});
				return;
			}
			// The extension is upper-cased before comparing, so "list.hpl" and "LIST.HPL" both go
			// to the playlist loader instead of the player.
			if (".HPL" == Path.GetExtension(filePath).ToUpper())
			{
				MediaHelper.LoadLanlalorMediaPlaylist(filePath);
				return;
			}

			// Stopping first rewinds the player and clears the progress bar before the new URL is
			// assigned.
			this.Stop();
			_controller.MediaPlayer.URL = filePath;

			
			// Makes the next cbName selection-change event a no-op. The handler re-arms the flag
			// the first time it fires while the flag is false, so exactly one event is swallowed
			// and refilling the list does not restart playback.
			_enabledCbNameSelectedIndexChangeEvent = false;
			DateTimeUtility.WaitTime(1500);
			this.cbName.Items.Clear();

			// The folder of the opened file becomes the base path for every later selection,
			// transfer or favourite taken from cbName.
			this._selDirectory = Path.GetDirectoryName(filePath);
			try
			{
				// Any failure while listing or filling lands in the empty catch below and leaves
				// cbName empty or partly filled.
				LanlalorFileSystemEntry entry = LanlalorDirectory.GetFileEntries(this._selDirectory);
				foreach (string f in entry.Files)
				{
					string ext = Path.GetExtension(f).ToLower();
					// Extensions are lower-cased before the lookup, so "A.MP3" matches only if
					// ".mp3" is in CANOPEN_EXT.
					if (Array.IndexOf(ViewConst.CANOPEN_EXT, ext) >= 0)
					{
						// Only the bare name is stored. Because cbName is Sorted, the items end up
						// in alphabetical order, not directory order.
						cbName.Items.Add(Path.GetFileName(f));
						DateTimeUtility.WaitTime(10);
					}
				}

				// In a DropDownList, setting Text selects the matching item, which marks the
				// opened file in the list.
				cbName.Text = Path.GetFileName(filePath);
				
				// Makes the balloon tooltip show the selected name.
				this.ballonToolTip.SetToolTip(this.cbName, this.cbName.Text);
			}
			catch {}
		}

		/// <summary>
		/// メディア再生
		/// </summary>
		public void Play()
		{
			// Does nothing when the player is neither paused nor backed by a non-empty playlist.
			// Errors are swallowed.
			try
			{
				// 一時停止？
				if (_controller.MediaPlayer.playState == WMPLib.WMPPlayState.wmppsPaused)
				{
					// Resumes from the paused position instead of restarting.
					_controller.MediaPlayer.Ctlcontrols.play();
				}
				// プレイリストからの再生
				else if (_controller.PlayListForm.PlayListControl.Items.Count > 0)
				{
					// The playlist form decides which item to start.
					_controller.PlayListForm.PlayItem();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// メディア停止
		/// </summary>
		public void Stop()
		{
			try
			{
				// Stop is followed by an explicit rewind to 0 and a reset of the bar, so the label
				// reads "start / duration" right away.
				this._controller.MediaPlayer.Ctlcontrols.stop();
				_controller.MediaPlayer.Ctlcontrols.currentPosition = 0;
				progressBar.Value = 0;
				// Reads currentPosition, which is now 0.
				SetTimeLabel();
				this.Refresh();
				_controller.DisplayForm.Refresh();
				// Forces a full collection and blocks until finalizers have run, so Stop can hold
				// the UI thread briefly.
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch
			{
			}

		}

		/// <summary>
		/// 一時停止
		/// </summary>
		public void Pause()
		{
			try
			{
				// Toggles the state. Playing goes to paused; any other state goes through Play,
				// which resumes a pause or starts the playlist.
				if (this._controller.MediaPlayer.playState == WMPLib.WMPPlayState.wmppsPlaying)
				{
					_controller.MediaPlayer.Ctlcontrols.pause();
				}
				else
				{
					this.Play();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// ファイルダイアログ表示
		/// </summary>
		public void FileOpen()
		{
			// Guards against re-entry: a call made while the dialog is already open returns
			// without doing anything.
			if (!_isOfDlgShow)
			{
				_isOfDlgShow = true;

				// フィルタ設定
				openFileDialog.Filter =
					   @"メディアファイル|*.mpg;*.mpeg;*.avi;*.wmv;*.wma;*.asf;*.mp3;*.wav;*.cda;*.aif;*.au;*.mid;*.midi;*.rmi;*.hpl;*.wpl;*.m3u"
					+  @"|ムービーファイル|*.mpg;*.mpeg;*.avi;*.wmv;*.wma;*.asf"
					+  @"|ミュージックファイル|*.mp3;*.wav;*.cda;*.aif;*.au;*.mid;*.midi;*.rmi;"
					+  @"|プレイリスト(*.hpl;*.wpl;*.m3u)|*.hpl;*.wpl;*.m3u|すべてのファイル(*.*)|*.*";
				// Every filter entry is a display-text|pattern pair, and the first entry, which
				// covers all media types, is the initial filter.
				DialogResult ret = openFileDialog.ShowDialog();
				// Any result other than Cancel opens the selected name.
				if (ret != DialogResult.Cancel)
				{
					this.FileOpenWithSetDirectory(openFileDialog.FileName);
				}

				// Cleared only after the chosen file has been opened.
				_isOfDlgShow = false;
			}
		}

		/// <summary>
		/// コントローラで設定された秒数だけ早送り
		/// </summary>
		public void FastForward()
		{
			try
			{
				// ForwardTime is in seconds: at position 30 with ForwardTime 10, playback moves to
				// 40.
				_controller.MediaPlayer.Ctlcontrols.currentPosition += _controller.Config.ForwardTime;
			}
			catch
			{
			}
		}
		/// <summary>
		/// コントローラで設定された秒数だけ巻き戻し
		/// </summary>
		public void FastPrevious()
		{
			try
			{
				// Subtracts the same ForwardTime used for fast forward, so one step back undoes
				// one step forward.
				_controller.MediaPlayer.Ctlcontrols.currentPosition -= _controller.Config.ForwardTime;
			}
			catch
			{
			}
		}

		/// <summary>
		/// 次へ
		/// </summary>
		public void Next()
		{
			try
			{
				// Moves within the player's current playlist. Errors, such as no media being
				// loaded, are swallowed.
				_controller.MediaPlayer.Ctlcontrols.next();
			}
			catch
			{
			}
		}

		/// <summary>
		/// 前へ
		/// </summary>
		public void Previous()
		{
			try
			{
				// Moves within the player's current playlist. Errors, such as no media being
				// loaded, are swallowed.
				_controller.MediaPlayer.Ctlcontrols.previous();
			}
			catch
			{
			}
		}

		/// <summary>
		/// 設定フォーム表示
		/// </summary>
		public void ShowSettingForm()
		{
			// The wait cursor covers only the construction of the settings form, not the modal
			// session.
			this.Cursor = Cursors.WaitCursor;
			SettingForm settingForm = new SettingForm();
			if (_controller.DisplayForm.IsFullScreen)
			{
				// Keeps the dialog above the display when the display form is full screen.
				settingForm.TopMost = true;
			}
			this.Cursor = Cursors.Default;
			settingForm.ShowDialog();
		}

		/// <summary>
		/// 倍速モードの変更
		/// </summary>
		public void SwitchSpeed()
		{
			try
			{
				// Toggles between normal speed and ForwardRate: the first call sets ForwardRate,
				// the next sets 1.0.
				if (_isSpeedChange == false)
				{
					_controller.MediaPlayer.settings.rate = _controller.Config.ForwardRate;
				}
				else
				{
					_controller.MediaPlayer.settings.rate = 1.0;
				}
				// The flag flips only after the rate has been assigned, so a rate that throws
				// leaves the mode unchanged.
				_isSpeedChange = !_isSpeedChange;
			}
			catch
			{

			}
		}
		#endregion
		#region メソッド
		/// <summary>
		/// タイトルラベル書き換え
		/// </summary>
		public void SetTitle(string text)
		{
			// Refresh repaints the label immediately instead of waiting for the message loop.
			this.lblTitle.Text = text;
			lblTitle.Refresh();
		}

		/// <summary>
		/// プレイリストからタイトルラベル書き換え
		/// </summary>
		public void SetTitle()
		{
			// Requires a current media item, because its members are read here without a null
			// check.
			WMPLib.IWMPMedia mi = _controller.MediaPlayer.currentMedia;
			string author = mi.getItemInfo(AUTHOR);
			// Builds "Author - Name" when an author exists: author "A" and name "B" give "A - B";
			// an empty author gives "B".
			if (author != string.Empty)
			{
				lblTitle.Text = author + " - " + mi.name;
			}
			else
			{
				lblTitle.Text = mi.name;
			}
			
			lblTitle.Refresh();
			// The same text is sent to the main form's notify text, and the playlist form
			// refreshes its tooltip.
			_controller.MainForm.SetNotifyText(lblTitle.Text);
			_controller.PlayListForm.SetToolTip();

			// ffdshow対応
			if (!_controller.IsFfdshowLoaded && File.Exists(mi.sourceURL))
			{
				// Local files only: the first local file whose extension is in MOVIE_EXT sets
				// IsFfdshowLoaded, and nothing here clears it.
				string ext = Path.GetExtension(mi.sourceURL).ToLower();
				if (ArrayUtility.Contains(ExtConst.MOVIE_EXT, ext))
				{
					_controller.IsFfdshowLoaded = true;
				}
			}
		}

		/// <summary>
		/// タイトルラベルクリア
		/// </summary>
		public void ClearTitle()
		{
			// Clears both the title and the time text, then repaints both labels at once.
			lblTitle.Text = string.Empty;
			lblTimeCount.Text = string.Empty;
			lblTitle.Refresh();
			lblTimeCount.Refresh();
		}

		/// <summary>
		/// 各競合するコントロールを保存中に使用不可にする
		/// </summary>
		public void SaveLock()
		{
			// Can be called from a worker thread: the call is marshalled to the UI thread through
			// a synchronous Invoke and then returns.
			if (this.InvokeRequired)
			{
				MethodInvoker method = new MethodInvoker(this.SaveLock);
				this.Invoke(method, null);
				return;
			}

			// While a save runs, this blocks exit from the main menu, hides the close button, and
			// disables all three open items.
			_controller.MainForm.mnExit.Enabled = false;
			closeBtn.Visible = false;
			mnOpen.Enabled = false;
			mnUrlOpen.Enabled = false;
			mnCdPlay.Enabled = false;
		}

		/// <summary>
		/// 競合コントロールの使用可能にする
		/// </summary>
		public void SaveUnLock()
		{
			// Marshalled to the UI thread in the same way as SaveLock.
			if (this.InvokeRequired)
			{
				MethodInvoker method = new MethodInvoker(SaveUnLock);
				this.Invoke(method, null);
				return;
			}

			// Re-enables exactly the five controls that SaveLock disabled.
			_controller.MainForm.mnExit.Enabled = true;
			closeBtn.Visible = true;
			mnOpen.Enabled = true;
			mnUrlOpen.Enabled = true;
			mnCdPlay.Enabled = true;
		}
		
		/// <summary>
		/// デフォルトスキンで再描画を行う
		/// </summary>
		public void LoadDefaultSkin()
		{
			// Reloads the designer images from the form's .resx. The colours set below differ
			// slightly from the designer values: the progress bar and trackers become LightPink,
			// and the text becomes MediumBlue.
			ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlForm));
			this.closeBtn.Image = ((System.Drawing.Image)(resources.GetObject("closeBtn.Image")));
			this.miniBtn.Image = ((System.Drawing.Image)(resources.GetObject("miniBtn.Image")));
			this.playBtn.Image = ((System.Drawing.Image)(resources.GetObject("playBtn.Image")));
			this.stopBtn.Image = ((System.Drawing.Image)(resources.GetObject("stopBtn.Image")));
			this.pauseBtn.Image = ((System.Drawing.Image)(resources.GetObject("pauseBtn.Image")));
			this.openBtn.Image = ((System.Drawing.Image)(resources.GetObject("openBtn.Image")));
			this.fastPrevBtn.Image = ((System.Drawing.Image)(resources.GetObject("fastPrevBtn.Image")));
			this.fastForwardBtn.Image = ((System.Drawing.Image)(resources.GetObject("fastForwardBtn.Image")));
			this.nextBtn.Image = ((System.Drawing.Image)(resources.GetObject("nextBtn.Image")));
			this.prevBtn.Image = ((System.Drawing.Image)(resources.GetObject("prevBtn.Image")));
			this.settingBtn.Image = ((System.Drawing.Image)(resources.GetObject("settingBtn.Image")));
			this.playSpeedBtn.Image = ((System.Drawing.Image)(resources.GetObject("playSpeedBtn.Image")));
			this.playListBtn.Image = ((System.Drawing.Image)(resources.GetObject("playListBtn.Image")));
			this.displayBtn.Image = ((System.Drawing.Image)(resources.GetObject("displayBtn.Image")));
			this.progressBar.BarColor = Color.LightPink;
			this.volumeBar.BarColor = Color.LightPink;
			this.progressBar.TrackerColor = Color.LightPink;
			this.volumeBar.TrackerColor = Color.LightPink;
			this.cbName.BackColor = Color.Pink;
			this.cbName.ForeColor = Color.MediumBlue;
			this.cbName.DropDownButtonBackColor = Color.Pink;
			this.cbName.DropDownButtonForeColor = Color.MediumBlue;
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			// Restores the embedded default background that the constructor also uses.
			_backGroundImage = new Bitmap(assembly.GetManifestResourceStream("LANLALOR.EvmeLio.Image.BackGround.png"));
			this.Refresh();
		}

		/// <summary>
		/// スキン適用
		/// </summary>
		/// <param name="skinItem"></param>
		public void LoadSkin(LanlalorMediaSkinItem skinItem)
		{
			// Layout stays suspended while images are swapped and is resumed in the finally block.
			SuspendLayout();
			// デフォルトスキンでリソースを解放し、「Default」の設定値で塗りつぶし
			LoadDefaultSkin();
			// A skin entry equal to DEFAULT keeps the default image that LoadDefaultSkin just
			// restored.
			string defValueString = LanlalorMediaSkinItem.DEFAULT;

			// 画像読み込み認識のためにカレントディレクトリを固定する
			string currentDir = Environment.CurrentDirectory; 
			// Relative image paths in the skin resolve against Skins\<name> under the startup
			// folder; skin "Blue" uses StartupPath\Skins\Blue. The old directory is restored in
			// finally.
			Environment.CurrentDirectory = Application.StartupPath + @"\Skins\"+skinItem.Name;
		
			try
			{
			    // 各ボタン画像設定
				if (skinItem.CloseBtnImagePath != defValueString)
				{
					// The control keeps a clone of the image, and the loaded instance is disposed
					// right away.
					Image img = FileUtility.GetImage(skinItem.CloseBtnImagePath);
					this.closeBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.MiniBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.MiniBtnImagePath);
					this.miniBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.PlayBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.PlayBtnImagePath);
					this.playBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.StopBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.StopBtnImagePath);
					this.stopBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.PauseBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.PauseBtnImagePath);
					this.pauseBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.OpenBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.OpenBtnImagePath);
					this.openBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.FastPrevImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.FastPrevImagePath);
					this.fastPrevBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.FastForwardImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.FastForwardImagePath);
					this.fastForwardBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.NextBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.NextBtnImagePath);
					this.nextBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.PrevBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.PrevBtnImagePath);
					this.prevBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.SettingBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.SettingBtnImagePath);
					this.settingBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.PlaySpeedBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.PlaySpeedBtnImagePath);
					this.playSpeedBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.PlayListBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.PlayListBtnImagePath);
					this.playListBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				if (skinItem.DisplayBtnImagePath != defValueString)
				{
					Image img = FileUtility.GetImage(skinItem.DisplayBtnImagePath);
					this.displayBtn.Image = ((System.Drawing.Image)(img.Clone()));
					img.Dispose();
				}
				// 背景、各種バー色設定
				if (skinItem.CtrlBackgroundImagePath != defValueString)
				{
					// The new background takes effect on the Refresh in finally, and it is
					// stretched to WIDTH×HEIGHT when painted.
					Image img = FileUtility.GetImage(skinItem.CtrlBackgroundImagePath);
					this._backGroundImage = (Image)img.Clone();
					img.Dispose();
				}
				// Colours are resolved by name through Color.FromName, so the skin stores names
				// rather than numeric values.
				this.progressBar.BarColor = Color.FromName(skinItem.BarColor);
				this.volumeBar.BarColor = Color.FromName(skinItem.BarColor);
				this.progressBar.TrackerColor = Color.FromName(skinItem.TrackBarColor);
				this.volumeBar.TrackerColor = Color.FromName(skinItem.TrackBarColor);
				this.cbName.BackColor = Color.FromName(skinItem.DropDownBackColor);
				this.cbName.ForeColor = Color.FromName(skinItem.DropDownForeColor);
				// The drop-down button follows whatever colours the combo box just received.
				cbName.DropDownButtonBackColor = cbName.BackColor;
				cbName.DropDownButtonForeColor = cbName.ForeColor;
			}
			catch (Exception expt)
			{
				throw expt;
			}
			finally
			{
				// Runs even when an image fails to load, so layout, the working directory and
				// repainting are always restored.
				ResumeLayout(false);
				Environment.CurrentDirectory = currentDir; 
				this.Refresh();
			}
		}

		/// <summary>
		/// ステルスモードによるコンボボックスの表示･非表示を変更
		/// </summary>
		/// <param name="mousePos"></param>
		public void ChangeDropDownStealthMode(Point mousePos)
		{
			// With stealth enabled, the combo box is shown only while the point lies inside
			// cbName.ClientRectangle. Because that rectangle starts at 0,0, the point (-1,-1)
			// always hides it.
			if (_controller.Config.EnabledStealthDropDown)
			{
				if (cbName.ClientRectangle.Contains(mousePos))
				{
					// Visible is written only when it actually changes.
					if (!cbName.Visible)
					{
						cbName.Visible = true;
					}
				}
				else
				{
					if (cbName.Visible)
					{
						cbName.Visible = false;
					}
				}
			}
			else
			{
				// With stealth disabled, the combo box is always shown.
				if (!cbName.Visible)
				{
					cbName.Visible = true;
				}
			}
		}

		#endregion

		#region イベント処理
		/// <summary>
		/// フォーム初期化時
		/// </summary>
		private void ControlForm_Load(object sender, System.EventArgs e)
		{
			// CDメニュー生成
			WMPLib.IWMPCdromCollection cdroms = _controller.MediaPlayer.cdromCollection;
			// Without any CD drive, the CD entry is removed from the open menu.
			if (cdroms.count == 0)
			{
				this.contextOpen.MenuItems.Remove(this.mnCdPlay);
			}
			else
			{
				for (int i = 0; i < cdroms.count; i++)
				{
					// One child item per drive, labelled with its drive specifier. CdromPlay_Click
					// later looks the drive up again by that text.
					WMPLib.IWMPCdrom cdrom = cdroms.Item(i);
					LanlalorImageMenuItem item = new LanlalorImageMenuItem();
				    item.Text = cdrom.driveSpecifier;
					item.Image = mnCdPlay.Image;
					item.Click += new EventHandler(this.CdromPlay_Click);
					this.mnCdPlay.MenuItems.Add(item);
				}
			}

			//　初回コーティングをマウスが外れていると判定されるのでその回避
			ChangeDropDownStealthMode(new Point(-1, -1));
		}

		/// <summary>
		/// 終了時
		/// </summary>
		private void ControlForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// 終了メニューからのみ終了
			if (!_controller.CanClose)
			{
				// Closing by any route other than the one that sets CanClose goes to the
				// controller's Dispose, and this window close is cancelled.
				_controller.Dispose();
				e.Cancel = true;
			}
		}

		/// <summary>
		/// 背景描画
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			// The base call paints BackColor Red first. Because TransparencyKey is also Red, any
			// red pixels in the background image render see-through, which gives the form its
			// shape.
			e.Graphics.DrawImage(_backGroundImage, 0, 0, ControlForm.WIDTH, ControlForm.HEIGHT);
		}


		#region フォームドラッグ対応
		/// <summary>
		/// フォームドラッグ対応
		/// </summary>
		private void ControlForm_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Releasing capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows
				// treat the press as a title-bar press, so dragging moves this borderless form.
				// The title and time labels use the same handler.
				Win32.ReleaseCapture();				//マウスキャプチャ削除
				Win32.SendMessage(this.Handle, Win32.WM_NCLBUTTONDOWN, Win32.HT_CAPTION, 0);
			}
		}
		#endregion

		#region コントロール操作対応
		private void closeBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button ==	MouseButtons.Left)
			{
				// The close button goes to the controller's Dispose, the same call Closing makes.
				_controller.Dispose();
			}
		}

		private void miniBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Minimizing hides the forms through the main form instead of minimizing this
				// window.
				_controller.MainForm.HideForms();
			}
		}
		private void playBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Play();
			}
		}

		private void stopBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Stop();
			}
		}

		private void pauseBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Pause();
			}
		}

		private void openBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// The menu is attached only while it is shown and detached afterwards, so a
				// right-click on the button does not open it.
				this.openBtn.ContextMenu = this.contextOpen;
				this.contextOpen.Show(this.openBtn, new Point(e.X, e.Y));
				this.openBtn.ContextMenu = null;
			}
		}

		#endregion

		#region プログレスバー
		/// <summary>
		/// 再生中の場合プログレスバーを動作させる
		/// </summary>
		private void playTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// All progress and repeat work happens only while playing. A pause freezes the bar
				// where it is.
				if (_controller.MediaPlayer.playState == WMPLib.WMPPlayState.wmppsPlaying)
				{
					this.progressBar.Minimum = 0;
					// ゼロだと例外
					int max = (int)_controller.MediaPlayer.currentMedia.duration;
					// The duration is truncated to whole seconds: 245.7 gives 245, and 0 becomes
					// 1.
					this.progressBar.Maximum = (max == 0) ? 1 : max;

					// Control.MouseButtons is the global button state, so position updates stop
					// while the left button is held anywhere. This keeps a drag on the bar from
					// being overwritten.
					if(Control.MouseButtons != MouseButtons.Left)
					{
						this.progressBar.Value = (int)_controller.MediaPlayer.Ctlcontrols.currentPosition;
						this.SetTimeLabel();
						this.progressBar.Refresh();
					}

					// リピート処理
					if (_controller.MediaPlayer.currentMedia != null)
					{
					    
						double duration = _controller.MediaPlayer.currentMedia.duration;
						// Triggers within the last half second: with duration 200.0, position
						// 199.6 qualifies because 199.5 <= 199.6.
						if ((duration > 0) && (duration - 0.500 <= _controller.MediaPlayer.Ctlcontrols.currentPosition))
						{
							// 現在位置をリセット
							if (_controller.Config.EnabledLoopOne)
							{
								// Loop-one rewinds to 0 before the end is reached, so the player
								// never moves on.
								_controller.MediaPlayer.Ctlcontrols.currentPosition = 0;
							}

							if (_controller.Config.Enabled_AB_Repeat)
							{

								// A-B間リピート
								string rpRange = _controller.Config.RepeatRange;
								if (rpRange != string.Empty)
								{
									int rpStart = 1;
									int rpEnd = 1;
									try
									{
										// RepeatRange is "start:end" with 1-based indexes. "2:4"
										// becomes zero-based 1 and 3. A missing colon or a
										// non-number lands in the empty catch, and nothing
										// happens.
										rpStart = Convert.ToInt32(rpRange.Split(':')[0]);
										rpEnd = Convert.ToInt32(rpRange.Split(':')[1]);

										rpStart--;
										rpEnd--;
									
										int current = _controller.PlayListForm.PlayListControl.StrongItemIndex;

										// 曲順を戻し
										if (current < rpStart || rpEnd < current || rpEnd == current)
										{
											// The count is checked on the playlist form's list,
											// but the item is taken from the player's
											// currentPlaylist at the same index.
											if (_controller.PlayListForm.PlayListControl.Items.Count > rpStart)
											{
												WMPLib.IWMPMedia media = _controller.MediaPlayer.currentPlaylist[rpStart];
												_controller.MediaPlayer.Ctlcontrols.playItem(media);
											}
										}
								
									}
									catch
									{
									}
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any other error is logged by its message only, and the timer keeps ticking.
				LanlalorLogger.GetInstance().FileWrite(ex.Message);
			}
		}

		private void progressBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// 未対応なのでここに記述してあるだけ
		}

		private void progressBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// While playing, the tooltip tracks the time under the pointer. Otherwise all tooltips
			// are removed.
			if (_controller.MediaPlayer.playState == WMPLib.WMPPlayState.wmppsPlaying)
			{
				if (e.Button == MouseButtons.Left)
				{
					// During a left-button drag, the label previews the bar's Value before the
					// seek is made on MouseUp.
					this.SetTimeLabel(this.progressBar.Value);		
				}

				int offset = this.progressBar.GetHorizontalOffSet(new Point(e.X, e.Y));
				Rectangle tempRect = new Rectangle();
				tempRect.Location = this.progressBar.TrackRect.Location;
				tempRect.Size = this.progressBar.TrackRect.Size;
				tempRect.Offset(offset, 0);
				// The arithmetic is integer before conversion to double. With a width of 336 and a
				// tracker of 10, the usable span is 324; with a 0..300 range and tracker X 163,
				// (162*300)/324 = 150 seconds.
				double val = (tempRect.X-1) * (this.progressBar.Maximum - this.progressBar.Minimum) / (this.progressBar.Width - this.progressBar.TrackerSize - 2) ;
				string valStr = GetTimeString(val);
				toolTip.SetToolTip(this.progressBar, valStr);
			}
			else
			{
				toolTip.RemoveAll();
			}
			this.progressBar.Focus();

		}

		private void progressBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Seeks to the bar's Value in seconds on release. Together with the tick skipping
				// updates while the button is down, this completes a drag seek.
				_controller.MediaPlayer.Ctlcontrols.currentPosition = this.progressBar.Value;
			}
		}
		#endregion
		#region ボリュームバー
		private void volumeBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right-click opens the volume menu, attached only while it is shown, as the open
			// button does.
			if (e.Button == MouseButtons.Right)
			{
				this.volumeBar.ContextMenu = this.contextVolume;
				this.contextVolume.Show(this.volumeBar, new Point(e.X, e.Y));
				this.volumeBar.ContextMenu = null;
			}

		}

		private void volumeBar_Scroll(object sender, System.EventArgs e)
		{
			// Copies the 0 to 100 bar value directly into the player volume.
			_controller.MediaPlayer.settings.volume = this.volumeBar.Value;
		}
		#endregion
		#region 倍速モード対応
		private void fastPrevBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A left click seeks back. Any other button opens an owned ListBoxForm for this
				// button, set topmost over a full-screen display.
				this.FastPrevious();
			}
			else
			{
				this.ContextMenu = null;
				ListBoxForm frm = new ListBoxForm(true, fastPrevBtn);
				this.AddOwnedForm(frm);
				if (_controller.DisplayForm.IsFullScreen)
				{
					frm.TopMost = true;
				}
				frm.Show();
			}
		}

		private void fastForwardBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A left click seeks forward. Any other button opens the same kind of list form as
				// the rewind button.
				this.FastForward();
			}
			else
			{
				this.ContextMenu = null;
				ListBoxForm frm = new ListBoxForm(true, fastForwardBtn);
				this.AddOwnedForm(frm);
				if (_controller.DisplayForm.IsFullScreen)
				{
					frm.TopMost = true;
				}
				frm.Show();
			}
		}

		private void playSpeedBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A left click toggles the speed mode. Other buttons open a ListBoxForm whose
				// first argument is false, unlike the two seek buttons.
				this.SwitchSpeed();
			}
			else
			{
				this.ContextMenu = null;
				ListBoxForm frm = new ListBoxForm(false, playSpeedBtn);
				this.AddOwnedForm(frm);
				if (_controller.DisplayForm.IsFullScreen)
				{
					frm.TopMost = true;
				}
				frm.Show();
			}
		}
		#endregion

		#region 前へ･次へ対応
		private void prevBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Previous();
			}
		}

		private void nextBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Next();
			}
		}
		#endregion

		#region その他のボタン対応
		private void settingBtn_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.ShowSettingForm();
			}
		}

		private void playListBtn_MouseDown(object sender, MouseEventArgs e)
		{
			// ShowDialogで表示されているフォームがあると正しく動かなくなるのでここで調整
			if (_controller.PlayListForm.IsShow)
			{
				_controller.PlayListForm.FormHide();
			}
			else
			{
				_controller.PlayListShow();
			}
		}

		private void displayBtn_MouseDown(object sender, MouseEventArgs e)
		{
			// Only a left click toggles the display form.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			if (_controller.DisplayForm.IsShow)
			{
				_controller.DisplayForm.FormHide();
			}
			else
			{
				_controller.DisplayShow();
			}
		}
		#endregion
		#region 名前ﾀﾞｲｱﾛｸﾞ変更対応
		/// <summary>
		/// 名前ﾀﾞｲｱﾛｸﾞの開くファイル変更
		/// </summary>
		private void cbName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// When the flag is false, this event was caused by FileOpenWithSetDirectory refilling
			// the list, so it is skipped once and the flag is re-armed.
			if (_enabledCbNameSelectedIndexChangeEvent)
			{
				string fn = cbName.SelectedItem.ToString();
				if (fn == null || fn == string.Empty)
				{
					return;
				}
				// The selected name is joined to _selDirectory, and only files that still exist
				// are played.
				string filePath = Path.Combine(this._selDirectory, fn);
				if (File.Exists(filePath))
				{
					this.ballonToolTip.SetToolTip(this.cbName, fn);
					this.Stop();
					cbName.Refresh();
					// The URL is assigned through BeginInvoke, so it runs after this handler has
					// returned and the combo box has repainted.
					SetMediaUrlDel method = new SetMediaUrlDel(this.SetMediaUrl);
					object[] args = new object[]{filePath};
					this.BeginInvoke(method, args);
				}
				cbName.Invalidate();
			}
			else
			{
				_enabledCbNameSelectedIndexChangeEvent = true;
			}

			// Moves focus to the next control, so the combo box does not keep focus after a
			// selection.
			base.SelectNextControl(this, true, true, true, true);
		}
		#endregion
		#region ドラッグアンドドロップ対応
		private void ControlForm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Accepts any dragged data with the Move effect and brings the window to the
			// foreground. DragDrop later filters for file drops.
			e.Effect = DragDropEffects.Move;
			Win32.AbsoluteSetForegroundWindow(this.Handle);
		}

		private void ControlForm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Only the first dropped path is used. It goes through FileOpenWithSetDirectory
				// after the drop event returns, so folders and .hpl files are handled too.
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

				SetMediaUrlDel method = new SetMediaUrlDel(this.FileOpenWithSetDirectory);
				object[] args = new object[]{files[0]};
				this.BeginInvoke(method, args);
			}
		}
		#endregion
		#region メニュー対応
		private void mnOpen_Click(object sender, System.EventArgs e)
		{
			this.FileOpen();
		}

		private void CdromPlay_Click(object sender, System.EventArgs e)
		{
			// The menu text is the drive specifier set in ControlForm_Load. That drive's playlist
			// replaces the current one, and the drive is remembered in CurrentCdrom.
			LanlalorImageMenuItem item = (LanlalorImageMenuItem)sender;
			MediaHelper.ClearCurrentPlaylist();
			WMPLib.IWMPCdrom cdrom = _controller.MediaPlayer.cdromCollection.getByDriveSpecifier(item.Text);
			_controller.MediaPlayer.currentPlaylist = cdrom.Playlist;
			_controller.CurrentCdrom = item.Text;
		}

		private void mnUrlOpen_Click(object sender, System.EventArgs e)
		{
			// The URL dialog is owned by the main form and is modal. It is set topmost when the
			// display is full screen.
			UrlOpenForm frm = new UrlOpenForm();
			_controller.MainForm.AddOwnedForm(frm);
			if (_controller.DisplayForm.IsFullScreen)
			{
				frm.TopMost = true;
			}

			frm.ShowDialog();
		}
		#endregion
		#region システム
		/// <summary>
		/// ウィンドウ結合機能
		/// </summary>
		private void ControlForm_Move(object sender, System.EventArgs e)
		{
			EvmeLioConfig config = _controller.Config;
			// 相対的にPlayListFormをフォローさせる
			if (config.EnabledConnectWindows)
			{
				// With connected windows, the playlist form is placed directly below this form
				// with its left edge aligned.
				_controller.PlayListForm.Left = this.Left;
				_controller.PlayListForm.Top = this.Top + this.Height;
			}

			// ウィンドウ磁力機能
			if (config.EnabledMagnetWindow)
			{
				// Magnet snapping uses the configured MagnetWidth.
				DesktopMagnetHelper.Perform(this, config.MagnetWidth);
			}
		}
		#endregion

		/// <summary>
		/// ショートカットキー対応
		/// </summary>
		private void ControlForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so keys reach this handler before the focused control. The factory
			// maps each key event to a command object.
			IKeyCommand command = KeyCommandFactory.Create(e);
			command.Execute();
		}

		/// <summary>
		/// ステルスモードによる動きの感知
		/// </summary>
		private void ControlForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ChangeDropDownStealthMode(new Point(e.X, e.Y));
		}

		/// <summary>
		/// ミュートメニュー
		/// </summary>
		private void contextVolume_Popup(object sender, System.EventArgs e)
		{
			// The mute check mark is synchronised with the player each time the menu opens.
			this.mnMute.Checked = _controller.MediaPlayer.settings.mute;
		}

		/// <summary>
		/// 音量上
		/// </summary>
		private void mnVolumeUp_Click(object sender, System.EventArgs e)
		{
			LanlalorColorTrackBar bar = volumeBar;
			// Steps by 10 and holds at 100 once reached: 90 gives 100, and 100 stays 100.
			if ( bar.Value >= 100)
			{
				bar.Value = 100;
			}
			else
			{
				bar.Value += 10;
			}

		}

		/// <summary>
		/// 音量下
		/// </summary>
		private void mnVolumeDown_Click(object sender, System.EventArgs e)
		{
			LanlalorColorTrackBar bar = volumeBar;
			// Steps down by 10 and holds at 0 once reached: 10 gives 0, and 0 stays 0.
			if ( bar.Value <= 0)
			{
				bar.Value = 0;
			}
			else
			{
				bar.Value -= 10;
			}
		}

		/// <summary>
		/// ミュート
		/// </summary>
		private void mnMute_Click(object sender, System.EventArgs e)
		{
			// The check mark is toggled first, and the player's mute then mirrors it.
			this.mnMute.Checked = !this.mnMute.Checked;
			_controller.MediaPlayer.settings.mute = this.mnMute.Checked;
		}

		/// <summary>
		/// 開くアイテムをすべてプレイリストに転送
		/// </summary>
		private void mnTransfer_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the full paths in the combo box's sorted order and adds them to the
			// playlist in one call. An empty list does nothing.
			if (cbName.Items.Count > 0)
			{
				string[] files = new string[cbName.Items.Count];
				for(int i = 0; i < cbName.Items.Count; i++)
				{
					string fileName = cbName.Items[i].ToString();
					files[i] = Path.Combine(_selDirectory,  fileName);
				}
				_controller.PlayListForm.FileAddRange(files);
			}
		}

		/// <summary>
		/// 開いたフォルダをお気に入りに追加する
		/// </summary>
		private void mnAddFavorite_Click(object sender, System.EventArgs e)
		{
			if (cbName.Items.Count > 0 && Directory.Exists(_selDirectory))
			{
				// A trailing backslash is added when missing, so "C:\Music" and "C:\Music\" count
				// as the same favourite. Duplicates return early.
				string dir = (_selDirectory.Substring(_selDirectory.Length-1, 1) == "\\") ? _selDirectory : _selDirectory + "\\";
				if (_controller.FavoriteSvc.FolderList.Contains(dir))
				{
					return;
				}
				_controller.FavoriteSvc.FolderList.Add(dir);
				// The favourites tree is reloaded only when that form exists, is not disposed, and
				// is shown.
				if (this._controller.FavoritesForm != null && _controller.FavoritesForm.IsDisposed == false
					&& _controller.FavoritesForm.IsShow)
				{
					this._controller.FavoritesForm.ReloadNodes();
				}
			}
		}

		/// <summary>
		/// 名前ﾀﾞｲｱﾛｸﾞのDrop動作
		/// </summary>
		private void cbName_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// A right-click opens the transfer and favourite menu anchored to the title label,
				// 5 pixels above its top edge.
				this.lblTitle.ContextMenu = this.contextDrop;
				this.contextDrop.Show(this.lblTitle, new Point(e.X, -5));
				this.lblTitle.ContextMenu = null;
			}
		}

		/// <summary>
		/// マウスホイールによる音量対応
		/// </summary>
		private void ControlForm_MouseWheel(object sender, MouseEventArgs e)
		{
			// Only the sign of the value matters. With Delta 120 and 3 lines, 360/120 = 3, which
			// gives +5. A small Delta such as 30 gives 90/120 = 0, which is ignored.
			int val = e.Delta * SystemInformation.MouseWheelScrollLines / HEIGHT;
			if (Math.Abs(val) > 0)
			{
				if (val > 0)
				{
					this.volumeBar.Value = this.volumeBar.Value + 5;
				}
				else
				{
					this.volumeBar.Value = this.volumeBar.Value - 5;
				}
                
			}
		}
		#endregion

		#region デリゲート
		/// <summary>
		/// The signature shared by SetMediaUrl and FileOpenWithSetDirectory, so both can be queued
		/// with BeginInvoke.
		/// </summary>
		private delegate void SetMediaUrlDel(string filePath);
		#endregion

		private void SetMediaUrl(string filePath)
		{
			try
			{
				// Failures to set the URL are swallowed, so a bad path simply does not play.
				_controller.MediaPlayer.URL = filePath;
			}
			catch (Exception)
			{
			}
		}

		private void SetTimeLabel()
		{
			// Shows the current position against the duration.
			SetTimeLabel(_controller.MediaPlayer.Ctlcontrols.currentPosition);
		}

		private void SetTimeLabel(double duration)
		{
			// Without a current media item the label keeps its old text.
			if (_controller.MediaPlayer.currentMedia != null)
			{
				string durationText = GetTimeString(_controller.MediaPlayer.currentMedia.duration);
				string positionText = GetTimeString(duration);
				lblTimeCount.Text = positionText + " / " + durationText;
			}
		}

		/// <summary>
		/// デュレーションの時間表示
		/// </summary>
		/// <returns>時分秒文字列</returns>
		private string GetTimeString(double time)
		{
			// Truncates to whole seconds before formatting: 59.9 becomes 59.
			return DateTimeUtility.GetTimeString((int)time);
		}

		/// <summary>
		/// キーのもろもろ対応(変換対応)
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Ctrl+F4 is marked handled and never reaches base.OnKeyDown, so the KeyDown handler
			// and its key commands never see it.
			if (e.KeyCode == Keys.F4 && e.Modifiers == Keys.Control)
			{
				e.Handled = true;
			}
			else
			{
				base.OnKeyDown(e);	
			}
		
		}

		/// <summary>
		/// 最消去
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			// On losing activation, the out-of-range point hides the combo box when stealth mode
			// is enabled.
			this.ChangeDropDownStealthMode(new Point(-1, -1));
		}

		/// <summary>
		/// WM_COPYDATA対応
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// The base processing runs first, and WM_COPYDATA is then handled in addition to it.
			base.WndProc(ref m);
			switch (m.Msg)
			{
				case Win32.WM_COPYDATA:
					Win32.COPYDATASTRUCT cd = (Win32.COPYDATASTRUCT)m.GetLParam(typeof(Win32.COPYDATASTRUCT));
					// cbData counts bytes and the data is UTF-16, so it is halved to get
					// characters: 20 bytes give 10 characters, which go to the main form's
					// AppendItems.
					string s = Marshal.PtrToStringUni(cd.lpData, cd.cbData/2);
					_controller.MainForm.AppendItems(s);
					break;
			}
		}
	}
}
