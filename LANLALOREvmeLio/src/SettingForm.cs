/*
 * Shows the player's settings dialog, with tabs for playback values, system integration, timers,
 * skins, installed codecs and file associations. SettingForm_Load fills the controls from the
 * shared MediaController's Config, the file system, the registry and AssociateManager, and it
 * records the snapshot state it found. btnOk_Click copies the controls back into Config, creates
 * or removes shortcuts and the shell extension, rebuilds the timer list and updates associations.
 * It changes DirectShow emulation only if the snapshot box was toggled. The skin button is
 * different: it loads a skin at once, whatever OK or Cancel do afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using LANLALOR.Utility;
using LANLALOR.WCL;
using LANLALOR.EvmeLio.ShellExt;
using LANLALOR.EvmeLio.Skin;

namespace LANLALOR.EvmeLio
{
	public class SettingForm : System.Windows.Forms.Form
	{
		#region “à•”•Ï”
		/// <summary>
		/// Snapshot checkbox state captured at load; btnOk_Click compares it with the current state
		/// so that DirectShow emulation is changed only on a real toggle.
		/// </summary>
		private bool _prevEnabledSnapShot = false;
		/// <summary>
		/// Obtained through GetInstance at construction and used only to list skin names under the
		/// Skins folder.
		/// </summary>
		private LanlalorMediaSkinManager _skinManager = LanlalorMediaSkinManager.GetInstance();
		/// <summary>
		/// Created in SettingForm_Load; btnOk_Click uses it to apply the checked associations.
		/// </summary>
		private AssociateManager _associateManager = null;
		/// <summary>
		/// Order must match clbAssociate's items, because btnOk_Click passes checked indices of the
		/// checkbox list, not items, to UpdateAssociates.
		/// </summary>
		private IList  _associateList= null;
		#endregion

		#region SendTo–¼‘OQÆ—p
		/// <summary>
		/// The same file name is used for both the SendTo shortcut and the desktop shortcut.
		/// </summary>
		private const string SHORTCUT_NAME = "EvmeLio.LNK";
		#endregion

		private LanlalorTabControl tabCtrl;
		private System.Windows.Forms.Label lblPlayRate;
		private LANLALOR.WCL.LanlalorFlatComboBox cbPlayRate;
		private System.Windows.Forms.Label lblPlaySec;
		private LANLALOR.WCL.LanlalorButton btnOk;
		private LANLALOR.WCL.LanlalorButton btnCancel;
		private LANLALOR.WCL.LanlalorFlatComboBox cbPlaySec;
		private System.Windows.Forms.TabPage tpCodec;
		private System.Windows.Forms.ListView lvCodec;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.TabPage tpSystem;
		private System.Windows.Forms.CheckBox chkSendToShortCut;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.CheckBox chkMagnetWindow;
		private LANLALOR.WCL.LanlalorFlatComboBox cbMagnetWidth;
		private System.Windows.Forms.Label lblMagnetWidth;
		private System.Windows.Forms.CheckBox chkEnabledSnapShot;
		private LANLALOR.WCL.BallonToolTip ballonToolTip;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tpTimer;
		private System.Windows.Forms.ListView lvTimer;
		private System.Windows.Forms.CheckBox chkLastPlsLoad;
		private System.Windows.Forms.CheckBox chkLastPlsSave;
		private System.Windows.Forms.Label label1;
		private LANLALOR.WCL.LanlalorButton btnTimerAdd;
		private System.Windows.Forms.ColumnHeader chTime;
		private System.Windows.Forms.ColumnHeader chOnOff;
		private System.Windows.Forms.ColumnHeader chEnabled;
		private System.Windows.Forms.ContextMenu contextTimer;
		private LANLALOR.WCL.LanlalorImageMenuItem mnSwitchEnabled;
		private LANLALOR.WCL.LanlalorImageMenuItem mnDelete;
		private LANLALOR.WCL.LanlalorFlatComboBox cbTimerMinute;
		private LANLALOR.WCL.LanlalorFlatComboBox cbTimerHour;
		private System.Windows.Forms.RadioButton rbStop;
		private System.Windows.Forms.RadioButton rbPlay;
		private System.Windows.Forms.Button btnTimeNow;
		private System.Windows.Forms.GroupBox gbMagnet;
		private System.Windows.Forms.Panel pnBottom;
		private System.Windows.Forms.CheckBox chkEnabledGesture;
		private System.Windows.Forms.TabPage tpSkin;
		private LANLALOR.WCL.LanlalorColorListBox lsSkins;
		private LANLALOR.WCL.LanlalorButton btnApplySkin;
		private System.Windows.Forms.Label lblOpacity;
		private System.Windows.Forms.NumericUpDown nudFormsOpacity;
		private System.Windows.Forms.GroupBox gbShortcut;
		private System.Windows.Forms.CheckBox chkEnabledShellExt;
		private System.Windows.Forms.TabPage tpAssociate;
		public System.Windows.Forms.CheckedListBox clbAssociate;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox gpAssociate;
		private LANLALOR.WCL.LanlalorButton btnAssociateSelAll;
		private LANLALOR.WCL.LanlalorButton btnAssociateUnSelAll;
		private LANLALOR.WCL.LanlalorImageMenuItem mnModifyTimerItem;
		private System.Windows.Forms.GroupBox gpTimerTime;
		private System.Windows.Forms.GroupBox gpTimerType;
		private System.Windows.Forms.GroupBox gpTimerEnabled;
		private System.Windows.Forms.RadioButton rbTimerEnabled;
		private System.Windows.Forms.RadioButton rbTimerDisabled;
		private System.Windows.Forms.CheckBox chkDesktopShortCut;
		private System.Windows.Forms.CheckBox chkEnabledStealthDropDown;

		#region SendTo‚Ì“ü‚Á‚Ä‚é•û
		/// <summary>
		/// Reads as true when the shortcut file exists in the user's SendTo folder. Assigning true
		/// writes the shortcut; assigning false deletes it if present.
		/// </summary>
		private bool IsCreatedSendToShort
		{
			get
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.SendTo) 
					+ "\\" + SHORTCUT_NAME;
				if(File.Exists(path))
				{
					return true;
				}
				return false;
			}
			set
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.SendTo) 
					+ "\\" + SHORTCUT_NAME;
				if(value)
				{
					// Save is called whether or not the file already exists, so every OK with the
					// box checked writes the shortcut again.
					ShellLink shortcut = new ShellLink();
					shortcut.TargetPath = Application.ExecutablePath;
					shortcut.WorkingDirectory = Application.StartupPath;
					shortcut.Save(path);
				}
				else
				{
					if(File.Exists(path))
					{
						File.Delete(path);
					}
				}
			}
		}
		#endregion

		#region ƒfƒXƒNƒgƒbƒv‚Ì“ü‚Á‚Ä‚é•û
		/// <summary>
		/// Same behaviour as IsCreatedSendToShort, but in the desktop directory.
		/// </summary>
		private bool IsCreatedDesktopShort
		{
			get
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) 
					+ "\\" + SHORTCUT_NAME;
				if(File.Exists(path))
				{
					return true;
				}
				return false;
			}
			set
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) 
					+ "\\" + SHORTCUT_NAME;
				if(value)
				{
					ShellLink shortcut = new ShellLink();
					shortcut.TargetPath = Application.ExecutablePath;
					shortcut.WorkingDirectory = Application.StartupPath;
					shortcut.Save(path);
				}
				else
				{
					if(File.Exists(path))
					{
						File.Delete(path);
					}
				}
			}
		}
		#endregion

		#region ŠgŒ£ƒƒjƒ…[c’EƒNƒŠƒbƒN‚Ì“ü‚Á‚Ä‚é•û
		/// <summary>
		/// Assigning a value moves the shell extension toward that value. Not registered plus true
		/// registers; registered plus false unregisters; not registered plus false does nothing.
		/// </summary>
		private bool IsCreateShellOpen
		{
			get
			{
				return ShellExt.ShellExt.IsRegistration();
			}
			set
			{
				bool state = ShellExt.ShellExt.IsRegistration();
				if(state == false)
				{
					if(value)
					{
						ShellExt.ShellExt.Registration();
					}
				}
				else
				{
					if(state == true)
					{
						if(value == false)
						{
							ShellExt.ShellExt.Unregistration();
						}
						else
						{
							// Registered and requested: the registration is checked against the
							// current startup path, and on mismatch the user decides whether to
							// re-register.
							if(!ShellExt.ShellExt.ValidRegistration(Application.StartupPath))
							{
								DialogResult result =MsgBoxManager.ShowQuestion(Application.ProductName,"インストール先が変更された可能性があります。\nシェル拡張の更新を実行してもよろしいですか？");
								if(result == DialogResult.Yes)
								{

									// Unregistering before registering again replaces the entry
									// that points at the old location.
									ShellExt.ShellExt.Unregistration();
									ShellExt.ShellExt.Registration();

								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region ctor
		/// <summary>
		/// Colours come from the controller's current skin, so the dialog matches whatever skin is
		/// active when it is opened.
		/// </summary>
		public SettingForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			ColorHelper.SetColor(this,
				MediaController.GetController().CurrentForeColor,
				MediaController.GetController().CurrentBackColor);										 
		}
		#endregion

		#region Disposeの実装
		/// <summary>
		/// Releases the designer-created components, which include the balloon tooltip, before the
		/// base form cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows フォーム デザイナのサポート
		/// <summary>
		/// デザイナ サポートに必要です。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SettingForm));
			this.tabCtrl = new LanlalorTabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.chkEnabledStealthDropDown = new System.Windows.Forms.CheckBox();
			this.nudFormsOpacity = new System.Windows.Forms.NumericUpDown();
			this.lblOpacity = new System.Windows.Forms.Label();
			this.gbMagnet = new System.Windows.Forms.GroupBox();
			this.cbMagnetWidth = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.lblMagnetWidth = new System.Windows.Forms.Label();
			this.chkMagnetWindow = new System.Windows.Forms.CheckBox();
			this.cbPlaySec = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.lblPlaySec = new System.Windows.Forms.Label();
			this.cbPlayRate = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.lblPlayRate = new System.Windows.Forms.Label();
			this.tpSystem = new System.Windows.Forms.TabPage();
			this.gbShortcut = new System.Windows.Forms.GroupBox();
			this.chkDesktopShortCut = new System.Windows.Forms.CheckBox();
			this.chkEnabledShellExt = new System.Windows.Forms.CheckBox();
			this.chkSendToShortCut = new System.Windows.Forms.CheckBox();
			this.chkEnabledGesture = new System.Windows.Forms.CheckBox();
			this.chkLastPlsLoad = new System.Windows.Forms.CheckBox();
			this.chkLastPlsSave = new System.Windows.Forms.CheckBox();
			this.chkEnabledSnapShot = new System.Windows.Forms.CheckBox();
			this.tpTimer = new System.Windows.Forms.TabPage();
			this.gpTimerType = new System.Windows.Forms.GroupBox();
			this.rbPlay = new System.Windows.Forms.RadioButton();
			this.rbStop = new System.Windows.Forms.RadioButton();
			this.gpTimerTime = new System.Windows.Forms.GroupBox();
			this.cbTimerMinute = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.cbTimerHour = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnTimeNow = new System.Windows.Forms.Button();
			this.lvTimer = new System.Windows.Forms.ListView();
			this.chTime = new System.Windows.Forms.ColumnHeader();
			this.chOnOff = new System.Windows.Forms.ColumnHeader();
			this.chEnabled = new System.Windows.Forms.ColumnHeader();
			this.contextTimer = new System.Windows.Forms.ContextMenu();
			this.mnSwitchEnabled = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnModifyTimerItem = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnDelete = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.btnTimerAdd = new LANLALOR.WCL.LanlalorButton();
			this.gpTimerEnabled = new System.Windows.Forms.GroupBox();
			this.rbTimerEnabled = new System.Windows.Forms.RadioButton();
			this.rbTimerDisabled = new System.Windows.Forms.RadioButton();
			this.tpSkin = new System.Windows.Forms.TabPage();
			this.btnApplySkin = new LANLALOR.WCL.LanlalorButton();
			this.lsSkins = new LANLALOR.WCL.LanlalorColorListBox();
			this.tpCodec = new System.Windows.Forms.TabPage();
			this.lvCodec = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.tpAssociate = new System.Windows.Forms.TabPage();
			this.btnAssociateUnSelAll = new LANLALOR.WCL.LanlalorButton();
			this.btnAssociateSelAll = new LANLALOR.WCL.LanlalorButton();
			this.gpAssociate = new System.Windows.Forms.GroupBox();
			this.clbAssociate = new System.Windows.Forms.CheckedListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.ballonToolTip = new LANLALOR.WCL.BallonToolTip(this.components);
			this.pnBottom = new System.Windows.Forms.Panel();
			this.tabCtrl.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFormsOpacity)).BeginInit();
			this.gbMagnet.SuspendLayout();
			this.tpSystem.SuspendLayout();
			this.gbShortcut.SuspendLayout();
			this.tpTimer.SuspendLayout();
			this.gpTimerType.SuspendLayout();
			this.gpTimerTime.SuspendLayout();
			this.gpTimerEnabled.SuspendLayout();
			this.tpSkin.SuspendLayout();
			this.tpCodec.SuspendLayout();
			this.tpAssociate.SuspendLayout();
			this.gpAssociate.SuspendLayout();
			this.pnBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabCtrl
			// 
			this.tabCtrl.AllowDrop = true;
			this.tabCtrl.CanTabDragCopy = false;
			this.tabCtrl.CanTabExchange = false;
			this.tabCtrl.Controls.Add(this.tpGeneral);
			this.tabCtrl.Controls.Add(this.tpSystem);
			this.tabCtrl.Controls.Add(this.tpTimer);
			this.tabCtrl.Controls.Add(this.tpSkin);
			this.tabCtrl.Controls.Add(this.tpCodec);
			this.tabCtrl.Controls.Add(this.tpAssociate);
			this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabCtrl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabCtrl.EnabledCloseButton = false;
			this.tabCtrl.EnabledSelectedFontBold = false;
			this.tabCtrl.EnabledTabCloseButton = false;
			this.tabCtrl.ImageSize = new System.Drawing.Size(14, 14);
			this.tabCtrl.IsMouseHoverActive = false;
			this.tabCtrl.ItemSize = new System.Drawing.Size(42, 21);
			this.tabCtrl.Location = new System.Drawing.Point(0, 0);
			this.tabCtrl.Multiline = true;
			this.tabCtrl.Name = "tabCtrl";
			this.tabCtrl.NoSelectBackColor = System.Drawing.Color.LightPink;
			this.tabCtrl.NoSelectForeColor = System.Drawing.Color.Black;
			this.tabCtrl.PaintLock = false;
			this.tabCtrl.RightclickTabActive = true;
			this.tabCtrl.SelectBackColor = System.Drawing.Color.Pink;
			this.tabCtrl.SelectedIndex = 0;
			this.tabCtrl.SelectedIndexChangeLock = false;
			this.tabCtrl.SelectForeColor = System.Drawing.Color.Blue;
			this.tabCtrl.Size = new System.Drawing.Size(434, 264);
			this.tabCtrl.TabGroupName = "";
			this.tabCtrl.TabIndex = 0;
			// 
			// tpGeneral
			// 
			this.tpGeneral.BackColor = System.Drawing.Color.Pink;
			this.tpGeneral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpGeneral.Controls.Add(this.chkEnabledStealthDropDown);
			this.tpGeneral.Controls.Add(this.nudFormsOpacity);
			this.tpGeneral.Controls.Add(this.lblOpacity);
			this.tpGeneral.Controls.Add(this.gbMagnet);
			this.tpGeneral.Controls.Add(this.cbPlaySec);
			this.tpGeneral.Controls.Add(this.lblPlaySec);
			this.tpGeneral.Controls.Add(this.cbPlayRate);
			this.tpGeneral.Controls.Add(this.lblPlayRate);
			this.tpGeneral.ForeColor = System.Drawing.Color.Black;
			this.tpGeneral.Location = new System.Drawing.Point(4, 25);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(426, 235);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "全般";
			// 
			// chkEnabledStealthDropDown
			// 
			this.chkEnabledStealthDropDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkEnabledStealthDropDown.Location = new System.Drawing.Point(8, 104);
			this.chkEnabledStealthDropDown.Name = "chkEnabledStealthDropDown";
			this.chkEnabledStealthDropDown.Size = new System.Drawing.Size(288, 24);
			this.chkEnabledStealthDropDown.TabIndex = 12;
			this.chkEnabledStealthDropDown.Text = "コントローラーのドロップダウンをステルス表示にする(&S)";
			// 
			// nudFormsOpacity
			// 
			this.nudFormsOpacity.BackColor = System.Drawing.Color.Pink;
			this.nudFormsOpacity.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.nudFormsOpacity.ForeColor = System.Drawing.Color.Blue;
			this.nudFormsOpacity.Location = new System.Drawing.Point(208, 63);
			this.nudFormsOpacity.Minimum = new System.Decimal(new int[] {
			1,
			0,
			0,
			0});
			this.nudFormsOpacity.Name = "nudFormsOpacity";
			this.nudFormsOpacity.Size = new System.Drawing.Size(56, 21);
			this.nudFormsOpacity.TabIndex = 9;
			this.nudFormsOpacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudFormsOpacity.Value = new System.Decimal(new int[] {
			100,
			0,
			0,
			0});
			// 
			// lblOpacity
			// 
			this.lblOpacity.Location = new System.Drawing.Point(8, 68);
			this.lblOpacity.Name = "lblOpacity";
			this.lblOpacity.Size = new System.Drawing.Size(192, 16);
			this.lblOpacity.TabIndex = 8;
			this.lblOpacity.Text = "コントローラー・プレイリストの透明度(%)";
			// 
			// gbMagnet
			// 
			this.gbMagnet.Controls.Add(this.cbMagnetWidth);
			this.gbMagnet.Controls.Add(this.lblMagnetWidth);
			this.gbMagnet.Controls.Add(this.chkMagnetWindow);
			this.gbMagnet.Location = new System.Drawing.Point(8, 144);
			this.gbMagnet.Name = "gbMagnet";
			this.gbMagnet.Size = new System.Drawing.Size(408, 80);
			this.gbMagnet.TabIndex = 7;
			this.gbMagnet.TabStop = false;
			this.gbMagnet.Text = "吸着";
			// 
			// cbMagnetWidth
			// 
			this.cbMagnetWidth.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbMagnetWidth.BackColor = System.Drawing.Color.Pink;
			this.cbMagnetWidth.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbMagnetWidth.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbMagnetWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMagnetWidth.EnabledAutoComplete = false;
			this.cbMagnetWidth.EnabledGradient = true;
			this.cbMagnetWidth.EnabledHoverPaint = true;
			this.cbMagnetWidth.Location = new System.Drawing.Point(82, 40);
			this.cbMagnetWidth.Name = "cbMagnetWidth";
			this.cbMagnetWidth.Size = new System.Drawing.Size(64, 20);
			this.cbMagnetWidth.TabIndex = 5;
			// 
			// lblMagnetWidth
			// 
			this.lblMagnetWidth.Location = new System.Drawing.Point(16, 44);
			this.lblMagnetWidth.Name = "lblMagnetWidth";
			this.lblMagnetWidth.Size = new System.Drawing.Size(64, 16);
			this.lblMagnetWidth.TabIndex = 6;
			this.lblMagnetWidth.Text = "吸着の幅";
			// 
			// chkMagnetWindow
			// 
			this.chkMagnetWindow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkMagnetWindow.Location = new System.Drawing.Point(16, 14);
			this.chkMagnetWindow.Name = "chkMagnetWindow";
			this.chkMagnetWindow.Size = new System.Drawing.Size(240, 24);
			this.chkMagnetWindow.TabIndex = 4;
			this.chkMagnetWindow.Text = "コントローラーをデスクトップに吸着させる(&M)";
			// 
			// cbPlaySec
			// 
			this.cbPlaySec.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlaySec.BackColor = System.Drawing.Color.Pink;
			this.cbPlaySec.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlaySec.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlaySec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlaySec.EnabledAutoComplete = false;
			this.cbPlaySec.EnabledGradient = true;
			this.cbPlaySec.EnabledHoverPaint = true;
			this.cbPlaySec.Location = new System.Drawing.Point(160, 34);
			this.cbPlaySec.Name = "cbPlaySec";
			this.cbPlaySec.Size = new System.Drawing.Size(64, 20);
			this.cbPlaySec.TabIndex = 3;
			// 
			// lblPlaySec
			// 
			this.lblPlaySec.Location = new System.Drawing.Point(6, 37);
			this.lblPlaySec.Name = "lblPlaySec";
			this.lblPlaySec.Size = new System.Drawing.Size(136, 16);
			this.lblPlaySec.TabIndex = 2;
			this.lblPlaySec.Text = "巻き戻し・早送りの秒数";
			// 
			// cbPlayRate
			// 
			this.cbPlayRate.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbPlayRate.BackColor = System.Drawing.Color.Pink;
			this.cbPlayRate.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbPlayRate.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbPlayRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlayRate.EnabledAutoComplete = false;
			this.cbPlayRate.EnabledGradient = true;
			this.cbPlayRate.EnabledHoverPaint = true;
			this.cbPlayRate.Location = new System.Drawing.Point(160, 6);
			this.cbPlayRate.Name = "cbPlayRate";
			this.cbPlayRate.Size = new System.Drawing.Size(64, 20);
			this.cbPlayRate.TabIndex = 1;
			// 
			// lblPlayRate
			// 
			this.lblPlayRate.Location = new System.Drawing.Point(6, 11);
			this.lblPlayRate.Name = "lblPlayRate";
			this.lblPlayRate.Size = new System.Drawing.Size(136, 16);
			this.lblPlayRate.TabIndex = 0;
			this.lblPlayRate.Text = "倍速モードの速度";
			// 
			// tpSystem
			// 
			this.tpSystem.BackColor = System.Drawing.Color.Pink;
			this.tpSystem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpSystem.Controls.Add(this.gbShortcut);
			this.tpSystem.Controls.Add(this.chkEnabledGesture);
			this.tpSystem.Controls.Add(this.chkLastPlsLoad);
			this.tpSystem.Controls.Add(this.chkLastPlsSave);
			this.tpSystem.Controls.Add(this.chkEnabledSnapShot);
			this.tpSystem.Location = new System.Drawing.Point(4, 25);
			this.tpSystem.Name = "tpSystem";
			this.tpSystem.Size = new System.Drawing.Size(426, 235);
			this.tpSystem.TabIndex = 3;
			this.tpSystem.Text = "システム";
			// 
			// gbShortcut
			// 
			this.gbShortcut.Controls.Add(this.chkDesktopShortCut);
			this.gbShortcut.Controls.Add(this.chkEnabledShellExt);
			this.gbShortcut.Controls.Add(this.chkSendToShortCut);
			this.gbShortcut.Location = new System.Drawing.Point(8, 8);
			this.gbShortcut.Name = "gbShortcut";
			this.gbShortcut.Size = new System.Drawing.Size(408, 96);
			this.gbShortcut.TabIndex = 10;
			this.gbShortcut.TabStop = false;
			this.gbShortcut.Text = "ショートカット";
			// 
			// chkDesktopShortCut
			// 
			this.chkDesktopShortCut.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkDesktopShortCut.Location = new System.Drawing.Point(8, 64);
			this.chkDesktopShortCut.Name = "chkDesktopShortCut";
			this.chkDesktopShortCut.Size = new System.Drawing.Size(240, 24);
			this.chkDesktopShortCut.TabIndex = 0;
			this.chkDesktopShortCut.Text = "デスクトップにショートカットを追加する(&D)";
			// 
			// chkEnabledShellExt
			// 
			this.chkEnabledShellExt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkEnabledShellExt.Location = new System.Drawing.Point(8, 40);
			this.chkEnabledShellExt.Name = "chkEnabledShellExt";
			this.chkEnabledShellExt.Size = new System.Drawing.Size(256, 24);
			this.chkEnabledShellExt.TabIndex = 2;
			this.chkEnabledShellExt.Text = "エクスプローラの右クリックメニューを拡張する(&E)";
			this.ballonToolTip.SetToolTip(this.chkEnabledShellExt, "エクスプローラの右クリックメニューにEvmeLioで再生、プレイリスト追加、コーデック表示が追加されます。");
			// 
			// chkSendToShortCut
			// 
			this.chkSendToShortCut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSendToShortCut.Location = new System.Drawing.Point(8, 16);
			this.chkSendToShortCut.Name = "chkSendToShortCut";
			this.chkSendToShortCut.Size = new System.Drawing.Size(192, 24);
			this.chkSendToShortCut.TabIndex = 1;
			this.chkSendToShortCut.Text = "送るにショートカットを追加する(&S)";
			// 
			// chkEnabledGesture
			// 
			this.chkEnabledGesture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkEnabledGesture.Location = new System.Drawing.Point(8, 136);
			this.chkEnabledGesture.Name = "chkEnabledGesture";
			this.chkEnabledGesture.Size = new System.Drawing.Size(232, 24);
			this.chkEnabledGesture.TabIndex = 9;
			this.chkEnabledGesture.Text = "マウスジェスチャーを有効にする(&M)";
			// 
			// chkLastPlsLoad
			// 
			this.chkLastPlsLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkLastPlsLoad.Location = new System.Drawing.Point(8, 200);
			this.chkLastPlsLoad.Name = "chkLastPlsLoad";
			this.chkLastPlsLoad.Size = new System.Drawing.Size(280, 24);
			this.chkLastPlsLoad.TabIndex = 4;
			this.chkLastPlsLoad.Text = "起動時に前回終了時のプレイリストを読み込む(&L)";
			// 
			// chkLastPlsSave
			// 
			this.chkLastPlsSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkLastPlsSave.Location = new System.Drawing.Point(8, 176);
			this.chkLastPlsSave.Name = "chkLastPlsSave";
			this.chkLastPlsSave.Size = new System.Drawing.Size(232, 24);
			this.chkLastPlsSave.TabIndex = 3;
			this.chkLastPlsSave.Text = "終了時に現在のプレイリストを保存する(&A)";
			// 
			// chkEnabledSnapShot
			// 
			this.chkEnabledSnapShot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkEnabledSnapShot.Location = new System.Drawing.Point(8, 112);
			this.chkEnabledSnapShot.Name = "chkEnabledSnapShot";
			this.chkEnabledSnapShot.Size = new System.Drawing.Size(232, 24);
			this.chkEnabledSnapShot.TabIndex = 2;
			this.chkEnabledSnapShot.Text = "スナップショットを有効にする(&N)";
			this.ballonToolTip.SetToolTip(this.chkEnabledSnapShot, "スナップショットを有効にすると、DirectShowが無効になります。スナップショットを撮るとき以外は無効にしてください。");
			// 
			// tpTimer
			// 
			this.tpTimer.BackColor = System.Drawing.Color.Pink;
			this.tpTimer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpTimer.Controls.Add(this.gpTimerType);
			this.tpTimer.Controls.Add(this.gpTimerTime);
			this.tpTimer.Controls.Add(this.lvTimer);
			this.tpTimer.Controls.Add(this.btnTimerAdd);
			this.tpTimer.Controls.Add(this.gpTimerEnabled);
			this.tpTimer.Location = new System.Drawing.Point(4, 25);
			this.tpTimer.Name = "tpTimer";
			this.tpTimer.Size = new System.Drawing.Size(426, 235);
			this.tpTimer.TabIndex = 4;
			this.tpTimer.Text = "タイマー";
			// 
			// gpTimerType
			// 
			this.gpTimerType.Controls.Add(this.rbPlay);
			this.gpTimerType.Controls.Add(this.rbStop);
			this.gpTimerType.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.gpTimerType.Location = new System.Drawing.Point(240, 80);
			this.gpTimerType.Name = "gpTimerType";
			this.gpTimerType.Size = new System.Drawing.Size(160, 48);
			this.gpTimerType.TabIndex = 10;
			this.gpTimerType.TabStop = false;
			this.gpTimerType.Text = "タイマーの種類";
			// 
			// rbPlay
			// 
			this.rbPlay.Checked = true;
			this.rbPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbPlay.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rbPlay.Location = new System.Drawing.Point(8, 16);
			this.rbPlay.Name = "rbPlay";
			this.rbPlay.Size = new System.Drawing.Size(48, 24);
			this.rbPlay.TabIndex = 3;
			this.rbPlay.TabStop = true;
			this.rbPlay.Text = "再生";
			// 
			// rbStop
			// 
			this.rbStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbStop.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rbStop.Location = new System.Drawing.Point(72, 16);
			this.rbStop.Name = "rbStop";
			this.rbStop.Size = new System.Drawing.Size(48, 24);
			this.rbStop.TabIndex = 4;
			this.rbStop.Text = "停止";
			// 
			// gpTimerTime
			// 
			this.gpTimerTime.Controls.Add(this.cbTimerMinute);
			this.gpTimerTime.Controls.Add(this.cbTimerHour);
			this.gpTimerTime.Controls.Add(this.label1);
			this.gpTimerTime.Controls.Add(this.btnTimeNow);
			this.gpTimerTime.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.gpTimerTime.Location = new System.Drawing.Point(240, 8);
			this.gpTimerTime.Name = "gpTimerTime";
			this.gpTimerTime.Size = new System.Drawing.Size(160, 64);
			this.gpTimerTime.TabIndex = 9;
			this.gpTimerTime.TabStop = false;
			this.gpTimerTime.Text = "時刻";
			// 
			// cbTimerMinute
			// 
			this.cbTimerMinute.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTimerMinute.BackColor = System.Drawing.Color.Pink;
			this.cbTimerMinute.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTimerMinute.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTimerMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTimerMinute.EnabledAutoComplete = false;
			this.cbTimerMinute.EnabledGradient = true;
			this.cbTimerMinute.EnabledHoverPaint = true;
			this.cbTimerMinute.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbTimerMinute.ForeColor = System.Drawing.Color.Blue;
			this.cbTimerMinute.Location = new System.Drawing.Point(72, 24);
			this.cbTimerMinute.Name = "cbTimerMinute";
			this.cbTimerMinute.Size = new System.Drawing.Size(48, 21);
			this.cbTimerMinute.TabIndex = 2;
			// 
			// cbTimerHour
			// 
			this.cbTimerHour.AutoCompleteFlags = LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLALL;
			this.cbTimerHour.BackColor = System.Drawing.Color.Pink;
			this.cbTimerHour.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbTimerHour.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbTimerHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTimerHour.EnabledAutoComplete = false;
			this.cbTimerHour.EnabledGradient = true;
			this.cbTimerHour.EnabledHoverPaint = true;
			this.cbTimerHour.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbTimerHour.ForeColor = System.Drawing.Color.Blue;
			this.cbTimerHour.Location = new System.Drawing.Point(8, 24);
			this.cbTimerHour.Name = "cbTimerHour";
			this.cbTimerHour.Size = new System.Drawing.Size(48, 21);
			this.cbTimerHour.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(58, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "：";
			// 
			// btnTimeNow
			// 
			this.btnTimeNow.BackColor = System.Drawing.Color.Transparent;
			this.btnTimeNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnTimeNow.ForeColor = System.Drawing.Color.HotPink;
			this.btnTimeNow.Image = ((System.Drawing.Image)(resources.GetObject("btnTimeNow.Image")));
			this.btnTimeNow.Location = new System.Drawing.Point(128, 24);
			this.btnTimeNow.Name = "btnTimeNow";
			this.btnTimeNow.Size = new System.Drawing.Size(24, 21);
			this.btnTimeNow.TabIndex = 8;
			this.ballonToolTip.SetToolTip(this.btnTimeNow, "現在の時刻を挿入");
			this.btnTimeNow.Click += new System.EventHandler(this.btnTimeNow_Click);
			// 
			// lvTimer
			// 
			this.lvTimer.AllowColumnReorder = true;
			this.lvTimer.BackColor = System.Drawing.Color.Pink;
			this.lvTimer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvTimer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chTime,
			this.chOnOff,
			this.chEnabled});
			this.lvTimer.ContextMenu = this.contextTimer;
			this.lvTimer.ForeColor = System.Drawing.Color.Blue;
			this.lvTimer.FullRowSelect = true;
			this.lvTimer.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvTimer.Location = new System.Drawing.Point(8, 8);
			this.lvTimer.Name = "lvTimer";
			this.lvTimer.Size = new System.Drawing.Size(200, 216);
			this.lvTimer.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvTimer.TabIndex = 0;
			this.lvTimer.View = System.Windows.Forms.View.Details;
			this.lvTimer.DoubleClick += new System.EventHandler(this.lvTimer_DoubleClick);
			// 
			// chTime
			// 
			this.chTime.Text = "時刻";
			this.chTime.Width = 70;
			// 
			// chOnOff
			// 
			this.chOnOff.Text = "種別";
			// 
			// chEnabled
			// 
			this.chEnabled.Text = "有効・無効";
			this.chEnabled.Width = 70;
			// 
			// contextTimer
			// 
			this.contextTimer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnSwitchEnabled,
			this.mnModifyTimerItem,
			this.mnDelete});
			this.contextTimer.Popup += new System.EventHandler(this.contextTimer_Popup);
			// 
			// mnSwitchEnabled
			// 
			this.mnSwitchEnabled.Icon = null;
			this.mnSwitchEnabled.Image = null;
			this.mnSwitchEnabled.Index = 0;
			this.mnSwitchEnabled.OwnerDraw = true;
			this.mnSwitchEnabled.ShortCutKey = "";
			this.mnSwitchEnabled.Tag = null;
			this.mnSwitchEnabled.Text = "有効・無効の切替(&E)";
			this.mnSwitchEnabled.TopLevel = false;
			this.mnSwitchEnabled.Click += new System.EventHandler(this.mnSwitchEnabled_Click);
			// 
			// mnModifyTimerItem
			// 
			this.mnModifyTimerItem.Icon = null;
			this.mnModifyTimerItem.Image = null;
			this.mnModifyTimerItem.Index = 1;
			this.mnModifyTimerItem.OwnerDraw = true;
			this.mnModifyTimerItem.ShortCutKey = "";
			this.mnModifyTimerItem.Tag = null;
			this.mnModifyTimerItem.Text = "変更(&M)";
			this.mnModifyTimerItem.TopLevel = false;
			this.mnModifyTimerItem.Click += new System.EventHandler(this.mnModifyTimerItem_Click);
			// 
			// mnDelete
			// 
			this.mnDelete.Icon = null;
			this.mnDelete.Image = null;
			this.mnDelete.Index = 2;
			this.mnDelete.OwnerDraw = true;
			this.mnDelete.ShortCutKey = "";
			this.mnDelete.Tag = null;
			this.mnDelete.Text = "削除(&L)";
			this.mnDelete.TopLevel = false;
			this.mnDelete.Click += new System.EventHandler(this.mnDelete_Click);
			// 
			// btnTimerAdd
			// 
			this.btnTimerAdd.Angle = 0F;
			this.btnTimerAdd.EnabledOverColor = true;
			this.btnTimerAdd.EndColor = System.Drawing.Color.HotPink;
			this.btnTimerAdd.ForeColor = System.Drawing.Color.Blue;
			this.btnTimerAdd.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnTimerAdd.IsClose = false;
			this.btnTimerAdd.Location = new System.Drawing.Point(320, 200);
			this.btnTimerAdd.Name = "btnTimerAdd";
			this.btnTimerAdd.Size = new System.Drawing.Size(80, 24);
			this.btnTimerAdd.StartColor = System.Drawing.Color.Pink;
			this.btnTimerAdd.TabIndex = 5;
			this.btnTimerAdd.Text = "登録(&R)";
			this.btnTimerAdd.Click += new System.EventHandler(this.btnTimerAdd_Click);
			// 
			// gpTimerEnabled
			// 
			this.gpTimerEnabled.Controls.Add(this.rbTimerEnabled);
			this.gpTimerEnabled.Controls.Add(this.rbTimerDisabled);
			this.gpTimerEnabled.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.gpTimerEnabled.Location = new System.Drawing.Point(240, 136);
			this.gpTimerEnabled.Name = "gpTimerEnabled";
			this.gpTimerEnabled.Size = new System.Drawing.Size(160, 48);
			this.gpTimerEnabled.TabIndex = 11;
			this.gpTimerEnabled.TabStop = false;
			this.gpTimerEnabled.Text = "有効・無効";
			// 
			// rbTimerEnabled
			// 
			this.rbTimerEnabled.Checked = true;
			this.rbTimerEnabled.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbTimerEnabled.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rbTimerEnabled.Location = new System.Drawing.Point(8, 16);
			this.rbTimerEnabled.Name = "rbTimerEnabled";
			this.rbTimerEnabled.Size = new System.Drawing.Size(48, 24);
			this.rbTimerEnabled.TabIndex = 3;
			this.rbTimerEnabled.TabStop = true;
			this.rbTimerEnabled.Text = "有効";
			// 
			// rbTimerDisabled
			// 
			this.rbTimerDisabled.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbTimerDisabled.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rbTimerDisabled.Location = new System.Drawing.Point(72, 16);
			this.rbTimerDisabled.Name = "rbTimerDisabled";
			this.rbTimerDisabled.Size = new System.Drawing.Size(48, 24);
			this.rbTimerDisabled.TabIndex = 4;
			this.rbTimerDisabled.Text = "無効";
			// 
			// tpSkin
			// 
			this.tpSkin.BackColor = System.Drawing.Color.Pink;
			this.tpSkin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpSkin.Controls.Add(this.btnApplySkin);
			this.tpSkin.Controls.Add(this.lsSkins);
			this.tpSkin.Location = new System.Drawing.Point(4, 25);
			this.tpSkin.Name = "tpSkin";
			this.tpSkin.Size = new System.Drawing.Size(426, 235);
			this.tpSkin.TabIndex = 5;
			this.tpSkin.Text = "スキン";
			// 
			// btnApplySkin
			// 
			this.btnApplySkin.Angle = 0F;
			this.btnApplySkin.EnabledOverColor = true;
			this.btnApplySkin.EndColor = System.Drawing.Color.HotPink;
			this.btnApplySkin.ForeColor = System.Drawing.Color.Blue;
			this.btnApplySkin.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnApplySkin.IsClose = false;
			this.btnApplySkin.Location = new System.Drawing.Point(312, 200);
			this.btnApplySkin.Name = "btnApplySkin";
			this.btnApplySkin.Size = new System.Drawing.Size(104, 24);
			this.btnApplySkin.StartColor = System.Drawing.Color.Pink;
			this.btnApplySkin.TabIndex = 1;
			this.btnApplySkin.Text = "スキンの適用(&A)";
			this.btnApplySkin.Click += new System.EventHandler(this.btnApplySkin_Click);
			// 
			// lsSkins
			// 
			this.lsSkins.BackColor = System.Drawing.Color.Pink;
			this.lsSkins.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lsSkins.ColumnWidth = 200;
			this.lsSkins.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lsSkins.ForeColor = System.Drawing.Color.Blue;
			this.lsSkins.ImageList = null;
			this.lsSkins.IsDrawFocus = false;
			this.lsSkins.LabelEdit = false;
			this.lsSkins.LineColor = System.Drawing.Color.DarkBlue;
			this.lsSkins.Location = new System.Drawing.Point(8, 8);
			this.lsSkins.MultiColumn = true;
			this.lsSkins.Name = "lsSkins";
			this.lsSkins.SelectBackColor = System.Drawing.Color.ForestGreen;
			this.lsSkins.SelectForeColor = System.Drawing.Color.Gold;
			this.lsSkins.Size = new System.Drawing.Size(408, 184);
			this.lsSkins.StrongBackColor = System.Drawing.Color.HotPink;
			this.lsSkins.StrongItemColor = System.Drawing.Color.White;
			this.lsSkins.StrongItemIndex = -10;
			this.lsSkins.TabIndex = 0;
			// 
			// tpCodec
			// 
			this.tpCodec.BackColor = System.Drawing.Color.Pink;
			this.tpCodec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpCodec.Controls.Add(this.lvCodec);
			this.tpCodec.Location = new System.Drawing.Point(4, 25);
			this.tpCodec.Name = "tpCodec";
			this.tpCodec.Size = new System.Drawing.Size(426, 235);
			this.tpCodec.TabIndex = 1;
			this.tpCodec.Text = "Codec一覧";
			// 
			// lvCodec
			// 
			this.lvCodec.Alignment = System.Windows.Forms.ListViewAlignment.Default;
			this.lvCodec.BackColor = System.Drawing.Color.Pink;
			this.lvCodec.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvCodec.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2});
			this.lvCodec.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvCodec.FullRowSelect = true;
			this.lvCodec.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvCodec.HideSelection = false;
			this.lvCodec.Location = new System.Drawing.Point(0, 0);
			this.lvCodec.Name = "lvCodec";
			this.lvCodec.Size = new System.Drawing.Size(424, 233);
			this.lvCodec.TabIndex = 0;
			this.lvCodec.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "名前";
			this.columnHeader1.Width = 220;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "ファイル";
			this.columnHeader2.Width = 180;
			// 
			// tpAssociate
			// 
			this.tpAssociate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tpAssociate.Controls.Add(this.btnAssociateUnSelAll);
			this.tpAssociate.Controls.Add(this.btnAssociateSelAll);
			this.tpAssociate.Controls.Add(this.gpAssociate);
			this.tpAssociate.Controls.Add(this.label3);
			this.tpAssociate.Location = new System.Drawing.Point(4, 25);
			this.tpAssociate.Name = "tpAssociate";
			this.tpAssociate.Size = new System.Drawing.Size(426, 235);
			this.tpAssociate.TabIndex = 6;
			this.tpAssociate.Text = "関連付け";
			// 
			// btnAssociateUnSelAll
			// 
			this.btnAssociateUnSelAll.Angle = 0F;
			this.btnAssociateUnSelAll.EnabledOverColor = true;
			this.btnAssociateUnSelAll.EndColor = System.Drawing.Color.HotPink;
			this.btnAssociateUnSelAll.ForeColor = System.Drawing.Color.Blue;
			this.btnAssociateUnSelAll.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnAssociateUnSelAll.IsClose = false;
			this.btnAssociateUnSelAll.Location = new System.Drawing.Point(304, 198);
			this.btnAssociateUnSelAll.Name = "btnAssociateUnSelAll";
			this.btnAssociateUnSelAll.Size = new System.Drawing.Size(112, 23);
			this.btnAssociateUnSelAll.StartColor = System.Drawing.Color.Pink;
			this.btnAssociateUnSelAll.TabIndex = 4;
			this.btnAssociateUnSelAll.Text = "すべて選択解除(&U)";
			this.btnAssociateUnSelAll.Click += new System.EventHandler(this.btnAssociateUnSelAll_Click);
			// 
			// btnAssociateSelAll
			// 
			this.btnAssociateSelAll.Angle = 0F;
			this.btnAssociateSelAll.EnabledOverColor = true;
			this.btnAssociateSelAll.EndColor = System.Drawing.Color.HotPink;
			this.btnAssociateSelAll.ForeColor = System.Drawing.Color.Blue;
			this.btnAssociateSelAll.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnAssociateSelAll.IsClose = false;
			this.btnAssociateSelAll.Location = new System.Drawing.Point(192, 198);
			this.btnAssociateSelAll.Name = "btnAssociateSelAll";
			this.btnAssociateSelAll.Size = new System.Drawing.Size(96, 23);
			this.btnAssociateSelAll.StartColor = System.Drawing.Color.Pink;
			this.btnAssociateSelAll.TabIndex = 3;
			this.btnAssociateSelAll.Text = "すべて選択(&S)";
			this.btnAssociateSelAll.Click += new System.EventHandler(this.btnAssociateSelAll_Click);
			// 
			// gpAssociate
			// 
			this.gpAssociate.Controls.Add(this.clbAssociate);
			this.gpAssociate.Location = new System.Drawing.Point(8, 32);
			this.gpAssociate.Name = "gpAssociate";
			this.gpAssociate.Size = new System.Drawing.Size(408, 160);
			this.gpAssociate.TabIndex = 2;
			this.gpAssociate.TabStop = false;
			this.gpAssociate.Text = "ファイルの種類";
			// 
			// clbAssociate
			// 
			this.clbAssociate.BackColor = System.Drawing.Color.Pink;
			this.clbAssociate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.clbAssociate.CheckOnClick = true;
			this.clbAssociate.ColumnWidth = 190;
			this.clbAssociate.ForeColor = System.Drawing.Color.Blue;
			this.clbAssociate.Location = new System.Drawing.Point(8, 20);
			this.clbAssociate.MultiColumn = true;
			this.clbAssociate.Name = "clbAssociate";
			this.clbAssociate.Size = new System.Drawing.Size(392, 126);
			this.clbAssociate.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(360, 23);
			this.label3.TabIndex = 1;
			this.label3.Text = "EvmeLioを既定のプレイヤーとするファイルの種類を選択します。";
			// 
			// btnOk
			// 
			this.btnOk.Angle = 0F;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.IsClose = false;
			this.btnOk.Location = new System.Drawing.Point(264, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Angle = 0F;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.IsClose = false;
			this.btnCancel.Location = new System.Drawing.Point(352, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pnBottom
			// 
			this.pnBottom.Controls.Add(this.btnOk);
			this.pnBottom.Controls.Add(this.btnCancel);
			this.pnBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnBottom.Location = new System.Drawing.Point(0, 264);
			this.pnBottom.Name = "pnBottom";
			this.pnBottom.Size = new System.Drawing.Size(434, 42);
			this.pnBottom.TabIndex = 3;
			// 
			// SettingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(434, 306);
			this.Controls.Add(this.pnBottom);
			this.Controls.Add(this.tabCtrl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SettingForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "設定";
			this.Load += new System.EventHandler(this.SettingForm_Load);
			this.tabCtrl.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudFormsOpacity)).EndInit();
			this.gbMagnet.ResumeLayout(false);
			this.tpSystem.ResumeLayout(false);
			this.gbShortcut.ResumeLayout(false);
			this.tpTimer.ResumeLayout(false);
			this.gpTimerType.ResumeLayout(false);
			this.gpTimerTime.ResumeLayout(false);
			this.gpTimerEnabled.ResumeLayout(false);
			this.tpSkin.ResumeLayout(false);
			this.tpCodec.ResumeLayout(false);
			this.tpAssociate.ResumeLayout(false);
			this.gpAssociate.ResumeLayout(false);
			this.pnBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region イベントハンドラ
		private void SettingForm_Load(object sender, System.EventArgs e)
		{
			#region 倍速モードの速度と、巻き戻し・早送り時間と、吸着の幅のデータを作る
			ArrayList arrRate = new ArrayList();
			ArrayList arrSec = new ArrayList();
			ArrayList arrMag = new ArrayList();
			// Builds rates 0.1 to 4.0; for example 0.1 formats with "f" as "0.10" and losing the
			// last character gives "0.1". The saved rate is formatted the same way below, so
			// SelectedItem can match these strings.
			for(double i = 0.1;i<4.1;i+=0.1)
			{
				string rate = i.ToString("f");
				arrRate.Add(rate.Remove(rate.Length-1,1));
			}
			// Boxed doubles 5, 10, … 300; btnOk_Click casts SelectedItem back to double.
			for(double i = 5;i<=300;i+=5)
			{
				arrSec.Add(i);
			}
			// Boxed ints 5 to 30 in steps of 5; btnOk_Click casts SelectedItem back to int.
			for(int i = 5;i<=30;i+=5)
			{
				arrMag.Add(i);
			}
			#endregion

			#region バインド
			this.cbPlayRate.DataSource = arrRate;
			this.cbPlaySec.DataSource = arrSec;
			this.cbMagnetWidth.DataSource = arrMag;
			#endregion

			#region データ適用
			MediaController controller = MediaController.GetController();
			string value = controller.Config.ForwardRate.ToString("f");
			// Same two-decimal-then-trim formatting as the list, so a stored 1.5 becomes "1.5" and
			// selects that entry.
			this.cbPlayRate.SelectedItem = value.Remove(value.Length-1,1);
			this.cbPlaySec.SelectedItem = controller.Config.ForwardTime;
			this.cbMagnetWidth.SelectedItem = controller.Config.MagnetWidth;
			this.nudFormsOpacity.Value = controller.Config.FormsOpacity;

			#region コーデック一覧読み込み
			LoadInstallCodecs();
			#endregion

			this.chkMagnetWindow.Checked = controller.Config.EnabledMagnetWindow;
			this.chkLastPlsSave.Checked = controller.Config.EnabledLastPlayListSave;
			this.chkLastPlsLoad.Checked = controller.Config.EnabledLastPlayListLoad;
			this.chkSendToShortCut.Checked = IsCreatedSendToShort;
			this.chkDesktopShortCut.Checked = IsCreatedDesktopShort;
			this.chkEnabledShellExt.Checked = IsCreateShellOpen;
			// The box means snapshot enabled, which is the inverse of DirectShow emulation being
			// enabled.
			this.chkEnabledSnapShot.Checked = !DirectShowUtility.EnabledDirectShowEmulation();
			this._prevEnabledSnapShot = this.chkEnabledSnapShot.Checked;
			this.chkEnabledGesture.Checked = controller.Config.EnabledGesture;
			this.chkEnabledStealthDropDown.Checked = controller.Config.EnabledStealthDropDown;
			#endregion

			#region タイマー設定
			// Hours are stored as ints and minutes as zero-padded strings, so the texts read back
			// later look like "7" and "05".
			for(int i=0; i <=23; i++)
			{
				this.cbTimerHour.Items.Add(i);
			}
			for(int i=0; i <=59; i++)
			{
				this.cbTimerMinute.Items.Add(i.ToString("00"));
			}
			this.cbTimerHour.SelectedIndex = 0;
			this.cbTimerMinute.SelectedIndex = 0;

			// Each stored config string is turned into one list row through TimerItem.
			foreach(string configItem in controller.Config.TimerItemList)
			{
				TimerItem item = new TimerItem(configItem);
				ListViewItem listViewItem = new ListViewItem(item.ListViewStringArray);
				this.lvTimer.Items.Add(listViewItem);
			}
			#endregion

			#region スキン
			{
				IList skins = this._skinManager.GetSkinNames(Application.StartupPath + @"\Skins");
				// The first entry is always "Default Skin", ahead of the folder's skins. Its name
				// is passed to LoadSkin like any other.
				this.lsSkins.Items.Add("Default Skin");
				foreach(string skin in skins)
				{
					this.lsSkins.Items.Add(skin);
				}
				// Setting Text selects the list entry whose text equals the stored skin name.
				this.lsSkins.Text = controller.Config.SkinName;
			}
			#endregion

			#region 関連付け
			{
				this._associateManager = new AssociateManager();
				// Items are AssociateItem objects, and the list shows each one's Extention
				// property.
				this.clbAssociate.DisplayMember = "Extention";
				this._associateList = this._associateManager.LoadAssociates();

				#region コントロールにリストに加える
				// Items are added in _associateList order and checked when already associated,
				// which keeps indices aligned with the list.
				for(int i = 0;i<this._associateList.Count;i++)
				{
					AssociateItem 
						item = (AssociateItem)this._associateList[i];
					this.clbAssociate.Items.Add(
						item,
						(item.State == AssociateStateEnum.Associated)?true:false);
				}
				#endregion
			}
			#endregion
		}

		/// <summary>
		/// Writes every control back into the shared Config, then applies system-level changes and
		/// closes. The wait cursor covers the registry, file and shell work.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			MediaController controller = MediaController.GetController();
			EvmeLioConfig config = controller.Config;

			#region 全体設定を移す

			config.ForwardRate = double.Parse((string)this.cbPlayRate.SelectedItem);
			config.ForwardTime = (double)this.cbPlaySec.SelectedItem;
			config.FormsOpacity = (int)this.nudFormsOpacity.Value;
			// Runs right after FormsOpacity is stored so the open windows pick up the new value.
			controller.ApplyFormOpacities();
			config.MagnetWidth = (int)this.cbMagnetWidth.SelectedItem;
			config.EnabledMagnetWindow = this.chkMagnetWindow.Checked;
			config.EnabledLastPlayListSave = this.chkLastPlsSave.Checked;
			config.EnabledLastPlayListLoad = this.chkLastPlsLoad.Checked;
			config.EnabledGesture = this.chkEnabledGesture.Checked;
			config.EnabledStealthDropDown = this.chkEnabledStealthDropDown.Checked;
			// These property setters create or delete shortcuts and register or unregister the
			// shell extension. They may show a question dialog.
			IsCreatedSendToShort = this.chkSendToShortCut.Checked;
			IsCreatedDesktopShort = this.chkDesktopShortCut.Checked;
			IsCreateShellOpen = this.chkEnabledShellExt.Checked;

			#region タイマー設定を移す

			// Rebuilds the whole timer list from the rows, so deleted rows simply disappear from
			// Config.
			ArrayList newTimerItemList = new ArrayList();
			foreach(ListViewItem lvItem in this.lvTimer.Items)
			{
				TimerItem item = new TimerItem(lvItem);
				newTimerItemList.Add(item.ConfigString);
			}
			config.TimerItemList = newTimerItemList;

			#endregion

			#region 関連付け
			{
				// Checked indices refer to positions in _associateList, thanks to the order used
				// at load.
				ArrayList arrList = new ArrayList();
				foreach(int itemIndex in this.clbAssociate.CheckedIndices)
				{
					arrList.Add(itemIndex);
				}
				this._associateManager.UpdateAssociates(
					(int[])arrList.ToArray(typeof(int)));
			}

			#endregion

			#region スナップショット有効の変更

			// XOR is true only when the box differs from its state at load, so an unchanged box
			// never touches DirectShow.
			if(this._prevEnabledSnapShot ^ this.chkEnabledSnapShot.Checked)
			{
				try
				{
					// The argument is the new emulation state, the inverse of the snapshot box.
					// Any exception is reported as a lack of permission, and the settings already
					// written stay in place.
					DirectShowUtility.ChangeDirectShowEmulation(
						!this.chkEnabledSnapShot.Checked);
					MessageBox.Show("スナップショットの有効・無効は、EvmeLio再起動後に有効になります。",
						"お知らせ",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				catch(System.Exception)
				{
					MessageBox.Show(
						"スナップショットの有効・無効の変更はできませんでした。\nDirectShowの有効・無効を変更する権限がありません。",
						"エラー",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}

			#endregion

			controller.ControlForm.ChangeDropDownStealthMode(new Point(-1,-1));

			this.Cursor = Cursors.Default;
			this.Close();
			#endregion
		}
		#endregion

		#region [追加]タイマーの追加
		/// <summary>
		/// Adds a timer row as "H:MM", for example hour 7 and minute "5" become "7:05". An existing
		/// row with the same time is removed first, so each time appears once and re-adding edits a
		/// timer.
		/// </summary>
		private void btnTimerAdd_Click(object sender, System.EventArgs e)
		{
			string[] subItems = new string[]
			{
			  this.cbTimerHour.Text + ":" + this.cbTimerMinute.Text.PadLeft(2,'0'),
			  this.rbPlay.Checked?"再生":"停止",
			  this.rbTimerEnabled.Checked?"有効":"無効",
			};
			ListViewItem item = new ListViewItem(subItems);
			// The break matters because the collection being enumerated has just changed. The
			// one-row-per-time rule means one match at most.
			foreach(ListViewItem lvItem in this.lvTimer.Items)
			{
				if(lvItem.SubItems[0].Text == item.SubItems[0].Text)
				{
					this.lvTimer.Items.Remove(lvItem);
					break;
				}
			}
			this.lvTimer.Items.Add(item);
		}
		#endregion

		#region [キャンセル]
		/// <summary>
		/// Closes without writing Config. A skin applied with the skin button stays applied.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region コンテクトメニュー制御
		/// <summary>
		/// Enables toggling and deletion only when a row is selected. The modify entry is left as
		/// it is.
		/// </summary>
		private void contextTimer_Popup(object sender, System.EventArgs e)
		{
			if((this.lvTimer.Items.Count == 0) ||
				(this.lvTimer.SelectedItems.Count == 0))
			{
				this.mnSwitchEnabled.Enabled = false;
				this.mnDelete.Enabled = false;
			}
			else
			{
				this.mnSwitchEnabled.Enabled = true;
				this.mnDelete.Enabled = true;
			}
		}

		/// <summary>
		/// Flips the third column between the enabled and disabled labels for each selected row.
		/// The text is what TimerItem reads back on OK.
		/// </summary>
		private void mnSwitchEnabled_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in this.lvTimer.SelectedItems)
			{
				string text = item.SubItems[2].Text;
				if(text == "有効")
				{
					item.SubItems[2].Text = "無効";
				}
				else
				{
					item.SubItems[2].Text = "有効";
				}
			}
		}

		/// <summary>
		/// Removes the selected rows. Config only loses them when OK rebuilds the list.
		/// </summary>
		private void mnDelete_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in this.lvTimer.SelectedItems)
			{
				this.lvTimer.Items.Remove(item);
			}
		}
		#endregion

		#region 現在時刻
		/// <summary>
		/// Hour is written without padding and minute padded to two digits, matching the combo item
		/// texts.
		/// </summary>
		private void btnTimeNow_Click(object sender, System.EventArgs e)
		{
			this.cbTimerHour.Text = DateTime.Now.Hour.ToString();
			this.cbTimerMinute.Text = DateTime.Now.Minute.ToString("00");
		}
		#endregion

		/// <summary>
		/// Loads the chosen skin immediately and recolours this dialog. LoadSkin failures are shown
		/// as an error message.
		/// </summary>
		private void btnApplySkin_Click(object sender, System.EventArgs e)
		{
			// No selection means nothing to apply.
			if(this.lsSkins.SelectedIndex < 0) return;

			string skinName = this.lsSkins.Text;
			MediaController controller = MediaController.GetController();
			try
			{
				controller.LoadSkin(skinName);
				ColorHelper.SetColor(this,
					MediaController.GetController().CurrentForeColor,
					MediaController.GetController().CurrentBackColor);
			}
			catch(Exception ex)
			{
				MsgBoxManager.ShowError("エラー",ex.Message);
			}
		}

		private void btnAssociateSelAll_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<clbAssociate.Items.Count;i++)
			{
				this.clbAssociate.SetItemChecked(i,true);
			}
		}

		private void btnAssociateUnSelAll_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<clbAssociate.Items.Count;i++)
			{
				this.clbAssociate.SetItemChecked(i,false);
			}
		}

		/// <summary>
		/// Routes a double-click through the modify menu item's click handler.
		/// </summary>
		private void lvTimer_DoubleClick(object sender, System.EventArgs e)
		{
			this.mnModifyTimerItem.PerformClick();
		}

		/// <summary>
		/// Copies the selected row into the editors. The row itself is not changed until the add
		/// button replaces it by its matching time. With several rows selected, the last one wins.
		/// </summary>
		private void mnModifyTimerItem_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in this.lvTimer.SelectedItems)
			{
				TimerItem tItem = new TimerItem(item);
				this.cbTimerHour.Text = tItem.Hour.ToString();
				this.cbTimerMinute.Text = tItem.Minute.ToString("00");
				if(tItem.TimerType == TimerType.Play)
				{
					this.rbPlay.Checked = true;
				}
				else
				{
					this.rbStop.Checked = true;
				}

				if(tItem.Enabled)
				{
					this.rbTimerEnabled.Checked = true;
				}
				else
				{
					this.rbTimerDisabled.Checked = true;
				}
			}
		}
		/// <summary>
		/// レジストリからインストールしているコーデックの一覧を取得します。
		/// </summary>
		private void LoadInstallCodecs()
		{
			// Lists installed drivers from the registry: each value name is a driver file and its
			// data is the description, giving the name and file columns.
			RegistryKey driversKey=null;
			try
			{
				driversKey = Registry.LocalMachine.OpenSubKey(
					@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\drivers.desc");
				// OpenSubKey returns null for a missing key, and that exception is swallowed like
				// any other, leaving the list empty or partial.
				string[] driverFileNames = driversKey.GetValueNames();
				foreach(string fileName in driverFileNames)
				{
					string[] subItems = new string[]{
													  (string)driversKey.GetValue(fileName),
													  fileName
												  };
					ListViewItem item = new ListViewItem(subItems);
					this.lvCodec.Items.Add(item);
				}
			}
			catch(System.Exception)
			{
			}
			finally
			{
				// Closes the key whenever it was opened, including after a failure partway
				// through.
				if(driversKey != null)driversKey.Close(); driversKey = null;
			}
		}
	}
}
