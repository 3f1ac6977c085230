/*
 * Fetches a list of ffdshow installer paths on a background delegate, lets the user pick one,
 * downloads it asynchronously and then runs the installer now or defers it until the application
 * exits. btnGetInfo_Click starts the fetch and EndGetInstallers moves back to the UI thread,
 * filling _installers and the list box. btnDownload_Click reuses the same _downloader and the same
 * indexes, so a successful fetch must come first. While downloading, a one-second timer shows the
 * size of a file under the startup folder, and EndDownload stops it and decides how to run the
 * returned Process. _downloading and _isAbort let the Closing handler abort a running download.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Codec = LANLALOR.EvmeLio.Codec;
using LANLALOR.Utility;
using LANLALOR.WCL;


namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// ffdshowダウンロードフォーム
	/// </summary>
	public class FfdshowInstallForm : Form
	{
		private Label label2;
		private System.Windows.Forms.Label lblTitle;
		private GroupBox gpInstallers;
		private LANLALOR.WCL.LanlalorColorListBox lbInstallers;
		private LANLALOR.WCL.LanlalorButton btnGetInfo;
		private LANLALOR.WCL.LanlalorButton btnDownload;
		private System.Windows.Forms.Label lblDescription;
		private LANLALOR.WCL.LanlalorButton btnExit;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkAutoInstall;
		private MediaController _controller = null;
		private Codec.FfdshowDownloader _downloader = null;
		private Codec.GetInstallersHandler _getInstallersHandler = null;
		private Codec.DownloadHandler _downloadHandler = null;
		/// <summary>
		/// Full installer paths in the order of the list box items, so lbInstallers.SelectedIndex
		/// indexes this array directly.
		/// </summary>
		private string[] _installers = null;
		private bool _downloading = false;
		private System.Windows.Forms.Timer _downloadTimer = new Timer();
		private string _downloadPath = string.Empty;
		private GroupBox groupBox1;
		private Label lblInstallState;
		private Label label1;
		private ToolTip toolTip;
		/// <summary>
		/// Set on the UI thread by the Closing handler and read by EndDownload, which may still be
		/// on the worker thread when it checks it.
		/// </summary>
		private volatile bool _isAbort = false;
		/// <summary>
		/// Holds the downloaded installer until OnApplicationExit starts it.
		/// </summary>
		private System.Diagnostics.Process _installerProcess = null;

		public FfdshowInstallForm()
		{
			InitializeComponent();
			// Stays disabled until a fetch returns at least one installer.
			btnDownload.Enabled = false;

			_controller = MediaController.GetController();
			this.Icon = (Icon)_controller.MainForm.Icon.Clone();

			lblTitle.Text = "ffdshow(コーデックパッケージ)のダウンロードとインストールを行います。\nffdshowをインストールすることにより、DivX、XviDなど、ほとんどの動画を再生させることができるようになります。\nこの操作を行うためには、Internetに接続されている必要があります。";

			BindFfdshowInstallState();

			// ダウンロードのタイマーを秒で設定
			_downloadTimer.Interval = 1000;
			// The timer runs only between btnDownload_Click and EndDownload.
			_downloadTimer.Enabled = false;
			_downloadTimer.Tick += new EventHandler(DownloadTimer_Tick);

			ColorHelper.SetColor(this, MediaController.GetController().CurrentForeColor, MediaController.GetController().CurrentBackColor);
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblTitle = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.gpInstallers = new System.Windows.Forms.GroupBox();
			this.lbInstallers = new LANLALOR.WCL.LanlalorColorListBox();
			this.btnGetInfo = new LANLALOR.WCL.LanlalorButton();
			this.btnDownload = new LANLALOR.WCL.LanlalorButton();
			this.lblDescription = new System.Windows.Forms.Label();
			this.btnExit = new LANLALOR.WCL.LanlalorButton();
			this.chkAutoInstall = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblInstallState = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gpInstallers.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTitle.Location = new System.Drawing.Point(0, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(514, 56);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(0, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(514, 2);
			this.label2.TabIndex = 1;
			// 
			// gpInstallers
			// 
			this.gpInstallers.Controls.Add(this.lbInstallers);
			this.gpInstallers.Location = new System.Drawing.Point(8, 72);
			this.gpInstallers.Name = "gpInstallers";
			this.gpInstallers.Size = new System.Drawing.Size(304, 152);
			this.gpInstallers.TabIndex = 2;
			this.gpInstallers.TabStop = false;
			this.gpInstallers.Text = "最近リリースされたffdshow";
			// 
			// lbInstallers
			// 
			this.lbInstallers.BackColor = System.Drawing.Color.Pink;
			this.lbInstallers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lbInstallers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbInstallers.ImageList = null;
			this.lbInstallers.IsDrawFocus = false;
			this.lbInstallers.LabelEdit = false;
			this.lbInstallers.LineColor = System.Drawing.Color.DarkBlue;
			this.lbInstallers.Location = new System.Drawing.Point(8, 16);
			this.lbInstallers.Name = "lbInstallers";
			this.lbInstallers.SelectBackColor = System.Drawing.Color.Red;
			this.lbInstallers.SelectForeColor = System.Drawing.Color.Yellow;
			this.lbInstallers.Size = new System.Drawing.Size(280, 117);
			this.lbInstallers.StrongBackColor = System.Drawing.Color.HotPink;
			this.lbInstallers.StrongItemColor = System.Drawing.Color.White;
			this.lbInstallers.StrongItemIndex = -10;
			this.lbInstallers.TabIndex = 0;
			this.lbInstallers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbInstallers_MouseDown);
			// 
			// btnGetInfo
			// 
			this.btnGetInfo.Angle = 0F;
			this.btnGetInfo.EnabledOverColor = true;
			this.btnGetInfo.EndColor = System.Drawing.Color.HotPink;
			this.btnGetInfo.ForeColor = System.Drawing.Color.Blue;
			this.btnGetInfo.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnGetInfo.Location = new System.Drawing.Point(336, 80);
			this.btnGetInfo.Name = "btnGetInfo";
			this.btnGetInfo.Size = new System.Drawing.Size(168, 24);
			this.btnGetInfo.StartColor = System.Drawing.Color.Pink;
			this.btnGetInfo.TabIndex = 3;
			this.btnGetInfo.Text = "リリース情報の取得(&G)";
			this.btnGetInfo.Click += new System.EventHandler(this.btnGetInfo_Click);
			// 
			// btnDownload
			// 
			this.btnDownload.Angle = 0F;
			this.btnDownload.EnabledOverColor = true;
			this.btnDownload.EndColor = System.Drawing.Color.HotPink;
			this.btnDownload.ForeColor = System.Drawing.Color.Blue;
			this.btnDownload.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnDownload.Location = new System.Drawing.Point(336, 120);
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.Size = new System.Drawing.Size(168, 24);
			this.btnDownload.StartColor = System.Drawing.Color.Pink;
			this.btnDownload.TabIndex = 4;
			this.btnDownload.Text = "ダウンロードとインストール(&D)";
			this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
			// 
			// lblDescription
			// 
			this.lblDescription.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblDescription.Location = new System.Drawing.Point(0, 288);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(514, 32);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnExit
			// 
			this.btnExit.Angle = 0F;
			this.btnExit.EnabledOverColor = true;
			this.btnExit.EndColor = System.Drawing.Color.HotPink;
			this.btnExit.ForeColor = System.Drawing.Color.Blue;
			this.btnExit.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnExit.Location = new System.Drawing.Point(336, 200);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(168, 24);
			this.btnExit.StartColor = System.Drawing.Color.Pink;
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "閉じる(&X)";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// chkAutoInstall
			// 
			this.chkAutoInstall.Checked = true;
			this.chkAutoInstall.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAutoInstall.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.chkAutoInstall.Location = new System.Drawing.Point(336, 160);
			this.chkAutoInstall.Name = "chkAutoInstall";
			this.chkAutoInstall.Size = new System.Drawing.Size(128, 24);
			this.chkAutoInstall.TabIndex = 6;
			this.chkAutoInstall.Text = "自動インストール(&A)";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblInstallState);
			this.groupBox1.Location = new System.Drawing.Point(8, 232);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(496, 48);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ffdshowのインストール状態";
			// 
			// lblInstallState
			// 
			this.lblInstallState.Location = new System.Drawing.Point(8, 24);
			this.lblInstallState.Name = "lblInstallState";
			this.lblInstallState.Size = new System.Drawing.Size(480, 16);
			this.lblInstallState.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label1.Location = new System.Drawing.Point(0, 286);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(514, 2);
			this.label1.TabIndex = 8;
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 100;
			// 
			// FfdshowInstallForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(514, 320);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.chkAutoInstall);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnDownload);
			this.Controls.Add(this.btnGetInfo);
			this.Controls.Add(this.gpInstallers);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FfdshowInstallForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ffdshowの導入";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FfdshowInstallForm_Closing);
			this.gpInstallers.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// ffdshowのリリース情報を取得
		/// </summary>
		private void btnGetInfo_Click(object sender, EventArgs e)
		{
			lbInstallers.Items.Clear();
			// A new downloader for each fetch. The handler is kept in a field because EndInvoke
			// must be called on the same delegate instance.
			_downloader = new Codec.FfdshowDownloader();
			_getInstallersHandler = new Codec.GetInstallersHandler(_downloader.GetFfdshowInstallers);
			AsyncCallback callback = new AsyncCallback(EndGetInstallers);
			_getInstallersHandler.BeginInvoke(callback, null);
			// Both buttons stay disabled until EndGetInstallers re-enables them, so fetches cannot
			// overlap.
			btnGetInfo.Enabled = false;
			btnDownload.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
			lblDescription.Text = "現在最近リリースされたffdshowの情報を取得しています。";
		}

		/// <summary>
		/// ffdshowのリリース情報を取得完了イベント
		/// </summary>
		private void EndGetInstallers(IAsyncResult result)
		{
			// 画面の更新はメインスレッドで行う
			if (this.InvokeRequired)
			{
				// The callback runs off the UI thread, so it posts itself with the same result to
				// the form. The repeated call finds InvokeRequired false and continues.
				this.BeginInvoke(new AsyncCallback(EndGetInstallers), new object[] { result });
				return;
			}

			try
			{
				// EndInvoke rethrows any exception raised by GetFfdshowInstallers.
				_installers = _getInstallersHandler.EndInvoke(result);
			}
			catch (Exception ex)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "リリース情報の取得中にエラーが発生しました。\nInternetに接続されているかどうか確認してください。\n\n詳細：" + ex.Message);
				// On failure only Get is re-enabled. The list stays empty, so Download remains
				// disabled.
				btnGetInfo.Enabled = true;
				this.Cursor = Cursors.Default;
				return;
			}

			foreach (string path in _installers)
			{
				lbInstallers.Items.Add(Path.GetFileName(path));
			}
			btnGetInfo.Enabled = true;
			// Example: three paths give three items, index 0 selected and Download enabled. An
			// empty array gives index -1 and Download stays off.
			btnDownload.Enabled = _installers.Length > 0;
			lbInstallers.SelectedIndex = _installers.Length > 0 ? 0 : -1;
			this.Cursor = Cursors.Default;
			lblDescription.Text = "ダウンロードとインストールボタンを押してください。最新以外のffdshowをインストールする場合は、任意のファイルを選択してください。";
		}


		/// <summary>
		/// ffdshowのダウンロードとインストールを実行する
		/// </summary>
		private void btnDownload_Click(object sender, System.EventArgs e)
		{
			// While true, closing the form asks for confirmation.
			_downloading = true;
			_downloadHandler = new Codec.DownloadHandler(_downloader.DownloadInstaller);
			AsyncCallback callback = new AsyncCallback(EndDownload);
			_downloadHandler.BeginInvoke(_installers[lbInstallers.SelectedIndex], chkAutoInstall.Checked, callback, null);
			lblDescription.Text = "ダウンロード中です。しばらくお待ちください。";

			// The timer watches this path, built from the startup folder and the selected
			// installer's file name.
			string basePath = Path.Combine(Application.StartupPath, "ffdshowInstaller");
			_downloadPath = Path.Combine(
				basePath, Path.GetFileName(_installers[lbInstallers.SelectedIndex]));

			// コントロールを使用不可
			chkAutoInstall.Enabled = false;
			btnGetInfo.Enabled = false;
			btnDownload.Enabled = false;
			_downloadTimer.Enabled = true;
			this.Cursor = Cursors.WaitCursor;
		}

		/// <summary>
		/// ダウンロードのタイマーイベント
		/// </summary>
		private void DownloadTimer_Tick(object sender, EventArgs e)
		{
			// Progress appears only when the file exists and the size string is non-empty. Refresh
			// repaints at once.
			if (File.Exists(_downloadPath))
			{
				FileInfo fileInfo = new FileInfo(_downloadPath);
				string size = FileUtility.GetTotalSizeString(fileInfo.Length);
				if (size != string.Empty)
				{
					lblDescription.Text = size + "ダウンロード完了";
					lblDescription.Refresh();
				}
			}
		}

		/// <summary>
		/// ffdshowのダウンロード完了イベント
		/// </summary>
		private void EndDownload(IAsyncResult result)
		{
			// After an abort from closing, the form is left untouched and EndInvoke is not called.
			if (_isAbort)
			{
				return;
			}

			// 画面の更新はメインスレッドで行う
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new AsyncCallback(EndDownload), new object[] { result });
				return;
			}

			_downloading = false;
			// ダウンロードのタイマーを切る
			_downloadTimer.Enabled = false;
			System.Diagnostics.Process process = null;
			try
			{
				// EndInvoke returns the Process that the branches below start. It rethrows
				// download errors.
				process = _downloadHandler.EndInvoke(result);
			}
			catch (Exception ex)
			{
				MsgBoxManager.ShowWarning(Application.ProductName, "ダウンロード中にエラーが発生しました。\nネットワークに問題がある可能性があります。\n\n詳細：" + ex.Message);
				// コントロール有効化
				chkAutoInstall.Enabled = true;
				btnGetInfo.Enabled = true;
				btnDownload.Enabled = true;
				lbInstallers.SelectedIndex = 0;
				this.Cursor = Cursors.Default;
				return;
			}

			// If ffdshow is installed and loaded by the player, installing waits for shutdown. On
			// Yes the process is stored, the handler is subscribed before the controller is
			// disposed, and the form hides. On No nothing is run.
			if (Codec.FfdshowUtility.IsInstalled && MediaController.GetController().IsFfdshowLoaded)
			{
				DialogResult answer = MsgBoxManager.ShowQuestion(Application.ProductName,
					"すでにお使いのPCにはffdshowがインストールされており、" +
					"\n現在ffdshowがEvmeLioに使用されている可能性があります。" +
					"\nこの場合、EvmeLioを終了させてインストールする必要があります。" +
					"\n\n終了してもよろしいですか？" +
					"\n\n※EvmeLio終了後、ffdshowのインストーラが起動しますので、" +
					"\n指示に従ってインストールし、その後、再度EvmeLioを起動させてください。");

				if (answer == DialogResult.Yes)
				{
					_controller.OnApplicationExit += new EventHandler(OnApplicationExit);
					_installerProcess = process;
					this.Hide();
					_controller.Dispose();
				}
			}
			else if (chkAutoInstall.Checked)
			{
				lblDescription.Text = "現在インストール中です。";
				// WaitForExit blocks the UI thread until the installer ends. The install state is
				// then re-read.
				process.Start();
				process.WaitForExit();
				process.Dispose();
				lblDescription.Text = "インストールが完了しました。";
				BindFfdshowInstallState();
			}
			else
			{
				lblDescription.Text = "ダウンロードが完了しました。インストーラの指示に従って、インストールしてください。";
				// In manual mode the installer is started without waiting.
				process.Start();
				process.Dispose();
			}

			// コントロール有効化
			chkAutoInstall.Enabled = true;
			btnGetInfo.Enabled = true;
			btnDownload.Enabled = true;
			lbInstallers.SelectedIndex = 0;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// 閉じるボタンのクリックイベント
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// アプリケーション終了時のイベント
		/// </summary>
		private void OnApplicationExit(object sender, System.EventArgs e)
		{
			if (_installerProcess != null)
			{

				// Clears any arguments set on StartInfo, so the deferred installer runs with none.
				// It waits up to 3000 ms for input idle so a main window handle exists before it
				// is brought to the front.
				_installerProcess.StartInfo.Arguments = string.Empty;
				_installerProcess.Start();
				_installerProcess.WaitForInputIdle(3000);
				Win32.AbsoluteSetForegroundWindow(_installerProcess.MainWindowHandle);
				Application.Exit();
			}
		}

		/// <summary>
		/// フォームを閉じるときのイベント
		/// </summary>
		private void FfdshowInstallForm_Closing(object sender, CancelEventArgs e)
		{
			// Confirmation is asked only mid-download. _isAbort is set before Abort so that
			// EndDownload ignores the completion.
			if (_downloading)
			{
				DialogResult result = MsgBoxManager.ShowQuestionDefaultNo(
					Application.ProductName, "現在ffdshowダウンロード中です。本当に終了しますか？");
				if (result == DialogResult.No)
				{
					e.Cancel = true;
					return;
				}
				else
				{
					_isAbort = true;
					_downloader.Abort();
				}
			}
		}

		/// <summary>
		/// ffdshowのインストール状態の表示
		/// </summary>
		private void BindFfdshowInstallState()
		{
			if (Codec.FfdshowUtility.IsInstalled)
			{
				string path = Path.Combine(
					Codec.FfdshowUtility.InstallPath, "ffdshow.ax");
				// Takes the text before the first '-' of the Build Date version field, splits it
				// on '/' and reverses the parts. For example "a/b/c - x" is shown as c/b/a.
				string buildDate = VersionUtility.GetWin32FileVersionInfo(path, "Build Date");
				string[] parts = buildDate.Split('-')[0].Trim().Split('/');
				Array.Reverse(parts);
				lblInstallState.Text = string.Join("/", parts) + "バージョンのffdshowがインストールされています。";
			}
			else
			{
				lblInstallState.Text = "ffdshowはインストールされていません。";
			}
		}

		private void lbInstallers_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Shows the full path of the selected installer as a tooltip. The guard skips the case
			// where nothing is selected (-1).
			if (lbInstallers.SelectedIndex >= 0)
			{
				toolTip.SetToolTip(lbInstallers, _installers[lbInstallers.SelectedIndex]);
			}
		}
	}
}
