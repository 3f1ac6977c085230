/*
 * A hidden, zero-opacity owner window that builds the media controller, its forms and services on
 * load, then switches the player between visible windows in the taskbar and a notify-area icon.
 * Load hides this form through a background thread marshalled back to the UI thread, reads the
 * configuration and acts on command-line options: "/c" opens codec information and starts in the
 * tray, "/a" appends files without playing, and anything else replaces the playlist and plays.
 * Messages received as WM_COPYDATA, whether through this window or through the notify icon, all
 * end in AppendItems. The notify icon exists only while the owned forms are hidden, so whether
 * _notify is null decides how the volume items act. A half-second timer starts the scheduled play
 * and stop items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.EvmeLio.Skin;

using WMPLib;

namespace LANLALOR.EvmeLio {
	/// <summary>
	/// Dummy.
	/// </summary>
	public class DummyMain : LanlalorFlatMenuForm {

		#region field

		/// <summary>
		/// Shared by this form and the notify icon; contextMenu_Popup rebuilds parts of it each
		/// time it opens.
		/// </summary>
		public ContextMenu contextMenu;
		private LanlalorImageMenuItem mnPlay;
		private LanlalorImageMenuItem mnStop;
		private LanlalorImageMenuItem mnPause;
		private LanlalorImageMenuItem mnPrevious;
		private LanlalorImageMenuItem mnNext;
		private LanlalorImageMenuItem mnVolumeUp;
		private LanlalorImageMenuItem mnVolumeDown;
		private LanlalorImageMenuItem mnMute;
		private LanlalorImageMenuItem mnBar1;
		private LanlalorImageMenuItem mnBar2;
		private LanlalorImageMenuItem mnBar3;
		private LanlalorImageMenuItem mnProperty;
		private LanlalorImageMenuItem mnCancel;
		public LanlalorImageMenuItem mnExit;
		private LanlalorImageMenuItem mnVersion;
		private LanlalorImageMenuItem mnSetting;
		private LanlalorImageMenuItem mnBar5;
		private LanlalorImageMenuItem mnDvdMenu;
		private LanlalorImageMenuItem mnDvdTitle;
		private LanlalorImageMenuItem mnDvdTop;
		/// <summary>
		/// Add media system FileDrop timer.
		/// </summary>
		private System.Windows.Forms.Timer _appendTimer;

		private LanlalorImageMenuItem mnCodecHelp;
		private LanlalorImageMenuItem mnShowFavorites;

		private LanlalorImageMenuItem mnBar6;

		private LanlalorImageMenuItem mnSkin;
		private LanlalorImageMenuItem mnBar7;
		private LanlalorImageMenuItem mnHelpIndex;
		private LanlalorImageMenuItem mnSound;
		private LanlalorImageMenuItem mnHelp;

		private System.ComponentModel.Container components = null;

		private LanlalorImageMenuItem mnVersionConfirm;
		private LanlalorImageMenuItem mnImplCodec;
		/// <summary>
		/// Non-null only between CreateNotifyIcon and DisposeNotifyIcon; the volume handlers and
		/// SetNotifyText test it.
		/// </summary>
		private LanlalorNotifyIcon _notify = null;
		/// <summary>
		/// Set in DummyMain_Load; handlers that run before Load finishes must not rely on it.
		/// </summary>
		private MediaController _controller = null;

		/// <summary>
		/// Auto on/off timer.
		/// </summary>
		private System.Windows.Forms.Timer _onOffTimer;
		/// <summary>
		/// True from a "/c" start until the first click on the notify icon, which then shows the
		/// main windows.
		/// </summary>
		private bool _isCodecInfoRun = false;

		#endregion field end

		#region constructor

		public DummyMain() {

			InitializeComponent();

			// Add media system FileDrop timer. 
			this._appendTimer = new System.Windows.Forms.Timer();
			// Both timers tick every 500 ms but stay disabled here; the on/off timer is enabled at
			// the end of DummyMain_Load.
			this._appendTimer.Interval = 500;
			this._appendTimer.Enabled = false;
			this._appendTimer.Tick += new EventHandler(AppendTimer_Tick);

			this._onOffTimer = new System.Windows.Forms.Timer();
			this._onOffTimer.Interval = 500;
			this._onOffTimer.Enabled = false;
			this._onOffTimer.Tick += new EventHandler(OnOffTimer_Tick);
			
			// The window icon comes from the embedded "App.ico" resource, and CreateNotifyIcon
			// later copies it to the tray icon.
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream stream = assembly.GetManifestResourceStream(typeof(DummyMain), "App.ico");
			this.Icon = new Icon(stream);

			// Assigns the menu built in InitializeComponent, so right-clicking the hidden form and
			// the tray icon show the same menu.
			this.ContextMenu = this.contextMenu;
		}

		/// <summary>
		/// Disposes designer components only; the controller is disposed through the Exit item or
		/// Closing.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the top-level context menu in the AddRange order, with the DVD, volume and help
		/// submenus. The form itself is 24x24, borderless, zero opacity and keyed transparent on
		/// white, so it never shows.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DummyMain));
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.mnPlay = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnStop = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnPause = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar1 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnShowFavorites = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar6 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnPrevious = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnNext = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDvdMenu = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDvdTop = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDvdTitle = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar2 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnSound = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnVolumeUp = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnVolumeDown = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnMute = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnProperty = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnSkin = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar7 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnSetting = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelp = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelpIndex = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnCodecHelp = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnVersion = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnVersionConfirm = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnBar5 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnCancel = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnExit = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnImplCodec = new LANLALOR.WCL.LanlalorImageMenuItem();
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new LANLALOR.WCL.LanlalorImageMenuItem[] {
																					 this.mnPlay,
																					 this.mnStop,
																					 this.mnPause,
																					 this.mnBar1,
																					 this.mnShowFavorites,
																					 this.mnBar6,
																					 this.mnPrevious,
																					 this.mnNext,
																					 this.mnDvdMenu,
																					 this.mnBar2,
																					 this.mnSound,
																					 this.mnProperty,
																					 this.mnBar3,
																					 this.mnSkin,
																					 this.mnBar7,
																					 this.mnSetting,
																					 this.mnImplCodec,
																					 this.mnHelp,
																					 this.mnBar5,
																					 this.mnCancel,
																					 this.mnExit});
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
			// mnBar1
			// 
			this.mnBar1.Icon = null;
			this.mnBar1.Image = null;
			this.mnBar1.Index = 3;
			this.mnBar1.OwnerDraw = true;
			this.mnBar1.ShortCutKey = "";
			this.mnBar1.Tag = null;
			this.mnBar1.Text = "-";
			this.mnBar1.TopLevel = false;
			// 
			// mnShowFavorites
			// 
			this.mnShowFavorites.Icon = ((System.Drawing.Icon)(resources.GetObject("mnShowFavorites.Icon")));
			this.mnShowFavorites.Image = null;
			this.mnShowFavorites.Index = 4;
			this.mnShowFavorites.OwnerDraw = true;
			this.mnShowFavorites.ShortCutKey = "";
			this.mnShowFavorites.Tag = null;
			this.mnShowFavorites.Text = "お気に入りの表示(&F)...";
			this.mnShowFavorites.TopLevel = false;
			this.mnShowFavorites.Click += new System.EventHandler(this.mnShowFavorites_Click);
			// 
			// mnBar6
			// 
			this.mnBar6.Icon = null;
			this.mnBar6.Image = null;
			this.mnBar6.Index = 5;
			this.mnBar6.OwnerDraw = true;
			this.mnBar6.ShortCutKey = "";
			this.mnBar6.Tag = null;
			this.mnBar6.Text = "-";
			this.mnBar6.TopLevel = false;
			// 
			// mnPrevious
			// 
			this.mnPrevious.Icon = null;
			this.mnPrevious.Image = null;
			this.mnPrevious.Index = 6;
			this.mnPrevious.OwnerDraw = true;
			this.mnPrevious.ShortCutKey = "Ctrl+B";
			this.mnPrevious.Tag = null;
			this.mnPrevious.Text = "前へ(&B)";
			this.mnPrevious.TopLevel = false;
			this.mnPrevious.Click += new System.EventHandler(this.mnPrevious_Click);
			// 
			// mnNext
			// 
			this.mnNext.Icon = null;
			this.mnNext.Image = null;
			this.mnNext.Index = 7;
			this.mnNext.OwnerDraw = true;
			this.mnNext.ShortCutKey = "Ctrl+N";
			this.mnNext.Tag = null;
			this.mnNext.Text = "次へ(&N)";
			this.mnNext.TopLevel = false;
			this.mnNext.Click += new System.EventHandler(this.mnNext_Click);
			// 
			// mnDvdMenu
			// 
			this.mnDvdMenu.Icon = null;
			this.mnDvdMenu.Image = ((System.Drawing.Image)(resources.GetObject("mnDvdMenu.Image")));
			this.mnDvdMenu.Index = 8;
			this.mnDvdMenu.MenuItems.AddRange(new LANLALOR.WCL.LanlalorImageMenuItem[] {
																				   this.mnDvdTop,
																				   this.mnDvdTitle});
			this.mnDvdMenu.OwnerDraw = true;
			this.mnDvdMenu.ShortCutKey = "";
			this.mnDvdMenu.Tag = null;
			this.mnDvdMenu.Text = "DVDメニュー(&D)";
			this.mnDvdMenu.TopLevel = false;
			// 
			// mnDvdTop
			// 
			this.mnDvdTop.Icon = null;
			this.mnDvdTop.Image = null;
			this.mnDvdTop.Index = 0;
			this.mnDvdTop.OwnerDraw = true;
			this.mnDvdTop.ShortCutKey = "";
			this.mnDvdTop.Tag = null;
			this.mnDvdTop.Text = "トップへ(&O)";
			this.mnDvdTop.TopLevel = false;
			this.mnDvdTop.Click += new System.EventHandler(this.mnDvdTop_Click);
			// 
			// mnDvdTitle
			// 
			this.mnDvdTitle.Icon = null;
			this.mnDvdTitle.Image = null;
			this.mnDvdTitle.Index = 1;
			this.mnDvdTitle.OwnerDraw = true;
			this.mnDvdTitle.ShortCutKey = "";
			this.mnDvdTitle.Tag = null;
			this.mnDvdTitle.Text = "タイトルへ(&T)";
			this.mnDvdTitle.TopLevel = false;
			this.mnDvdTitle.Click += new System.EventHandler(this.mnDvdTitle_Click);
			// 
			// mnBar2
			// 
			this.mnBar2.Icon = null;
			this.mnBar2.Image = null;
			this.mnBar2.Index = 9;
			this.mnBar2.OwnerDraw = true;
			this.mnBar2.ShortCutKey = "";
			this.mnBar2.Tag = null;
			this.mnBar2.Text = "-";
			this.mnBar2.TopLevel = false;
			// 
			// mnSound
			// 
			this.mnSound.Icon = null;
			this.mnSound.Image = null;
			this.mnSound.Index = 10;
			this.mnSound.MenuItems.AddRange(new LANLALOR.WCL.LanlalorImageMenuItem[] {
																				 this.mnVolumeUp,
																				 this.mnVolumeDown,
																				 this.mnMute});
			this.mnSound.OwnerDraw = true;
			this.mnSound.ShortCutKey = "";
			this.mnSound.Tag = null;
			this.mnSound.Text = "音量(&S)";
			this.mnSound.TopLevel = false;
			// 
			// mnVolumeUp
			// 
			this.mnVolumeUp.Icon = null;
			this.mnVolumeUp.Image = ((System.Drawing.Image)(resources.GetObject("mnVolumeUp.Image")));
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
			this.mnVolumeDown.Image = ((System.Drawing.Image)(resources.GetObject("mnVolumeDown.Image")));
			this.mnVolumeDown.Index = 1;
			this.mnVolumeDown.OwnerDraw = true;
			this.mnVolumeDown.ShortCutKey = "";
			this.mnVolumeDown.Tag = null;
			this.mnVolumeDown.Text = "音量を下げる(&W)";
			this.mnVolumeDown.TopLevel = false;
			this.mnVolumeDown.Click += new System.EventHandler(this.mnVolumeDown_Click);
			// 
			// mnMute
			// 
			this.mnMute.Icon = null;
			this.mnMute.Image = ((System.Drawing.Image)(resources.GetObject("mnMute.Image")));
			this.mnMute.Index = 2;
			this.mnMute.OwnerDraw = true;
			this.mnMute.ShortCutKey = "";
			this.mnMute.Tag = null;
			this.mnMute.Text = "ミュート(&M)";
			this.mnMute.TopLevel = false;
			this.mnMute.Click += new System.EventHandler(this.mnMute_Click);
			// 
			// mnProperty
			// 
			this.mnProperty.Icon = null;
			this.mnProperty.Image = null;
			this.mnProperty.Index = 11;
			this.mnProperty.OwnerDraw = true;
			this.mnProperty.ShortCutKey = "";
			this.mnProperty.Tag = null;
			this.mnProperty.Text = "再生ファイルのプロパティ(&R)...";
			this.mnProperty.TopLevel = false;
			this.mnProperty.Click += new System.EventHandler(this.mnProperty_Click);
			// 
			// mnBar3
			// 
			this.mnBar3.Icon = null;
			this.mnBar3.Image = null;
			this.mnBar3.Index = 12;
			this.mnBar3.OwnerDraw = true;
			this.mnBar3.ShortCutKey = "";
			this.mnBar3.Tag = null;
			this.mnBar3.Text = "-";
			this.mnBar3.TopLevel = false;
			// 
			// mnSkin
			// 
			this.mnSkin.Icon = null;
			this.mnSkin.Image = null;
			this.mnSkin.Index = 13;
			this.mnSkin.OwnerDraw = true;
			this.mnSkin.ShortCutKey = "";
			this.mnSkin.Tag = null;
			this.mnSkin.Text = "スキン(&K)";
			this.mnSkin.TopLevel = false;
			// 
			// mnBar7
			// 
			this.mnBar7.Icon = null;
			this.mnBar7.Image = null;
			this.mnBar7.Index = 14;
			this.mnBar7.OwnerDraw = true;
			this.mnBar7.ShortCutKey = "";
			this.mnBar7.Tag = null;
			this.mnBar7.Text = "-";
			this.mnBar7.TopLevel = false;
			// 
			// mnSetting
			// 
			this.mnSetting.Icon = null;
			this.mnSetting.Image = null;
			this.mnSetting.Index = 15;
			this.mnSetting.OwnerDraw = true;
			this.mnSetting.ShortCutKey = "";
			this.mnSetting.Tag = null;
			this.mnSetting.Text = "設定(&E)...";
			this.mnSetting.TopLevel = false;
			this.mnSetting.Click += new System.EventHandler(this.mnSetting_Click);
			// 
			// mnHelp
			// 
			this.mnHelp.Icon = null;
			this.mnHelp.Image = null;
			this.mnHelp.Index = 17;
			this.mnHelp.MenuItems.AddRange(new LANLALOR.WCL.LanlalorImageMenuItem[] {
																				this.mnHelpIndex,
																				this.mnCodecHelp,
																				this.mnVersion,
																				this.mnVersionConfirm});
			this.mnHelp.OwnerDraw = true;
			this.mnHelp.ShortCutKey = "";
			this.mnHelp.Tag = null;
			this.mnHelp.Text = "ヘルプ(&H)";
			this.mnHelp.TopLevel = false;
			// 
			// mnHelpIndex
			// 
			this.mnHelpIndex.Icon = null;
			this.mnHelpIndex.Image = ((System.Drawing.Image)(resources.GetObject("mnHelpIndex.Image")));
			this.mnHelpIndex.Index = 0;
			this.mnHelpIndex.OwnerDraw = true;
			this.mnHelpIndex.ShortCutKey = "F1";
			this.mnHelpIndex.Tag = null;
			this.mnHelpIndex.Text = "目次(&I)...";
			this.mnHelpIndex.TopLevel = false;
			this.mnHelpIndex.Click += new System.EventHandler(this.mnHelp_Click);
			// 
			// mnCodecHelp
			// 
			this.mnCodecHelp.Icon = null;
			this.mnCodecHelp.Image = null;
			this.mnCodecHelp.Index = 1;
			this.mnCodecHelp.OwnerDraw = true;
			this.mnCodecHelp.ShortCutKey = "";
			this.mnCodecHelp.Tag = null;
			this.mnCodecHelp.Text = "コーデックヘルプ(&E)...";
			this.mnCodecHelp.TopLevel = false;
			this.mnCodecHelp.Click += new System.EventHandler(this.mnCodecHelp_Click);
			// 
			// mnVersion
			// 
			this.mnVersion.Icon = null;
			this.mnVersion.Image = null;
			this.mnVersion.Index = 2;
			this.mnVersion.OwnerDraw = true;
			this.mnVersion.ShortCutKey = "";
			this.mnVersion.Tag = null;
			this.mnVersion.Text = "バージョン情報(&V)...";
			this.mnVersion.TopLevel = false;
			this.mnVersion.Click += new System.EventHandler(this.mnVersion_Click);
			// 
			// mnVersionConfirm
			// 
			this.mnVersionConfirm.Icon = null;
			this.mnVersionConfirm.Image = null;
			this.mnVersionConfirm.Index = 3;
			this.mnVersionConfirm.OwnerDraw = true;
			this.mnVersionConfirm.ShortCutKey = "";
			this.mnVersionConfirm.Tag = null;
			this.mnVersionConfirm.Text = "最新バージョンの確認(&C)...";
			this.mnVersionConfirm.TopLevel = false;
			this.mnVersionConfirm.Click += new System.EventHandler(this.mnVersionConfirm_Click);
			// 
			// mnBar5
			// 
			this.mnBar5.Icon = null;
			this.mnBar5.Image = null;
			this.mnBar5.Index = 18;
			this.mnBar5.OwnerDraw = true;
			this.mnBar5.ShortCutKey = "";
			this.mnBar5.Tag = null;
			this.mnBar5.Text = "-";
			this.mnBar5.TopLevel = false;
			// 
			// mnCancel
			// 
			this.mnCancel.Icon = null;
			this.mnCancel.Image = null;
			this.mnCancel.Index = 19;
			this.mnCancel.OwnerDraw = true;
			this.mnCancel.ShortCutKey = "";
			this.mnCancel.Tag = null;
			this.mnCancel.Text = "キャンセル(&C)";
			this.mnCancel.TopLevel = false;
			this.mnCancel.Click += new System.EventHandler(this.mnCancel_Click);
			// 
			// mnExit
			// 
			this.mnExit.Icon = null;
			this.mnExit.Image = null;
			this.mnExit.Index = 20;
			this.mnExit.OwnerDraw = true;
			this.mnExit.ShortCutKey = "";
			this.mnExit.Tag = null;
			this.mnExit.Text = "終了(&X)";
			this.mnExit.TopLevel = false;
			this.mnExit.Click += new System.EventHandler(this.mnExit_Click);
			// 
			// mnImplCodec
			// 
			this.mnImplCodec.Index = 16;
			this.mnImplCodec.Text = "コーデック導入(&D)...";
			this.mnImplCodec.Click += new System.EventHandler(this.mnImplCodec_Click);
			// 
			// DummyMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(24, 24);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DummyMain";
			this.Opacity = 0;
			this.Text = "EvmeLio";
			this.TransparencyKey = System.Drawing.Color.White;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DummyMain_Closing);
			this.Load += new System.EventHandler(this.DummyMain_Load);

		}

		#endregion constructor end

		#region method

		/// <summary>
		/// Returns from tray mode: restores the taskbar entry and re-shows owned forms. It calls
		/// DisposeNotifyIcon without a null check, so it must follow CreateNotifyIcon.
		/// </summary>
		public void ShowForms() {

			this.ShowInTaskbar = true;

			// Display, play list and favorites windows reappear only if their IsShow flag is set;
			// ControlForm always reappears.
			foreach (Form form in OwnedForms) {

				// is check enable show?
				Type type = form.GetType();
				if (type == typeof(DisplayForm)) {
					if(((DisplayForm)form).IsShow) {
						form.Show();
					}
				} else if (type == typeof(PlayListForm)) {
					if(((PlayListForm)form).IsShow) {
						form.Show();
					}
				} else if (type == typeof(FavoritesForm)) {
					if(((FavoritesForm)form).IsShow) {
						form.Show();
					}
				} else if (type == typeof(ControlForm)) {
					form.Show();
				}
			}

			Init();

			// 音量改定
			_controller.ControlForm.volumeBar.Value = _controller.MediaPlayer.settings.volume;
			
			// The volume bar is reloaded first because player volume may have changed through the
			// tray menu while the bar was hidden.
			DisposeNotifyIcon();
		}

		/// <summary>
		/// Enters tray mode; creating the icon makes _notify non-null, which switches the volume
		/// items to act on the player directly.
		/// </summary>
		public void HideForms() {
			foreach (Form form in OwnedForms) {
				form.Hide();
			}
			
			CreateNotifyIcon();
			
			this.ShowInTaskbar = false;
			Init();
		}

		/// <summary>
		/// Ignored when no tray icon exists.
		/// </summary>
		public void SetNotifyText(string text) {
			if(_notify == null) {
				return;
			}

			_notify.Text = text;
		}

		/// <summary>
		/// Stops only the on/off timer; the append timer is never enabled here.
		/// </summary>
		public void StopTimers() {
			this._onOffTimer.Stop();
			this._onOffTimer.Enabled = false;
		}
		
		#region private method

		/// <summary>
		/// Started on a background thread from Load, so InvokeRequired is true and BeginInvoke
		/// queues Hide behind the Load handler still running on the UI thread.
		/// </summary>
		private void HideForm() {
			// 起動スレッドからはメインスレッドに渡す
			if (this.InvokeRequired) {
				this.BeginInvoke(new MethodInvoker(this.HideForm));
				return;
			}
			this.Hide();
		}

		/// <summary>
		/// The tooltip is "author - title" of the current media, or the application name when
		/// nothing is loaded.
		/// </summary>
		private void CreateNotifyIcon() {
			this._notify = new LanlalorNotifyIcon(); 
			this._notify.Icon = this.Icon;
			IWMPMedia m = this._controller.MediaPlayer.currentMedia;
			if(m != null) {
				this._notify.Text = m.getItemInfo("Author") + " - " + m.name;
			} else {
				this._notify.Text = "EvmeLio";
			}

			this._notify.InnerFormText = "EvmeLio";
			this._notify.Visible = true;

			// Add click handler.
			this._notify.Click += new EventHandler(Notify_Click);
			// Copy-data messages sent to the icon's own window go to the same AppendItems path as
			// WndProc, so file requests still work while in the tray.
			this._notify.OnCatchCopyData += new WndProcHandler(Notify_OnCatchCopyData);
			this._notify.ContextMenu = this.contextMenu;
			this._notify.ParentControl = this;
		}

		private void DisposeNotifyIcon() {
			this._notify.Remove();
			// Clearing the field signals tray mode has ended.
			this._notify = null;
		}

		/// <summary>
		/// Takes a '|'-separated message whose first element may be an option. For example,
		/// "/c|name" opens a CodecInfoForm for "name" and stops. "/a|x.mp3" appends without
		/// clearing or playing. "a.mp3|b.mp3" clears the playlist, adds both and plays.
		/// </summary>
		public void AppendItems(string message) {
			
			string[] msgs = message.Split('|');
			bool isCodec = msgs[0] == "/c";
			// Any first element other than "/a", including a plain file path, counts as a
			// replace-and-play request.
			bool isArgument = msgs[0] != "/a";

			if(isCodec) {
				CodecInfoForm form = new CodecInfoForm(msgs[1]);
				form.Show();
				
				Win32.AbsoluteSetForegroundWindow(form.Handle);
				
				return;
			}

			if(isArgument) {
				MediaHelper.ClearCurrentPlaylist();
			}

			// The whole split array, first element included, goes to FileAddRange.
			this._controller.PlayListForm.FileAddRange(msgs);			
			if(isArgument) {
				this._controller.ControlForm.Play();
			}
		}

		/// <summary>
		/// Appended after the skin list on each popup, since contextMenu_Popup clears the submenu
		/// first.
		/// </summary>
		private void AddSkinImplMenu() {
			LanlalorImageMenuItem mnSkinImpl = new LanlalorImageMenuItem("スキンの入手(&S)");
			mnSkinImpl.Click += new EventHandler(SkinImplMenu_Click);
			this.mnSkin.MenuItems.Add(new LanlalorImageMenuItem("-"));
			this.mnSkin.MenuItems.Add(mnSkinImpl);
		}

		/// <summary>
		/// Opens the skin download page in the default browser; a launch failure shows a warning
		/// instead of propagating.
		/// </summary>
		private void SkinImplMenu_Click(object sender, EventArgs e) {
			try {
				this.Invalidate();
				System.Diagnostics.Process.Start("http://www.media-vendor.example/Skin/EvmeLio/");
			} catch (Exception exc) {
				MsgBoxManager.ShowWarning(Application.ProductName, exc.Message);
			}
		}

		#endregion private method end

		#endregion method end

		#region event handler

		/// <summary>
		/// Order matters: the forms must exist before ConfigLoad and ApplyFormOpacities, and before
		/// the owned-form links and command-line handling that use them. Any exception reports a
		/// startup error and exits the application.
		/// </summary>
		private void DummyMain_Load(object sender, System.EventArgs e) {
			try {
				// The hide runs once this handler returns; see HideForm.
				Thread hideThread = new Thread(new ThreadStart(this.HideForm));
				hideThread.IsBackground = true;
				hideThread.Start();

				this._controller = MediaController.GetController();
				this._controller.MainForm = this;

				// メニューを初期化...
				this._controller.EscapeEffectPreset();

				// メイン画面を作成...
				this._controller.ControlForm = new ControlForm();
				this._controller.DisplayForm = new DisplayForm();
				this._controller.PlayListForm = new PlayListForm();

				// 外部設定を読み込む... 
				this._controller.ConfigLoad();
				this._controller.ApplyFormOpacities();
				
				// メインフォームに紐付け...
				this.AddOwnedForm(this._controller.PlayListForm);
				this.AddOwnedForm(this._controller.ControlForm);
				this.AddOwnedForm(this._controller.DisplayForm);

				// The saved loop and shuffle settings are pushed into the player once at startup.
				EvmeLioConfig config = _controller.Config;
				this._controller.MediaPlayer.settings.setMode("loop", config.EnabledLoop);
				this._controller.MediaPlayer.settings.setMode("shuffle", config.EnabledShuffle);

				this._controller.HplSvc = new HplService();
				this._controller.CursorSvc = new CursorService(this._controller.DisplayForm);
				this._controller.FileSvc = new FileService();
				this._controller.FavoriteSvc = new FavoriteService();
				this._controller.FavoriteSvc.Read();

				// Check arg.
				string[] args = Environment.GetCommandLineArgs();
				// args[0] is the executable path, so options and files start at args[1].
				if(args.Length > 1) {
					
					string option = args[1];
					bool isAppend = option == "/a";
					_isCodecInfoRun = option == "/c";

					// Reads args[2]; with only "/c" given, the index exception reaches the catch
					// below and the application exits.
					if(_isCodecInfoRun) {

						// codec information (dialog run.)
						this._controller.MainForm.AppendItems(args[1] + "|" + args[2]);
						// Once the UI is idle, SendBackPosition pushes the control window behind
						// the codec dialog.
						Application.Idle += new EventHandler(this.SendBackPosition);
						if(this._controller.Config.EnabledLastPlayListLoad) {
							this._controller.PlayListForm.IsRequiredLoadLastPlaylist = true;
						}

					} else {
					
						// Only the first file (args[2] after "/a", otherwise args[1]) is checked
						// for existence, but the full argument array goes to FileAddRange.
						string arg = isAppend ? args[2] : option;
						if (File.Exists(arg) || Directory.Exists(arg)) {
							
							this._controller.PlayListForm.FileAddRange(args);
							this._controller.PlayListForm.PlayListControl.SelectedIndex = 0;
							if(!isAppend) {
								this._controller.ControlForm.Play();							
							}
						}
					}

				} else {

					// With no arguments, the last playlist is loaded on the first idle only when
					// the play list window will be shown.
					if (this._controller.Config.ShowPlayList) {
						Application.Idle += new EventHandler(this.Application_Idle);
					}
				}


				// 通常起動
				if(!_isCodecInfoRun) {
					
					this._controller.ControlForm.Show();
					if(this._controller.Config.ShowDisplay) {
						this._controller.DisplayForm.Show();
					}

					if(this._controller.Config.ShowPlayList) {
						this._controller.PlayListForm.Show();
					}
					
					this._controller.ControlForm.Activate();
					
				} else {

					// Codec表示中
					CreateNotifyIcon();
					// In codec mode the main windows stay hidden until the tray icon is clicked.
					ShowInTaskbar = false;

					this.Init();
				}

				// Auto on/off timer.
				this._onOffTimer.Enabled = true;

			} catch(Exception) {
				// Startup failures of any kind end here, so a broken config or service stops the
				// application.
				MessageBox.Show("起動中にエラーが発生しました。再起動してください。",
					"エラー",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				
				// 例外起動時は強制終了
				Application.Exit(); 
			}


		}
		
		/// <summary>
		/// While the controller reports it cannot close, closing disposes the controller and
		/// cancels this close.
		/// </summary>
		private void DummyMain_Closing(object sender, CancelEventArgs e) {

			if(!_controller.CanClose) {
				// Normal close item.
				this._controller.Dispose();
				e.Cancel = true;
				
				return;
			}
		}

		/// <summary>
		/// Detaches itself on the first call, so the last playlist loads once; BeginInvoke queues
		/// it on the play list control's thread.
		/// </summary>
		private void Application_Idle (object sender, EventArgs e) {
			Application.Idle -= new EventHandler(this.Application_Idle);
			
			// medialist load, Binding suitable location.
			MethodInvoker mi = new MethodInvoker(_controller.LastPlayListLoad);
			this._controller.PlayListForm.PlayListControl.BeginInvoke(mi);
		}

		/// <summary>
		/// Also a one-shot idle handler.
		/// </summary>
		private void SendBackPosition(object sender, EventArgs e) {
			Application.Idle -= new EventHandler(this.SendBackPosition);
			this._controller.ControlForm.SendToBack();
		}

		/// <summary>
		/// This window is invisible, so activation is passed to the control window. The null checks
		/// cover activation before Load has created the controller.
		/// </summary>
		protected override void OnActivated(EventArgs e) {
			base.OnActivated (e);
			
			if(_controller != null && _controller.ControlForm != null) {
				_controller.ControlForm.Activate();
			}
		}

		/// <summary>
		/// After a "/c" start the windows were never shown, so they are opened from the config
		/// flags rather than IsShow. The flag is then cleared so later clicks use ShowForms.
		/// </summary>
		private void Notify_Click(object sender, EventArgs e) {

			if(_isCodecInfoRun) {
				
				// Codec表示中
				ShowInTaskbar = true;

				this._controller.ControlForm.Show();
				if(this._controller.Config.ShowDisplay) {
					this._controller.DisplayForm.Show();
				}

				if(this._controller.Config.ShowPlayList) {
					this._controller.PlayListForm.Show();
				}
					
				this._controller.ControlForm.Activate();

				this._isCodecInfoRun = false;
				DisposeNotifyIcon();

				Init();
				
				return;
			}


			ShowForms();
		}

		/// <summary>
		/// cbData is a byte count, and the string is read as UTF-16, so 20 bytes become 10
		/// characters.
		/// </summary>
		private unsafe void Notify_OnCatchCopyData(object sender, Message m) {
			Win32.COPYDATASTRUCT cds = (Win32.COPYDATASTRUCT) m.GetLParam(
				typeof(Win32.COPYDATASTRUCT));
			string msg = new string((char*)cds.lpData, 0, cds.cbData / 2);

			_controller.MainForm.AppendItems(msg);  
		}


		private void Notify_DoubleClick(object sender, EventArgs e) {
		}

		private void AppendTimer_Tick(object sender, EventArgs e) {

		}

		private void mnPlay_Click(object sender, System.EventArgs e) {
			this._controller.ControlForm.Play();
		}

		private void mnStop_Click(object sender, System.EventArgs e) {
			this._controller.ControlForm.Stop();
		}

		private void mnPause_Click(object sender, System.EventArgs e) {
			this._controller.ControlForm.Pause();
		}

		private void mnPrevious_Click(object sender, System.EventArgs e) {
			this._controller.ControlForm.Previous();
		}

		private void mnNext_Click(object sender, System.EventArgs e) {
			this._controller.ControlForm.Next();
		}

		/// <summary>
		/// Windows shown: the track bar changes, pinned to 100 once it reaches 100. In the tray:
		/// player volume changes directly, e.g. 95 becomes 100 and 60 becomes 70.
		/// </summary>
		private void mnVolumeUp_Click(object sender, System.EventArgs e) {
			if(this._notify == null) {
				LanlalorColorTrackBar volumeBar = 
					this._controller.ControlForm.volumeBar;
				
				if(volumeBar.Value >= 100) {
					volumeBar.Value = 100;
					return;
				}

				volumeBar.Value += 10;

			} else {
				int vol = this._controller.MediaPlayer.settings.volume;
				if(vol >= 90) {
					this._controller.MediaPlayer.settings.volume = 100;
					return;
				}
				this._controller.MediaPlayer.settings.volume += 10;				
			}
		}

		/// <summary>
		/// Mirrors volume up; in tray mode 5 becomes 0 and 10 becomes 0 through the subtraction.
		/// </summary>
		private void mnVolumeDown_Click(object sender, System.EventArgs e) {
			if(this._notify == null) {
				LanlalorColorTrackBar volumeBar = 
					this._controller.ControlForm.volumeBar;
				
				if(volumeBar.Value <= 0) {
					volumeBar.Value = 0;
					return;
				}

				volumeBar.Value -= 10;

			} else {
				int vol = this._controller.MediaPlayer.settings.volume;
				if(vol >= 10) {
					this._controller.MediaPlayer.settings.volume -= 10;
					return;
				}
				this._controller.MediaPlayer.settings.volume = 0;				
			}
		}

		private void mnMute_Click(object sender, System.EventArgs e) {
			this._controller.MediaPlayer.settings.mute =
				!this._controller.MediaPlayer.settings.mute;
		}

		/// <summary>
		/// Does nothing without current media. TopMost keeps the dialog above a full-screen
		/// display.
		/// </summary>
		private void mnProperty_Click(object sender, System.EventArgs e) {

			if (this._controller.MediaPlayer.currentMedia != null) {
				PropertyForm prop = new PropertyForm();
				if(this._controller.DisplayForm.IsFullScreen) {
					prop.TopMost = true;
				}

				prop.ShowDialog();
			}
		}

		private void mnSetting_Click(object sender, System.EventArgs e) {
			this._controller.ControlForm.ShowSettingForm();
		}

		/// <summary>
		/// TopMost keeps the dialog above a full-screen display.
		/// </summary>
		private void mnVersion_Click(object sender, System.EventArgs e) {
				
			VersionForm versionForm = new VersionForm();
			if(this._controller.DisplayForm.IsFullScreen) {
				versionForm.TopMost = true;
			}

			versionForm.ShowDialog();
			
		}

		private void mnCancel_Click(object sender, System.EventArgs e) {
			
		}

		/// <summary>
		/// Closing goes through controller disposal, as in DummyMain_Closing.
		/// </summary>
		private void mnExit_Click(object sender, System.EventArgs e) {
			
			this._controller.Dispose();
		}

		/// <summary>
		/// Refreshes state each time the menu opens: mute check, DVD submenu only when the player
		/// reports a CD-ROM drive, and favorites enabled only while the windows are in the taskbar.
		/// </summary>
		private void contextMenu_Popup(object sender, System.EventArgs e) {
			this.mnMute.Checked = this._controller.MediaPlayer.settings.mute;

			IWMPCdromCollection cdromCol = this._controller.MediaPlayer.cdromCollection;
			if(cdromCol.count == 0) {
				this.mnDvdMenu.Visible = false;
			} else {
				this.mnDvdMenu.Visible = true;
			}

			this.mnShowFavorites.Enabled = ShowInTaskbar;

			this.mnSkin.MenuItems.Clear();
			IList skins = LanlalorMediaSkinManager.GetInstance().GetSkinNames(
				Application.StartupPath + "\\Skins");

			// "Default Skin" always comes first, ahead of the names found under the Skins folder.
			ArrayList skinArray = new ArrayList();
			skinArray.Add("Default Skin");
			skinArray.AddRange(skins);
  
			int i = 0;
			foreach (string skin in skinArray) {
				LanlalorImageMenuItem mnSkin = new LanlalorImageMenuItem(skin);
				// Only the first ten entries get access keys &0 to &9; the third entry "Blue"
				// reads "&2 Blue".
				if(i < 10) {
					mnSkin.Text = "&" + i++ +" " + mnSkin.Text;
				}
				// Tag keeps the bare name because Text may carry the access-key prefix;
				// SkinMenu_Click loads by Tag.
				mnSkin.Tag = skin;
				mnSkin.Click += new EventHandler(SkinMenu_Click);
				if (skin == this._controller.Config.SkinName) {
					mnSkin.Checked = true;
				}
				this.mnSkin.MenuItems.Add(mnSkin);
			}

			AddSkinImplMenu();
		}

		private void SkinMenu_Click(object sender, EventArgs e) {
			LanlalorImageMenuItem mnSkin = (LanlalorImageMenuItem)sender;
			
			try {
				this._controller.LoadSkin(mnSkin.Tag.ToString());
			} catch (Exception exc) {
				MsgBoxManager.ShowError("エラー", exc.Message);
			}
		}

		/// <summary>
		/// Opens the help file with its default handler; failures show an error box.
		/// </summary>
		private void mnHelp_Click(object sender, EventArgs e) {
			try {
				System.Diagnostics.Process.Start(ViewConst.HELP_FILE);
			} catch (Exception exc) {
				MsgBoxManager.ShowError("エラー", exc.Message);
			}
		}

		private void mnCodecHelp_Click(object sender, EventArgs e) {
			try {
				Help.ShowHelp(this, ViewConst.HELP_FILE, HelpNavigator.KeywordIndex, "コーデックについて");
			} catch (Exception exc) {
				MsgBoxManager.ShowError("エラー", exc.Message);
			}
		}

		/// <summary>
		/// DVD navigation errors are ignored without notice.
		/// </summary>
		private void mnDvdTop_Click(object sender, EventArgs e) {
			try {
				this._controller.MediaPlayer.dvd.topMenu();
			} catch (Exception) {
			}
		}

		private void mnDvdTitle_Click(object sender, EventArgs e) {
			try {
				this._controller.MediaPlayer.dvd.titleMenu();
			} catch (Exception) {
			}
		}

		/// <summary>
		/// A closed favorites window is disposed, so a fresh one is created, owned by this form and
		/// TopMost when the display is.
		/// </summary>
		private void mnShowFavorites_Click(object sender, EventArgs e) {
			if (this._controller.FavoritesForm == null || this._controller.FavoritesForm.IsDisposed) {
				this._controller.FavoritesForm = new FavoritesForm();
				this._controller.MainForm.AddOwnedForm(this._controller.FavoritesForm);
   
				if (this._controller.DisplayForm.TopMost) {
					this._controller.FavoritesForm.TopMost = true;
				}

				this._controller.FavoritesForm.Show();
			} else {
				this._controller.FavoritesForm.Show();
				this._controller.FavoritesForm.Activate();
			}
		}

		/// <summary>
		/// Opens the version-check page with the product version in the query; launch failures are
		/// ignored.
		/// </summary>
		private void mnVersionConfirm_Click(object sender, EventArgs e) {
			try {
				this.Invalidate();
				System.Diagnostics.Process.Start("http://www.media-vendor.example/VersionConfirm.aspx?appName=EvmeLio&version=" + Application.ProductVersion);
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Every tick re-parses every timer string from the config and acts only in second 0 of a
		/// matching hour and minute.
		/// </summary>
		private void OnOffTimer_Tick(object sender, EventArgs e) {
			foreach(string timerString in this._controller.Config.TimerItemList) {
				TimerItem timerItem = new TimerItem(timerString);
				if (timerItem.Hour == DateTime.Now.Hour) {
					if (timerItem.Minute == DateTime.Now.Minute) {
						if (DateTime.Now.Second == 0) {
							if (!timerItem.Enabled) {
								continue;
							}
						
							if (timerItem.TimerType == TimerType.Play) {
								// With 500 ms ticks, second 0 can be seen twice; this check stops
								// a second Play, while Stop may simply run twice.
								if (this._controller.MediaPlayer.playState != WMPLib.WMPPlayState.wmppsPlaying) {
									this._controller.ControlForm.Play();
								}
							} else {
								this._controller.ControlForm.Stop();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens the codec install form without a dialog loop.
		/// </summary>
		private void mnImplCodec_Click(object sender, EventArgs e) {
			FfdshowInstallForm installForm = new FfdshowInstallForm();
			installForm.Show();
		}

		
		/// <summary>
		/// WM_COPYDATA is decoded after default processing, with cbData / 2 UTF-16 characters, and
		/// goes through the controller's MainForm reference to AppendItems.
		/// </summary>
		protected override unsafe void WndProc(ref Message m) {
			base.WndProc (ref m);

			switch (m.Msg) {
				case Win32.WM_COPYDATA: 
					Win32.COPYDATASTRUCT cds = (Win32.COPYDATASTRUCT) m.GetLParam(
						typeof(Win32.COPYDATASTRUCT));
					string msg = new string((char*)cds.lpData, 0, cds.cbData / 2);

					_controller.MainForm.AppendItems(msg);  

					break;
			}
		}
		#endregion event handler end
		
	}
}
