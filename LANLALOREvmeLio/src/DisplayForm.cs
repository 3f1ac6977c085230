/*
 * Hosts a Windows Media Player control and turns the user's mouse, keyboard and context-menu input
 * on it into playback, sizing, full-screen and snapshot actions. Most playback commands are
 * forwarded to the control form reached through the shared MediaController, while this form
 * handles its own full-screen state, window size and stacking order against that control form. A
 * right-button press starts a mouse gesture; the matching release either runs a command built by
 * GesCommandFactory or, when no strokes were recorded, opens the context menu. Player open-state
 * events push status text to the playlist form, and one state loads the playlist on the playlist
 * control's thread before a background SetPlayList call. The IsFullScreen setter saves and
 * restores the windowed bounds, so full-screen changes should go through it.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

using AxWMPLib;
using LANLALOR.WCL;
using LANLALOR.Utility;

namespace LANLALOR.EvmeLio 
{
	/// <summary>
	/// 再生用フォーム。マウスフックによるマウスジェスチャ入力に対応。
	/// </summary>
	public class DisplayForm : System.Windows.Forms.Form
	{
		#region 内部データ
		/// <summary>
		/// Preset sizes for ChangeWindowSize; numbering starts at 1, so MovieFit has the value 5.
		/// </summary>
		private enum DisplaySize
		{
			/// <summary>
			/// The W and H parts give the form size in pixels that ChangeWindowSize applies, here
			/// 320 by 240.
			/// </summary>
			W320H240 = 1,
			W640H480,
			W800H600,
			W1024H768,
			/// <summary>
			/// Sizes the form to the source size of the current media instead of a fixed preset.
			/// </summary>
			MovieFit
		}
		//フルスクリーンフラグ
		private bool _isFullScreen = false;
		/// <summary>
		/// Windowed size saved on each switch into full screen and reapplied on leaving it; it
		/// stays Size.Empty until the first switch.
		/// </summary>
		private System.Drawing.Size _normalSize = System.Drawing.Size.Empty;
		/// <summary>
		/// Windowed location saved with _normalSize; it stays Point.Empty until the first switch
		/// into full screen.
		/// </summary>
		private System.Drawing.Point _normalPoint = System.Drawing.Point.Empty;

		//コントローラ
		private MediaController _controller = null;
		/// <summary>
		/// Flips on each windowed left click so that the next click raises the other form; false
		/// means the next click raises the control form.
		/// </summary>
		private bool _IsControlFormFront = false;
		/// <summary>
		/// Records whether a full-screen left click last made the control form topmost; the
		/// mouse-down handler sets it and the property exposes it to other code.
		/// </summary>
		private bool _IsControlFormFrontOnFullScreen = false;
		/// <summary>
		/// Set true on Load and on every activation and cleared only by FormHide, so it reports
		/// whether FormHide was the last thing to hide the form.
		/// </summary>
		private bool _IsShow = false;

		//マウスジェスチャ関連
		private System.Drawing.Point _mousePoint = System.Drawing.Point.Empty;
		/// <summary>
		/// Owns the mouse hook: StartGesture on right-button down, FinishGesture on right-button
		/// up, released in Dispose.
		/// </summary>
		private LANLALOR.Utility.MouseGesture _mouseGesture = new MouseGesture();
		/// <summary>
		/// Set only when a gesture starts on a right press with gestures enabled and cleared after
		/// a gesture command runs, so recorded strokes become a command only once per press that
		/// began on the player.
		/// </summary>
		private bool _workedGesture = false;		//メニューキャンセル,フルスクリーンの解除時にはコマンドを実行しない

		private int _extendStyle = 0;
		#endregion

		#region プロパティ
		/// <summary>
		/// プレーヤー本体をアクセスするプロパティ。
		/// </summary>
		public AxWindowsMediaPlayer MediaPlayer
		{
			// Replaces the hosted player instance; the handlers wired in InitializeComponent stay
			// on the original control.
			set{mediaPlayer = value;}
			get{return mediaPlayer;}
		}
		
		/// <summary>
		/// フルスクリーンフラグ。
		/// </summary>
		public bool IsFullScreen
		{
			get{return _isFullScreen;}
			// Entering full screen saves the windowed bounds, removes the border, covers the
			// primary screen from (0,0) and goes topmost; leaving reverses each step from the
			// saved values.
			set
			{
				_isFullScreen = value;
				if(value)
				{
					// Captured before any bounds change, because the lines below overwrite Size
					// and Location with the screen bounds.
					_normalSize = this.Size;
					_normalPoint = this.Location;
					
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
					// Only the primary screen is used, so on a multi-monitor setup the form moves
					// there whatever monitor it was on.
					this.Size = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size;
					this.Location = new System.Drawing.Point(0,0);
					this.TopMost = true;

					// The controller's CursorSvc runs only while in full screen and is stopped
					// again on exit.
					_controller.CursorSvc.Start();
				}
				else
				{
					// The order border, location, size lets the restored size apply to the sizable
					// frame rather than to the borderless one.
					this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
					this.Location = _normalPoint;
					this.Size = _normalSize;
					this.TopMost = false;
					// Also drops the topmost flag a full-screen left click may have put on the
					// control form, so it does not stay above other windows after leaving full
					// screen.
					_controller.ControlForm.TopMost = false;

					_controller.CursorSvc.Stop();
				}
				
				// Repaints the player after its host bounds change so the video area matches the
				// new size.
				this.mediaPlayer.Refresh();
			}
		}

		/// <summary>
		/// フルスクリーンになる前の画面の大きさを戻すプロパティ
		/// コントロールフォームによる変更を永続化させる
		/// </summary>
		public System.Drawing.Size NormalSize
		{
			// Windowed size from before the last switch into full screen; Size.Empty if full
			// screen has never been entered.
			get{return _normalSize;}
		}

		/// <summary>
		/// フルスクリーンになる前の画面のポイントを戻すプロパティ
		/// </summary>
		public System.Drawing.Point NormalPoint
		{
			get{return _normalPoint;}
		}

		/// <summary>
		/// フルスクリーン中のコントロールフォームの出し入れを制御する
		/// </summary>
		public bool IsControlFormFrontOnFullScreen
		{
			// Read and written by other code; this form sets it on full-screen left clicks.
			get{return _IsControlFormFrontOnFullScreen;}
			set{_IsControlFormFrontOnFullScreen = value;}
		}

		/// <summary>
		/// 表示状態を参照する
		/// </summary>
		public bool IsShow
		{
			// See _IsShow for when it is set and cleared.
			get{return _IsShow;}
		}
		#endregion

		#region インスタンスメソッド
		//============================================================================
		// DisplayForm [コンストラクタ]
		//
		// 機能
		// 再生用ダイアログのインスタンスを生成し、初期化を行います。
		//============================================================================
		public DisplayForm()
		{
			// Must run first: the next line reads mediaPlayer.settings, which needs the control
			// created and initialized.
			InitializeComponent();
			
			//再生を自動的に開始する
			this.mediaPlayer.settings.autoStart = true;

			//コントローラの取得
			this._controller = MediaController.GetController();

			//リサイズ時に再描画する
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		//============================================================================
		// Dispose[オーバライド]
		//
		// 機能
		// 再生用ダイアログが使用しているメモリを開放します。
		// 引数  bool			：　[in]破棄フラグ
		// 戻り値                   ：　なし
		//============================================================================
		protected override void Dispose( bool disposing )
		{
			//マウスジェスチャ用リソースの開放
			this._mouseGesture.Dispose();

			//ムービーを停止し、ファイルを閉じる
			mediaPlayer.close();

			//リソースを破棄する
			if( disposing )
			{
				// Disposes the designer container that owns ballonToolTip.
				if( components != null )
					components.Dispose();
			}
			// Gesture resources and the player's open file are released above on both disposing
			// paths; base.Dispose then tears down the form and its controls.
			base.Dispose( disposing );
		}

		//フォームレイアウト（メディアプレーヤのみ）
		#region Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu;
		private LanlalorImageMenuItem mnPlay;
		private LanlalorImageMenuItem mnStop;
		private LanlalorImageMenuItem mnPause;
		private LanlalorImageMenuItem mnFullScreen;
		private LanlalorImageMenuItem mnMute;
		private LanlalorImageMenuItem mnVolUp;
		private LanlalorImageMenuItem mnVolDown;
		private LanlalorImageMenuItem mnSnapShot;
		/// <summary>
		/// Offers only JPEG and is reused by mnSnapShot_Click, which reads its FileName after the
		/// dialog closes.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFileDlg;
		private LANLALOR.WCL.BallonToolTip ballonToolTip;
		private LanlalorImageMenuItem mnBar1;
		private LanlalorImageMenuItem mnBar2;
		private LanlalorImageMenuItem mnBar3;
		private LanlalorImageMenuItem mnProperty;
		/// <summary>
		/// Docked to fill the form, so every form resize resizes the player; its mouse events, not
		/// the form's, drive dragging and gestures.
		/// </summary>
		private AxWindowsMediaPlayer mediaPlayer;
		private LanlalorImageMenuItem mnDisplayHide;
		private LanlalorImageMenuItem mnWindowSize;
		private LanlalorImageMenuItem mnWindowSize1;
		private LanlalorImageMenuItem mnWindowSize2;
		private LanlalorImageMenuItem mnWindowSize3;
		private LanlalorImageMenuItem mnWindowSize4;
		private LanlalorImageMenuItem mnWindowSizeFit;
		private LanlalorImageMenuItem mnSizeBar1;
		private LanlalorImageMenuItem menuItem1;
		private LanlalorImageMenuItem mnFileOpen;
		private LanlalorImageMenuItem mnTopMost;

		//============================================================================
		// InitializeComponent[デザイナ]
		//
		// 機能
		// フォームのデザイナ初期化
		//============================================================================
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DisplayForm));
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.mnPlay = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnStop = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnPause = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFileOpen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnFullScreen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDisplayHide = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWindowSize = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWindowSize1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWindowSize2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWindowSize3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWindowSize4 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnSizeBar1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnWindowSizeFit = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnSnapShot = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnVolUp = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnVolDown = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnMute = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnProperty = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.ballonToolTip = new LANLALOR.WCL.BallonToolTip(this.components);
			this.mediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
			this.menuItem1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnTopMost = new LANLALOR.WCL.LanlalorImageMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.mediaPlayer)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnPlay,
																						this.mnStop,
																						this.mnPause,
																						this.mnFileOpen,
																						this.mnBar1,
																						this.mnFullScreen,
																						this.mnDisplayHide,
																						this.mnTopMost,
																						this.mnWindowSize,
																						this.mnSnapShot,
																						this.mnBar2,
																						this.mnVolUp,
																						this.mnVolDown,
																						this.mnMute,
																						this.mnBar3,
																						this.mnProperty});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// mnPlay
			// 
			this.mnPlay.Icon = null;
			this.mnPlay.Image = ((System.Drawing.Image)(resources.GetObject("mnPlay.Image")));
			this.mnPlay.Index = 0;
			this.mnPlay.OwnerDraw = true;
			this.mnPlay.ShortCutKey = "Ctrl+P";
			this.mnPlay.Tag = null;
			this.mnPlay.Text = "再生(&P)";
			this.mnPlay.TopLevel = false;
			this.mnPlay.Click += new System.EventHandler(this.mnPlay_Click);
			// 
			// mnStop
			// 
			this.mnStop.Icon = null;
			this.mnStop.Image = ((System.Drawing.Image)(resources.GetObject("mnStop.Image")));
			this.mnStop.Index = 1;
			this.mnStop.OwnerDraw = true;
			this.mnStop.ShortCutKey = "Ctrl+S";
			this.mnStop.Tag = null;
			this.mnStop.Text = "停止(&S)";
			this.mnStop.TopLevel = false;
			this.mnStop.Click += new System.EventHandler(this.mnStop_Click);
			// 
			// mnPause
			// 
			this.mnPause.Icon = null;
			this.mnPause.Image = ((System.Drawing.Image)(resources.GetObject("mnPause.Image")));
			this.mnPause.Index = 2;
			this.mnPause.OwnerDraw = true;
			this.mnPause.ShortCutKey = "Ctrl+A";
			this.mnPause.Tag = null;
			this.mnPause.Text = "一時停止(&A)";
			this.mnPause.TopLevel = false;
			this.mnPause.Click += new System.EventHandler(this.mnPause_Click);
			// 
			// mnFileOpen
			// 
			this.mnFileOpen.Icon = null;
			this.mnFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnFileOpen.Image")));
			this.mnFileOpen.Index = 3;
			this.mnFileOpen.OwnerDraw = true;
			this.mnFileOpen.ShortCutKey = "Ctrl+O";
			this.mnFileOpen.Tag = null;
			this.mnFileOpen.Text = "ファイルを開く(&O)";
			this.mnFileOpen.TopLevel = false;
			this.mnFileOpen.Click += new System.EventHandler(this.mnFileOpen_Click);
			// 
			// mnBar1
			// 
			this.mnBar1.Icon = null;
			this.mnBar1.Image = null;
			this.mnBar1.Index = 4;
			this.mnBar1.OwnerDraw = true;
			this.mnBar1.ShortCutKey = "";
			this.mnBar1.Tag = null;
			this.mnBar1.Text = "-";
			this.mnBar1.TopLevel = false;
			// 
			// mnFullScreen
			// 
			this.mnFullScreen.Icon = null;
			this.mnFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("mnFullScreen.Image")));
			this.mnFullScreen.Index = 5;
			this.mnFullScreen.OwnerDraw = true;
			this.mnFullScreen.ShortCutKey = "F5";
			this.mnFullScreen.Tag = null;
			this.mnFullScreen.Text = "フルスクリーン(&F)";
			this.mnFullScreen.TopLevel = false;
			this.mnFullScreen.Click += new System.EventHandler(this.mnFullScreen_Click);
			// 
			// mnDisplayHide
			// 
			this.mnDisplayHide.Icon = null;
			this.mnDisplayHide.Image = ((System.Drawing.Image)(resources.GetObject("mnDisplayHide.Image")));
			this.mnDisplayHide.Index = 6;
			this.mnDisplayHide.OwnerDraw = true;
			this.mnDisplayHide.ShortCutKey = "";
			this.mnDisplayHide.Tag = null;
			this.mnDisplayHide.Text = "ディスプレイを非表示(&H)";
			this.mnDisplayHide.TopLevel = false;
			this.mnDisplayHide.Click += new System.EventHandler(this.mnDisplayHide_Click);
			// 
			// mnWindowSize
			// 
			this.mnWindowSize.Icon = null;
			this.mnWindowSize.Image = null;
			this.mnWindowSize.Index = 8;
			this.mnWindowSize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnWindowSize1,
																						 this.mnWindowSize2,
																						 this.mnWindowSize3,
																						 this.mnWindowSize4,
																						 this.mnSizeBar1,
																						 this.mnWindowSizeFit});
			this.mnWindowSize.OwnerDraw = true;
			this.mnWindowSize.ShortCutKey = "";
			this.mnWindowSize.Tag = null;
			this.mnWindowSize.Text = "ウィンドウサイズ(&I)";
			this.mnWindowSize.TopLevel = false;
			// 
			// mnWindowSize1
			// 
			this.mnWindowSize1.Icon = null;
			this.mnWindowSize1.Image = null;
			this.mnWindowSize1.Index = 0;
			this.mnWindowSize1.OwnerDraw = true;
			this.mnWindowSize1.ShortCutKey = "";
			this.mnWindowSize1.Tag = null;
			this.mnWindowSize1.Text = "320×240(&A)";
			this.mnWindowSize1.TopLevel = false;
			this.mnWindowSize1.Click += new System.EventHandler(this.mnWindowSize1_Click);
			// 
			// mnWindowSize2
			// 
			this.mnWindowSize2.Icon = null;
			this.mnWindowSize2.Image = null;
			this.mnWindowSize2.Index = 1;
			this.mnWindowSize2.OwnerDraw = true;
			this.mnWindowSize2.ShortCutKey = "";
			this.mnWindowSize2.Tag = null;
			this.mnWindowSize2.Text = "640×480(&B)";
			this.mnWindowSize2.TopLevel = false;
			this.mnWindowSize2.Click += new System.EventHandler(this.mnWindowSize2_Click);
			// 
			// mnWindowSize3
			// 
			this.mnWindowSize3.Icon = null;
			this.mnWindowSize3.Image = null;
			this.mnWindowSize3.Index = 2;
			this.mnWindowSize3.OwnerDraw = true;
			this.mnWindowSize3.ShortCutKey = "";
			this.mnWindowSize3.Tag = null;
			this.mnWindowSize3.Text = "800×600(&C)";
			this.mnWindowSize3.TopLevel = false;
			this.mnWindowSize3.Click += new System.EventHandler(this.mnWindowSize3_Click);
			// 
			// mnWindowSize4
			// 
			this.mnWindowSize4.Icon = null;
			this.mnWindowSize4.Image = null;
			this.mnWindowSize4.Index = 3;
			this.mnWindowSize4.OwnerDraw = true;
			this.mnWindowSize4.ShortCutKey = "";
			this.mnWindowSize4.Tag = null;
			this.mnWindowSize4.Text = "1024×768(&D)";
			this.mnWindowSize4.TopLevel = false;
			this.mnWindowSize4.Click += new System.EventHandler(this.mnWindowSize4_Click);
			// 
			// mnSizeBar1
			// 
			this.mnSizeBar1.Icon = null;
			this.mnSizeBar1.Image = null;
			this.mnSizeBar1.Index = 4;
			this.mnSizeBar1.OwnerDraw = true;
			this.mnSizeBar1.ShortCutKey = "";
			this.mnSizeBar1.Tag = null;
			this.mnSizeBar1.Text = "-";
			this.mnSizeBar1.TopLevel = false;
			// 
			// mnWindowSizeFit
			// 
			this.mnWindowSizeFit.Icon = null;
			this.mnWindowSizeFit.Image = null;
			this.mnWindowSizeFit.Index = 5;
			this.mnWindowSizeFit.OwnerDraw = true;
			this.mnWindowSizeFit.ShortCutKey = "";
			this.mnWindowSizeFit.Tag = null;
			this.mnWindowSizeFit.Text = "ムービーに合わせる(&F)";
			this.mnWindowSizeFit.TopLevel = false;
			this.mnWindowSizeFit.Click += new System.EventHandler(this.mnWindowSizeFit_Click);
			// 
			// mnSnapShot
			// 
			this.mnSnapShot.Icon = null;
			this.mnSnapShot.Image = ((System.Drawing.Image)(resources.GetObject("mnSnapShot.Image")));
			this.mnSnapShot.Index = 9;
			this.mnSnapShot.OwnerDraw = true;
			this.mnSnapShot.ShortCutKey = "";
			this.mnSnapShot.Tag = null;
			this.mnSnapShot.Text = "スナップショット(&N)";
			this.mnSnapShot.TopLevel = false;
			this.mnSnapShot.Click += new System.EventHandler(this.mnSnapShot_Click);
			// 
			// mnBar2
			// 
			this.mnBar2.Icon = null;
			this.mnBar2.Image = null;
			this.mnBar2.Index = 10;
			this.mnBar2.OwnerDraw = true;
			this.mnBar2.ShortCutKey = "";
			this.mnBar2.Tag = null;
			this.mnBar2.Text = "-";
			this.mnBar2.TopLevel = false;
			// 
			// mnVolUp
			// 
			this.mnVolUp.Icon = null;
			this.mnVolUp.Image = ((System.Drawing.Image)(resources.GetObject("mnVolUp.Image")));
			this.mnVolUp.Index = 11;
			this.mnVolUp.OwnerDraw = true;
			this.mnVolUp.ShortCutKey = "";
			this.mnVolUp.Tag = null;
			this.mnVolUp.Text = "音量を上げる(&U)";
			this.mnVolUp.TopLevel = false;
			this.mnVolUp.Click += new System.EventHandler(this.mnVolUp_Click);
			// 
			// mnVolDown
			// 
			this.mnVolDown.Icon = null;
			this.mnVolDown.Image = ((System.Drawing.Image)(resources.GetObject("mnVolDown.Image")));
			this.mnVolDown.Index = 12;
			this.mnVolDown.OwnerDraw = true;
			this.mnVolDown.ShortCutKey = "";
			this.mnVolDown.Tag = null;
			this.mnVolDown.Text = "音量を下げる(&D)";
			this.mnVolDown.TopLevel = false;
			this.mnVolDown.Click += new System.EventHandler(this.mnVolDown_Click);
			// 
			// mnMute
			// 
			this.mnMute.Icon = null;
			this.mnMute.Image = ((System.Drawing.Image)(resources.GetObject("mnMute.Image")));
			this.mnMute.Index = 13;
			this.mnMute.OwnerDraw = true;
			this.mnMute.ShortCutKey = "";
			this.mnMute.Tag = null;
			this.mnMute.Text = "ミュート(&M)";
			this.mnMute.TopLevel = false;
			this.mnMute.Click += new System.EventHandler(this.mnMute_Click);
			// 
			// mnBar3
			// 
			this.mnBar3.Icon = null;
			this.mnBar3.Image = null;
			this.mnBar3.Index = 14;
			this.mnBar3.OwnerDraw = true;
			this.mnBar3.ShortCutKey = "";
			this.mnBar3.Tag = null;
			this.mnBar3.Text = "-";
			this.mnBar3.TopLevel = false;
			// 
			// mnProperty
			// 
			this.mnProperty.Icon = null;
			this.mnProperty.Image = null;
			this.mnProperty.Index = 15;
			this.mnProperty.OwnerDraw = true;
			this.mnProperty.ShortCutKey = "";
			this.mnProperty.Tag = null;
			this.mnProperty.Text = "プロパティ(&R)";
			this.mnProperty.TopLevel = false;
			this.mnProperty.Click += new System.EventHandler(this.mnProperty_Click);
			// 
			// saveFileDlg
			// 
			this.saveFileDlg.DefaultExt = "*.jpg";
			this.saveFileDlg.Filter = "JPEGファイル(*.jpg)|*.jpg";
			this.saveFileDlg.RestoreDirectory = true;
			this.saveFileDlg.Title = "ファイルを保存";
			// 
			// mediaPlayer
			// 
			this.mediaPlayer.AllowDrop = true;
			this.mediaPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mediaPlayer.Enabled = true;
			this.mediaPlayer.Location = new System.Drawing.Point(0, 0);
			this.mediaPlayer.Name = "mediaPlayer";
			this.mediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("mediaPlayer.OcxState")));
			this.mediaPlayer.Size = new System.Drawing.Size(488, 469);
			this.mediaPlayer.TabIndex = 1;
			this.mediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.mediaPlayer_PlayStateChange);
			this.mediaPlayer.OpenStateChange += new AxWMPLib._WMPOCXEvents_OpenStateChangeEventHandler(this.mediaPlayer_OpenStateChange);
			this.mediaPlayer.MouseDownEvent += new AxWMPLib._WMPOCXEvents_MouseDownEventHandler(this.mediaPlayer_MouseDownEvent);
			this.mediaPlayer.DoubleClickEvent += new AxWMPLib._WMPOCXEvents_DoubleClickEventHandler(this.mediaPlayer_DoubleClickEvent);
			this.mediaPlayer.MouseUpEvent += new AxWMPLib._WMPOCXEvents_MouseUpEventHandler(this.mediaPlayer_MouseUpEvent);
			this.mediaPlayer.Warning += new AxWMPLib._WMPOCXEvents_WarningEventHandler(this.mediaPlayer_Warning);
			this.mediaPlayer.MouseMoveEvent += new AxWMPLib._WMPOCXEvents_MouseMoveEventHandler(this.mediaPlayer_MouseMoveEvent);
			// 
			// menuItem1
			// 
			this.menuItem1.Icon = null;
			this.menuItem1.Image = null;
			this.menuItem1.Index = -1;
			this.menuItem1.OwnerDraw = true;
			this.menuItem1.ShortCutKey = "";
			this.menuItem1.Tag = null;
			this.menuItem1.Text = "aaa";
			this.menuItem1.TopLevel = false;
			// 
			// mnTopMost
			// 
			this.mnTopMost.Index = 7;
			this.mnTopMost.Text = "最前面に表示(&T)";
			this.mnTopMost.Click += new System.EventHandler(this.mnTopMost_Click);
			// 
			// DisplayForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(488, 469);
			this.ContextMenu = this.contextMenu;
			this.ControlBox = false;
			this.Controls.Add(this.mediaPlayer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 120);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DisplayForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DisplayForm_KeyDown);
			this.Resize += new System.EventHandler(this.DisplayForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DisplayForm_Closing);
			this.Load += new System.EventHandler(this.DisplayForm_Load);
			this.Move += new System.EventHandler(this.DisplayForm_Move);
			((System.ComponentModel.ISupportInitialize)(this.mediaPlayer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//============================================================================
		// FormHide [メソッド]
		//
		// 機能
		// ディスプレイフォームを非表示にする
		//============================================================================
		public void FormHide()
		{
			// Use this instead of calling Hide directly so IsShow becomes false.
			this.Hide();
			this._IsShow = false;
		}

		//============================================================================
		// ChangeWindowSize [メソッド]
		//
		// 機能
		// フォームの幅を指定したサイズに変更する
		// 引数  DisplaySize	：　[in]ディスプレイサイズ
		// 戻り値   なし
		//============================================================================
		private void ChangeWindowSize(DisplaySize dSize)
		{
			//フルスクリーンの場合はフルスクリーンを解除
			if(this.IsFullScreen) this.IsFullScreen = false;

			// Preset sizes set the outer form Size, borders included, so the video area is a
			// little smaller than the named size.
			switch(dSize)
			{
				case DisplaySize.W320H240:
					this.Size = new System.Drawing.Size(320,240);
					break;
				case DisplaySize.W640H480:
					this.Size = new System.Drawing.Size(640,480);
					break;
				case DisplaySize.W800H600:
					this.Size = new System.Drawing.Size(800,600);
					break;
				case DisplaySize.W1024H768:
					this.Size = new System.Drawing.Size(1024,768);
					break;
				// Example: media with a 640 by 360 source gives a 640 by 360 form; with no current
				// media the method returns with only the full-screen exit done.
				case DisplaySize.MovieFit:
				{
					if(this.mediaPlayer.currentMedia == null)
					{
						return;
					}
					int w = this.mediaPlayer.currentMedia.imageSourceWidth;
					int h = this.mediaPlayer.currentMedia.imageSourceHeight;
					
					// A zero width or height is skipped so the form is never collapsed to zero
					// size; the window then keeps its current size.
					if((w != 0) && (h != 0))	
					{
						this.Size = new System.Drawing.Size(w,h);
					}
				}
				break;
			}
		}
		#endregion

		#region メソッド

		//============================================================================
		// DisplayForm_Load [イベント]
		//
		// 機能
		// フォームのロード時
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void DisplayForm_Load(object sender, System.EventArgs e){
			// Marks the form as shown on first load; OnActivated sets the same flag when the form
			// comes back.
			this._IsShow = true;
		}

		/// <summary>
		/// Re-marks the form as shown whenever it is activated, which covers showing it again after
		/// FormHide.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			this._IsShow = true;
		}

		//============================================================================
		// [mediaPlayer_MouseMoveEvent]
		//
		// 機能
		// マウスが移動したとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mediaPlayer_MouseMoveEvent(object sender, AxWMPLib._WMPOCXEvents_MouseMoveEvent e)
		{
		}

		//============================================================================
		// mediaPlayer_MouseDownEvent [イベント]
		//
		// 機能
		// マウスのボタンが押されたときに呼ばれる
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mediaPlayer_MouseDownEvent(object sender, AxWMPLib._WMPOCXEvents_MouseDownEvent e)
		{
			// Fetched again here instead of using _controller; both come from
			// MediaController.GetController.
			MediaController cont = MediaController.GetController();

			//マウス左押下
			if(e.nButton == 1)
			{
				//フルスクリーン以外の場合はドラッグ可能に
				if(!this.IsFullScreen)
				{
					//コントロールキーが押された場合はムーブモードを起動しない
					if(Control.ModifierKeys != Keys.Control)
					{
						// Releasing the capture and sending a non-client left-button-down on the
						// caption makes Windows move the form as if its title bar were dragged.
						// The check compares ModifierKeys to Control alone, so only a plain Ctrl
						// press skips the move; Ctrl with another modifier still moves.
						Win32.ReleaseCapture();
						Win32.SendMessage(this.Handle, Win32.WM_NCLBUTTONDOWN, Win32.HTCAPTION, 0);
					}

					// ディスプレイフォームとコントロールフォームの前後を交互に入れ替える
					if(_IsControlFormFront)
					{
						// Each windowed left click raises one form and flips the flag, so clicks
						// alternate: the first raises the control form, the next this form.
						this.BringToFront();
					}
					else	
					{
						cont.ControlForm.BringToFront();
					}
					_IsControlFormFront = !_IsControlFormFront;
				}
				//フルスクリーンの場合はコントローラを表示
				else
				{					
					// In full screen the click toggles whether the control form stays above this
					// topmost form; turning it off also reactivates this form so it covers the
					// control form again.
					if(cont.ControlForm.TopMost)
					{
						cont.ControlForm.TopMost = false;
						this.Activate();

						this._IsControlFormFrontOnFullScreen = false;
					}
					else
					{
						cont.ControlForm.TopMost = true;

						this._IsControlFormFrontOnFullScreen = true;
					}
				}
			}
			//マウス右押下
			else if(e.nButton == 2)
			{
				//マウスジェスチャが有効であれば
				if(cont.Config.EnabledGesture)
				{
					// Gesture recording runs until the right button is released and FinishGesture
					// is called in mediaPlayer_MouseUpEvent.
					this._mouseGesture.StartGesture();				//マウスフック開始
					this._workedGesture = true;
				}
			}
		}

		//============================================================================
		// mediaPlayer_MouseUpEvent [イベント]
		//
		// 機能
		// マウスのボタンが離されたときに呼ばれる
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mediaPlayer_MouseUpEvent (object sender, AxWMPLib._WMPOCXEvents_MouseUpEvent e)
		{
			//右クリック
			if(e.nButton == 2)
			{
				// Holds the form's monitor while the gesture is finished and its command or the
				// menu runs.
				lock(this)
				{
					MediaController cont = MediaController.GetController();

					//マウスジェスチャが有効であれば
					if(cont.Config.EnabledGesture)
					{
						// The returned list holds the recorded strokes; its count decides between
						// menu and command below.
						System.Collections.IList proc = this._mouseGesture.FinishGesture();	//リストが空の場合はコンテキストを表示

						if(proc.Count == 0) 
						{
							// A right click with no movement records no strokes, so it behaves as
							// an ordinary context-menu click at the release point.
							this.contextMenu.Show(this,new System.Drawing.Point(e.fX,e.fY));
						}
						//ノーマルモード、フルスクリーンモード両方有効
						else if(this._workedGesture)
						{
							//ジェスチャコマンドの生成
							IKeyCommand command = GesCommandFactory.Create(proc);
							
							//コマンドの実行
							command.Execute();
							
							//ワークフラグのオフ
							this._workedGesture = false;
						}
					}
					//無効であればコンテキストを表示
					else
					{
						//コンテキストメニュー表示
						//default用のコンテキストメニューがうまく動かないためここでセットする
						this.ContextMenu = this.contextMenu;
						// The menu is attached only while it is shown and detached again
						// afterwards, so in this branch the form has no ContextMenu between
						// clicks.
						this.contextMenu.Show(this,new System.Drawing.Point(e.fX,e.fY));
						this.ContextMenu = null;
					}
				}
			}
		}
		
		//============================================================================
		// mediaPlayer_DoubleClickEvent [イベント]
		//
		// 機能
		// マウスがダブルクリックされたとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mediaPlayer_DoubleClickEvent(object sender, AxWMPLib._WMPOCXEvents_DoubleClickEvent e)
		{
			//フリップ
			IsFullScreen = !IsFullScreen;
		}

		//============================================================================
		// DisplayForm_Move [イベント]
		//
		// 機能
		// ディスプレイフォームが移動したとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void DisplayForm_Move(object sender, EventArgs e)
		{
			// Repaints the player after the form moves.
			this.mediaPlayer.Refresh();
		}

		//============================================================================
		// DisplayForm_KeyDown [イベント]
		//
		// 機能
		// ディスプレイフォームのキーが押下された時
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void DisplayForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so keys pressed while the player has focus also reach this
			// handler; each key becomes a command from KeyCommandFactory and is run at once.
			IKeyCommand command = KeyCommandFactory.Create(e);
			command.Execute();
		}

		//============================================================================
		// DisplayForm_Resize[イベント]
		//
		// 機能
		// ディスプレイフォームのサイズが変更されたとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void DisplayForm_Resize(object sender, EventArgs e)
		{
			// Resize already redraws the form through ResizeRedraw; this also repaints the hosted
			// player.
			this.mediaPlayer.Refresh();
		}

		//============================================================================
		// DisplayForm_Closing [イベント]
		//
		// 機能
		// ディスプレイフォームが閉じる前に呼ばれる
		// コントローラでプロジェクトが終了できるかを検査し、
		// 不可能であれば処理を取り消す
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void DisplayForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//プロジェクトは終了できるか？
			if(!_controller.CanClose) 
			{
				//終了できなければ全ての情報を開放し、処理を取り消す
				this._controller.Dispose();
				// When the controller reports it cannot close, it is disposed and this close is
				// cancelled, so the form stays open.
				e.Cancel = true;
			}
		}
		#endregion

		#region ウィンドウサイズ用メソッド
		private void mnWindowSize1_Click(object sender, System.EventArgs e)
		{
			// Each size item maps to one DisplaySize value; ChangeWindowSize leaves full screen
			// first.
			this.ChangeWindowSize(DisplaySize.W320H240);
		}

		private void mnWindowSize2_Click(object sender, System.EventArgs e)
		{
			this.ChangeWindowSize(DisplaySize.W640H480);
		}

		private void mnWindowSize3_Click(object sender, System.EventArgs e)
		{
			this.ChangeWindowSize(DisplaySize.W800H600);
		}

		private void mnWindowSize4_Click(object sender, System.EventArgs e)
		{
			this.ChangeWindowSize(DisplaySize.W1024H768);
		}

		private void mnWindowSizeFit_Click(object sender, System.EventArgs e)
		{
			// Sizes the form to the current media's source size; nothing changes in size when no
			// media is loaded or a source dimension is zero.
			this.ChangeWindowSize(DisplaySize.MovieFit);
		}

		private void mnTopMost_Click(object sender, System.EventArgs e)
		{
			// Toggles topmost; contextMenu_Popup disables this item in full screen, where the
			// IsFullScreen setter manages TopMost.
			this.TopMost = !this.TopMost;
			
		}
		#endregion

		#region コンテキストメニューのメソッド
		//============================================================================
		// mnPlay_Click [イベント]
		//
		// 機能
		// 再生メニューがクリックされた時
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnPlay_Click(object sender, System.EventArgs e)
		{
			//再生
			this._controller.ControlForm.Play();			
		}

		//============================================================================
		// mnStop_Click [イベント]
		//
		// 機能
		// 停止メニューがクリックされた時
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnStop_Click(object sender, System.EventArgs e)
		{
			//停止
			this._controller.ControlForm.Stop();
		}

		//============================================================================
		// mnPause_Click [イベント]
		//
		// 機能
		// 一時停止メニューがクリックされた時
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnPause_Click(object sender, System.EventArgs e)
		{
			// Repaints this form before the pause is sent to the control form.
			this.Refresh();
			//一時停止
			this._controller.ControlForm.Pause();
		}

		//============================================================================
		// mnFileOpen_Click [イベント]
		//
		// 機能
		// ファイルを開くメニューがクリックされた時
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnFileOpen_Click(object sender, System.EventArgs e)
		{
			//ファイルを開く
			this._controller.ControlForm.FileOpen();
		}

		//============================================================================
		// mnFullScreen_Click [イベント]
		//
		// 機能
		// フルスクリーンメニューがクリックされたとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnFullScreen_Click(object sender, System.EventArgs e)
		{
			// Routes through the IsFullScreen setter so the windowed bounds are saved or restored.
			this.IsFullScreen = !this.IsFullScreen;
		}

		//============================================================================
		// mnDisplayHide_Click [イベント]
		//
		// 機能
		// ディスプレイを非表示のクリック
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnDisplayHide_Click(object sender, System.EventArgs e)
		{
			// Hides through FormHide so IsShow is cleared.
			this.FormHide();
		}

		//============================================================================
		// mnVolUp_Click[イベント]
		//
		// 機能
		// 音量を上げるがクリックされたとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnVolUp_Click(object sender, System.EventArgs e)
		{
			// Volume goes through the control form's volume bar rather than the player settings,
			// so the bar and whatever listens to it stay in step. Example: 80 becomes 90; at 100
			// it stays at 100.
			LanlalorColorTrackBar ctl = _controller.ControlForm.volumeBar;

			//音量１０アップ
			if(ctl.Value >= 100) 
			{
				ctl.Value = 100;
				return;
			}
			else	ctl.Value += 10;
		}

		//============================================================================
		// mnVolDown_Click[イベント]
		//
		// 機能
		// 音量を下げるがクリックされたとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnVolDown_Click(object sender, System.EventArgs e)
		{
			// Mirror of volume up: 30 becomes 20, and at 0 it stays at 0.
			LanlalorColorTrackBar ctl = _controller.ControlForm.volumeBar;

			//音量１０ダウン
			if(ctl.Value <= 0) 
			{
				ctl.Value = 0;
				return;
			}
			else	ctl.Value -= 10;
		}

		//============================================================================
		// mnMute_Click[イベント]
		//
		// 機能
		// ミュートがクリックされたとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnMute_Click(object sender, System.EventArgs e)
		{
			// Flips the player's mute and the menu check mark as two separate toggles, each from
			// its own current value.
			this.mediaPlayer.settings.mute = !this.mediaPlayer.settings.mute;
			this.mnMute.Checked = !this.mnMute.Checked;
		}

		//============================================================================
		// mnSnapShot_Click [イベント]
		//
		// 機能
		// スナップショットメニューがクリックされた時
		// 一時停止中以外では実行しない
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnSnapShot_Click(object sender, System.EventArgs e)
		{
			//一時停止中のみ実行可能
			if(this.mediaPlayer.playState != WMPLib.WMPPlayState.wmppsPaused)
			{
				// Snapshots are taken only while paused; in any other play state a warning is
				// shown and nothing is saved.
				System.Windows.Forms.MessageBox.Show("スナップショットは一時停止中のみ実行可能です。",
													 										"警告",
                                          			 										System.Windows.Forms.MessageBoxButtons.OK,
                                          			 										System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			// Any exception from the dialog, the capture or the save ends here and is shown as a
			// save-failure message.
			try
			{
				// Any result other than Cancel proceeds, and the chosen path comes from
				// saveFileDlg.FileName.
				DialogResult res = saveFileDlg.ShowDialog();
				if(res != DialogResult.Cancel)
				{
					//再描画
					this.Refresh();

					//スナップショット取得
					System.Drawing.Image img = ScreenShotUtility.GetScreenShot(this.mediaPlayer.Handle,this.mediaPlayer.Width,this.mediaPlayer.Height);
					
					// The finally disposes the image even when Save throws; that exception then
					// reaches the outer catch.
					try
					{
						//画像を保存
						img.Save(saveFileDlg.FileName,ImageFormat.Jpeg);
					}
					finally
					{
						//リソース開放
						img.Dispose();
						img = null;
					}
				}
			}
			catch(Exception)
			{
				//保存失敗
				System.Windows.Forms.MessageBox.Show("スナップショットの保存に失敗しました。",
																		"エラー",
                                          			 	System.Windows.Forms.MessageBoxButtons.OK,
                                          			 	System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		//============================================================================
		// contextMenu_Popup  [イベント]
		//
		// 機能
		// コンテキストメニューがポップアップしたとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void contextMenu_Popup(object sender, System.EventArgs e)
		{
			// Rebuilds item states each time the menu opens, because full screen, topmost and
			// player state can change between openings.
			if(this.IsFullScreen) 
			{
				this.mnFullScreen.Checked = true;
				// Topmost is disabled in full screen because the IsFullScreen setter forces
				// TopMost on and, on exit, off.
				this.mnTopMost.Enabled = false;
			}
			else
			{
				this.mnFullScreen.Checked = false;
				this.mnTopMost.Enabled = true;
			}

			//最前面表示のオン、オフ
			mnTopMost.Checked = this.TopMost;

			//DirectShowのスナップショットのバグ回避
			if(DirectShowUtility.EnabledDirectShowEmulation()) 
			{
				// Snapshot is disabled whenever DirectShowUtility.EnabledDirectShowEmulation
				// returns true, and enabled again otherwise.
				mnSnapShot.Enabled = false;
			}
			else
			{
				mnSnapShot.Enabled = true;
			}
		}

		//============================================================================
		// mnProperty_Click[イベント]
		//
		// 機能
		// プロパティがクリックされたとき
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mnProperty_Click(object sender, System.EventArgs e)
		{
			//カレントメディアにファイルが再生中であれば、プロパティを表示
			if(this.mediaPlayer.currentMedia != null)
			{
				// The property dialog opens only when the player has current media; with none the
				// click does nothing.
				PropertyForm dlg = new PropertyForm();
	
				// Copies this form's topmost flag so the modal dialog is not hidden behind a
				// topmost display form.
				if(this.TopMost) dlg.TopMost = true;
	
				dlg.ShowDialog();
			}
		}
		#endregion

		#region プレーヤ用メソッド

		//============================================================================
		// mediaPlayer_OpenStateChange [イベント]
		//
		// 機能
		// メディアプレーヤのオープン状態変化イベント
		// リスト設定中はステータスを表示、メディアオープン後はタイトル、プレイリストを反映させる
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mediaPlayer_OpenStateChange(object sender, AxWMPLib._WMPOCXEvents_OpenStateChangeEvent e)
		{
			// Each open state the player reports either updates the playlist form's status text or
			// is ignored; states without a case do nothing.
			switch(e.newState)
			{
				case 0:
					break;
				case 1:
					break;
				case 2:
					break;
				case 3:
					this._controller.PlayListForm.SetStatus("リスト接続中");
					break;
				case 4:
				case 5:
					this._controller.PlayListForm.SetStatus("リスト読込中");
					break;
				case 6:
					this._controller.PlayListForm.SetStatus("リストオープン");
					break;
				case 7:
				{
					this._controller.PlayListForm.SetStatus("リスト取得中");

					// The temporary playlist step is invoked on the playlist control's thread
					// through BeginInvoke, not run on this one.
					System.Windows.Forms.MethodInvoker playListLoader = new MethodInvoker(this._controller.SetTempPlayListRun);
					IAsyncResult res = this._controller.PlayListForm.PlayListControl.BeginInvoke(playListLoader);
					
					//処理待ち
					while(!res.IsCompleted)
					{
						// Polls until that step completes, so SetPlayList below never starts
						// before the temporary playlist is set.
						DateTimeUtility.WaitTime(15);
					}

					//プレイリストの取得
					playListLoader = new MethodInvoker(this._controller.SetPlayList);
					// A delegate BeginInvoke runs SetPlayList on a thread-pool thread, and its
					// result is never collected, so this handler returns without waiting for it.
					playListLoader.BeginInvoke(null,null);
					
					break;
				}
				case 8:
					break;
				case 9:
					break;
				case 10:
					this._controller.PlayListForm.SetStatus("メディア接続中");
					break;
				case 11:
					this._controller.PlayListForm.SetStatus("メディア取得中");
					break;
				case 12:
					this._controller.PlayListForm.SetStatus("メディアオープン");
					break;
				case 13:
					//タイトルの取得
					this._controller.ControlForm.SetTitle();
					// On this state the title is refreshed, the playing item is recolored and the
					// status text is updated, in that order.
					this._controller.PlayListForm.PlayItemColorChange(true);
					this._controller.PlayListForm.SetStatus("メディア再生中");
					break;
			}
		}

		//============================================================================
		// PlayStateChange [イベント]
		//
		// 機能
		// プレーヤーの状態が変化した場合に発生
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mediaPlayer_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
		{
		}
		#endregion

		//============================================================================
		// mediaPlayer_Warning [イベント]
		//
		// 機能
		// メディアプレーヤが警告を受け取った時に呼ばれる
		// 引数  sender：　イベントが発行されたオブジェクト
		//			 e：				イベント情報
		//  戻り値                 	：　なし
		//============================================================================
		private void mediaPlayer_Warning(object sender, AxWMPLib._WMPOCXEvents_WarningEvent e)
		{
			//エラーを表示
			System.Windows.Forms.MessageBox.Show(e.description,
																	"エラー",
																	System.Windows.Forms.MessageBoxButtons.OK,
																	System.Windows.Forms.MessageBoxIcon.Warning);
		}
	}
}
