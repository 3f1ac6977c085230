/*
 * A modal search dialog that finds media by title, artist or file path, either in the player's
 * current playlist or in a chosen folder, and lists the matches. btnSearch_Click starts RunSearch,
 * which builds a searcher, subscribes searcher_FindListItem and searcher_OnComplete, and runs it;
 * both handlers use Invoke when called off the UI thread. Each match is added to lsPlayList and
 * _searchResultList together, so a list box index also indexes the result list. PlayItem, the
 * context menu and the save button read that result list. Search keywords are kept in the shared
 * config list, newest first, up to 20.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;
	using System.IO;

	/// <summary>
	///		SearchForm の概略説明です。
	/// </summary>
	public class SearchForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Panel upPanel;
		private LANLALOR.WCL.LanlalorColorListBox lsPlayList;
		private LANLALOR.WCL.LanlalorFlatComboBox cbSearch;
		private System.Windows.Forms.Label lblSearch;
		private LANLALOR.WCL.LanlalorButton btnSearch;
		private System.Windows.Forms.RadioButton rbFileName;
		private System.Windows.Forms.RadioButton rbTitle;
		private System.Windows.Forms.RadioButton rbArtist;
		private LANLALOR.WCL.LanlalorButton btnCancel;
		private LANLALOR.WCL.LanlalorButton btnClose;
		/// <summary>
		/// Shared controller and its player, cached once in the constructor.
		/// </summary>
		private MediaController _controller;
		private AxWMPLib.AxWindowsMediaPlayer _mediaPlayer;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.GroupBox gpOption;
		private System.Windows.Forms.ContextMenu contextMenu;
		private LANLALOR.WCL.LanlalorImageMenuItem mnPlay;
		private LANLALOR.WCL.LanlalorImageMenuItem mnProperty;
		private LANLALOR.WCL.LanlalorImageMenuItem mnExplorerOpen;
		private LANLALOR.WCL.LanlalorButton btnPlayListSave;
		private System.Windows.Forms.SaveFileDialog saveDlg;
		private LANLALOR.WCL.LanlalorButton btnListDel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbLocPlaylist;
		private System.Windows.Forms.RadioButton rbLocFolder;
		private System.Windows.Forms.FolderBrowserDialog fbDlg;
		private LANLALOR.WCL.LanlalorFileSystemTextBox txtFolder;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 検索スレッド
		/// </summary>
		private System.Threading.Thread _searchThread = null;

		/// <summary>
		/// プレイリストの表示に使用する、仮想テーブル
		/// </summary>
		private System.Data.DataTable _playListTbl = null;

		/// <summary>
		/// 検索管理クラス
		/// </summary>
		private MediaSearcher _mediaSearcher = null;

		/// <summary>
		/// Kept in step with lsPlayList items: both are cleared together and appended together, so
		/// lsPlayList.SelectedIndex picks the matching MediaInfo here.
		/// </summary>
		private System.Collections.ArrayList _searchResultList = new System.Collections.ArrayList ();

		public SearchForm() {
			InitializeComponent();
			_controller = MediaController.GetController ();
			_mediaPlayer = _controller.MediaPlayer;
			this.Icon = _controller.MainForm.Icon;
			// Colours are applied after InitializeComponent so they override the designer's fixed
			// Pink/Blue values.
			LANLALOR.WCL.ColorHelper.SetColor (this , MediaController.GetController ().CurrentForeColor , MediaController.GetController ().CurrentBackColor);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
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
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SearchForm));
			this.upPanel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtFolder = new LANLALOR.WCL.LanlalorFileSystemTextBox();
			this.fbDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.rbLocFolder = new System.Windows.Forms.RadioButton();
			this.rbLocPlaylist = new System.Windows.Forms.RadioButton();
			this.btnListDel = new LANLALOR.WCL.LanlalorButton();
			this.btnClose = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.gpOption = new System.Windows.Forms.GroupBox();
			this.rbArtist = new System.Windows.Forms.RadioButton();
			this.rbTitle = new System.Windows.Forms.RadioButton();
			this.rbFileName = new System.Windows.Forms.RadioButton();
			this.btnSearch = new LANLALOR.WCL.LanlalorButton();
			this.lblSearch = new System.Windows.Forms.Label();
			this.cbSearch = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.lsPlayList = new LANLALOR.WCL.LanlalorColorListBox();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.mnPlay = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnExplorerOpen = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnProperty = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnPlayListSave = new LANLALOR.WCL.LanlalorButton();
			this.saveDlg = new System.Windows.Forms.SaveFileDialog();
			this.upPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gpOption.SuspendLayout();
			this.SuspendLayout();
			// 
			// upPanel
			// 
			this.upPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.groupBox1,
			this.btnListDel,
			this.btnClose,
			this.btnCancel,
			this.gpOption,
			this.btnSearch,
			this.lblSearch,
			this.cbSearch});
			this.upPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.upPanel.Location = new System.Drawing.Point(0, 0);
			this.upPanel.Name = "upPanel";
			this.upPanel.Size = new System.Drawing.Size(434, 208);
			this.upPanel.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.txtFolder,
			this.rbLocFolder,
			this.rbLocPlaylist});
			this.groupBox1.ForeColor = System.Drawing.Color.Blue;
			this.groupBox1.Location = new System.Drawing.Point(8, 120);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 72);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "検索する場所";
			// 
			// txtFolder
			// 
			this.txtFolder.EnabledOpenFileDialog = false;
			this.txtFolder.EnabledOpenFolderDialog = true;
			this.txtFolder.FolderBrowserDialog = this.fbDlg;
			this.txtFolder.Location = new System.Drawing.Point(88, 42);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.OpenFileDialog = null;
			this.txtFolder.Size = new System.Drawing.Size(216, 19);
			this.txtFolder.TabIndex = 5;
			// 
			// fbDlg
			// 
			this.fbDlg.Description = "検索するフォルダを選択してください。";
			// 
			// rbLocFolder
			// 
			this.rbLocFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbLocFolder.Location = new System.Drawing.Point(8, 40);
			this.rbLocFolder.Name = "rbLocFolder";
			this.rbLocFolder.Size = new System.Drawing.Size(80, 24);
			this.rbLocFolder.TabIndex = 4;
			this.rbLocFolder.Text = "フォルダ(&D)";
			// 
			// rbLocPlaylist
			// 
			this.rbLocPlaylist.Checked = true;
			this.rbLocPlaylist.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbLocPlaylist.Location = new System.Drawing.Point(8, 16);
			this.rbLocPlaylist.Name = "rbLocPlaylist";
			this.rbLocPlaylist.Size = new System.Drawing.Size(152, 24);
			this.rbLocPlaylist.TabIndex = 3;
			this.rbLocPlaylist.TabStop = true;
			this.rbLocPlaylist.Text = "カレントプレイリスト内(&P)";
			// 
			// btnListDel
			// 
			this.btnListDel.Angle = 0F;
			this.btnListDel.EnabledOverColor = true;
			this.btnListDel.EndColor = System.Drawing.Color.HotPink;
			this.btnListDel.ForeColor = System.Drawing.Color.Blue;
			this.btnListDel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnListDel.IsClose = false;
			this.btnListDel.Location = new System.Drawing.Point(336, 72);
			this.btnListDel.Name = "btnListDel";
			this.btnListDel.Size = new System.Drawing.Size(88, 24);
			this.btnListDel.StartColor = System.Drawing.Color.Pink;
			this.btnListDel.TabIndex = 6;
			this.btnListDel.Text = "リスト消去(&L)";
			this.btnListDel.Click += new System.EventHandler(this.btnListDel_Click);
			// 
			// btnClose
			// 
			this.btnClose.Angle = 0F;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.EnabledOverColor = true;
			this.btnClose.EndColor = System.Drawing.Color.HotPink;
			this.btnClose.ForeColor = System.Drawing.Color.Blue;
			this.btnClose.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnClose.IsClose = false;
			this.btnClose.Location = new System.Drawing.Point(336, 104);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(88, 24);
			this.btnClose.StartColor = System.Drawing.Color.Pink;
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "閉じる(&X)";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Angle = 0F;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Enabled = false;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.IsClose = false;
			this.btnCancel.Location = new System.Drawing.Point(336, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// gpOption
			// 
			this.gpOption.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.rbArtist,
			this.rbTitle,
			this.rbFileName});
			this.gpOption.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gpOption.ForeColor = System.Drawing.Color.Blue;
			this.gpOption.Location = new System.Drawing.Point(8, 40);
			this.gpOption.Name = "gpOption";
			this.gpOption.Size = new System.Drawing.Size(320, 71);
			this.gpOption.TabIndex = 3;
			this.gpOption.TabStop = false;
			this.gpOption.Text = "オプション";
			// 
			// rbArtist
			// 
			this.rbArtist.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbArtist.Location = new System.Drawing.Point(16, 40);
			this.rbArtist.Name = "rbArtist";
			this.rbArtist.Size = new System.Drawing.Size(136, 24);
			this.rbArtist.TabIndex = 2;
			this.rbArtist.Text = "アーティストを検索(&A)";
			// 
			// rbTitle
			// 
			this.rbTitle.Checked = true;
			this.rbTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbTitle.Location = new System.Drawing.Point(16, 16);
			this.rbTitle.Name = "rbTitle";
			this.rbTitle.Size = new System.Drawing.Size(120, 24);
			this.rbTitle.TabIndex = 0;
			this.rbTitle.TabStop = true;
			this.rbTitle.Text = "タイトルを検索(&Ｔ)";
			// 
			// rbFileName
			// 
			this.rbFileName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbFileName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rbFileName.Location = new System.Drawing.Point(160, 16);
			this.rbFileName.Name = "rbFileName";
			this.rbFileName.Size = new System.Drawing.Size(136, 24);
			this.rbFileName.TabIndex = 1;
			this.rbFileName.Text = "ファイル名を検索(&F)";
			// 
			// btnSearch
			// 
			this.btnSearch.Angle = 0F;
			this.btnSearch.EnabledOverColor = true;
			this.btnSearch.EndColor = System.Drawing.Color.HotPink;
			this.btnSearch.ForeColor = System.Drawing.Color.Blue;
			this.btnSearch.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnSearch.IsClose = false;
			this.btnSearch.Location = new System.Drawing.Point(336, 8);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(88, 24);
			this.btnSearch.StartColor = System.Drawing.Color.Pink;
			this.btnSearch.TabIndex = 2;
			this.btnSearch.Text = "検索(&F)";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// lblSearch
			// 
			this.lblSearch.ForeColor = System.Drawing.Color.Blue;
			this.lblSearch.Location = new System.Drawing.Point(8, 8);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(88, 23);
			this.lblSearch.TabIndex = 1;
			this.lblSearch.Text = "検索する文字列";
			this.lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbSearch
			// 
			this.cbSearch.AutoCompleteFlags = ((LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags)(LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLHISTORY | LANLALOR.WCL.LanlalorFlatComboBox.SHAutoCompleteFlags.SHACF_URLMRU));
			this.cbSearch.BackColor = System.Drawing.Color.Pink;
			this.cbSearch.DropDownButtonBackColor = System.Drawing.Color.Pink;
			this.cbSearch.DropDownButtonForeColor = System.Drawing.Color.Blue;
			this.cbSearch.EnabledAutoComplete = false;
			this.cbSearch.EnabledGradient = true;
			this.cbSearch.EnabledHoverPaint = true;
			this.cbSearch.ForeColor = System.Drawing.Color.Blue;
			this.cbSearch.Location = new System.Drawing.Point(104, 8);
			this.cbSearch.Name = "cbSearch";
			this.cbSearch.Size = new System.Drawing.Size(216, 20);
			this.cbSearch.TabIndex = 0;
			this.cbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbSearch_KeyDown);
			// 
			// lsPlayList
			// 
			this.lsPlayList.BackColor = System.Drawing.Color.Pink;
			this.lsPlayList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lsPlayList.ContextMenu = this.contextMenu;
			this.lsPlayList.Dock = System.Windows.Forms.DockStyle.Top;
			this.lsPlayList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lsPlayList.ForeColor = System.Drawing.Color.Blue;
			this.lsPlayList.ImageList = null;
			this.lsPlayList.IsDrawFocus = false;
			this.lsPlayList.LabelEdit = false;
			this.lsPlayList.LineColor = System.Drawing.Color.DarkBlue;
			this.lsPlayList.Location = new System.Drawing.Point(0, 208);
			this.lsPlayList.Name = "lsPlayList";
			this.lsPlayList.SelectBackColor = System.Drawing.Color.DeepPink;
			this.lsPlayList.SelectForeColor = System.Drawing.Color.Yellow;
			this.lsPlayList.Size = new System.Drawing.Size(434, 197);
			this.lsPlayList.StrongBackColor = System.Drawing.Color.HotPink;
			this.lsPlayList.StrongItemColor = System.Drawing.Color.White;
			this.lsPlayList.StrongItemIndex = -10;
			this.lsPlayList.TabIndex = 1;
			this.lsPlayList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lsPlayList_KeyDown);
			this.lsPlayList.DoubleClick += new System.EventHandler(this.lsPlayList_DoubleClick);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.mnPlay,
			this.mnExplorerOpen,
			this.mnProperty});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// mnPlay
			// 
			this.mnPlay.Icon = null;
			this.mnPlay.Image = ((System.Drawing.Image)(resources.GetObject("mnPlay.Image")));
			this.mnPlay.Index = 0;
			this.mnPlay.OwnerDraw = true;
			this.mnPlay.ShortCutKey = "Enter";
			this.mnPlay.Tag = null;
			this.mnPlay.Text = "再生(&P)";
			this.mnPlay.TopLevel = false;
			this.mnPlay.Click += new System.EventHandler(this.mnPlay_Click);
			// 
			// mnExplorerOpen
			// 
			this.mnExplorerOpen.Icon = null;
			this.mnExplorerOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnExplorerOpen.Image")));
			this.mnExplorerOpen.Index = 1;
			this.mnExplorerOpen.OwnerDraw = true;
			this.mnExplorerOpen.ShortCutKey = "";
			this.mnExplorerOpen.Tag = null;
			this.mnExplorerOpen.Text = "エクスプローラーで開く(&E)";
			this.mnExplorerOpen.TopLevel = false;
			this.mnExplorerOpen.Click += new System.EventHandler(this.mnExplorerOpen_Click);
			// 
			// mnProperty
			// 
			this.mnProperty.Icon = null;
			this.mnProperty.Image = null;
			this.mnProperty.Index = 2;
			this.mnProperty.OwnerDraw = true;
			this.mnProperty.ShortCutKey = "";
			this.mnProperty.Tag = null;
			this.mnProperty.Text = "プロパティ(&R)";
			this.mnProperty.TopLevel = false;
			this.mnProperty.Click += new System.EventHandler(this.mnProperty_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblStatus.ForeColor = System.Drawing.Color.Blue;
			this.lblStatus.Location = new System.Drawing.Point(0, 405);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(434, 26);
			this.lblStatus.TabIndex = 2;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnPlayListSave
			// 
			this.btnPlayListSave.Angle = 0F;
			this.btnPlayListSave.Enabled = false;
			this.btnPlayListSave.EnabledOverColor = true;
			this.btnPlayListSave.EndColor = System.Drawing.Color.HotPink;
			this.btnPlayListSave.ForeColor = System.Drawing.Color.Blue;
			this.btnPlayListSave.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnPlayListSave.IsClose = false;
			this.btnPlayListSave.Location = new System.Drawing.Point(240, 408);
			this.btnPlayListSave.Name = "btnPlayListSave";
			this.btnPlayListSave.Size = new System.Drawing.Size(192, 22);
			this.btnPlayListSave.StartColor = System.Drawing.Color.Pink;
			this.btnPlayListSave.TabIndex = 3;
			this.btnPlayListSave.Text = "検索結果をプレイリストとして保存(&S)";
			this.btnPlayListSave.Click += new System.EventHandler(this.btnPlayListSave_Click);
			// 
			// SearchForm
			// 
			this.AcceptButton = this.btnSearch;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(434, 431);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.btnPlayListSave,
			this.lblStatus,
			this.lsPlayList,
			this.upPanel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SearchForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LanlalorMediaSearch";
			this.Load += new System.EventHandler(this.SearchForm_Load);
			this.upPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gpOption.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void SearchForm_Load(object sender, System.EventArgs e) {
			// 検索文字列
			System.Collections.ArrayList keyList = _controller.Config.SearchKeywordList;
			// An empty history leaves the combo box unbound rather than bound to an empty list.
			if (keyList.Count > 0) {
				cbSearch.DataSource = keyList;
			}
			// プレイリスト保存
			saveDlg.Filter = "Hinaメディアプレイリスト(*.hpl)|*.hpl|M3Uプレイリスト(*.m3u)|*.m3u";
		}

		/// <summary>
		/// Keywords saved here are stored in the controller's Config, so the history outlives this
		/// form.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e) {
			// 検索を実行
			RunSearch ();
			// 検索ボタンとキー以外操作できないようにしておき、検索後制御を戻す
			this.btnSearch.Enabled = false;
			this.btnCancel.Enabled = true;
			this.gpOption.Enabled = false;
			this.cbSearch.Enabled = false;
			// 検索キーワードを追加
			System.Collections.ArrayList keyList = _controller.Config.SearchKeywordList;
			// 登録されているものは再登録しない
			if ( ! keyList.Contains (this.cbSearch.Text )) {
				// A new keyword goes to the front; a repeated one stays where it already is.
				keyList.Insert (0 , this.cbSearch.Text);
			}
			// とりあえずリストの限界は２０
			if (keyList.Count > 20) {
				// At most one item is inserted per click, so removing index 20 once keeps the cap;
				// with 20 entries plus a new one, the oldest (now at index 20) is dropped.
				keyList.RemoveAt (20);
			}
			// コンボボックス用のコレクションクラスに再定義
			cbSearch.DataSource = null;
			// Reassigning the same ArrayList would not refresh the items, so the binding is
			// cleared first.
			cbSearch.DataSource = keyList;
		}

		private void btnPlayListSave_Click(object sender, System.EventArgs e) {
			DialogResult result = saveDlg.ShowDialog ();
			// Any result other than Cancel goes on to write the file.
			if ( result != DialogResult.Cancel ) {
				this.Cursor = Cursors.WaitCursor;
				System.IO.FileInfo fileinfo = new FileInfo (saveDlg.FileName);
				// The format comes from the extension, compared case-insensitively: "a.HPL" or
				// "a.hpl" gives the Hina format, and any other extension is written as M3U.
				if (fileinfo.Extension.ToUpper () == ".HPL") {
					_controller.HplSvc.Write (saveDlg.FileName , _searchResultList);
				} else {
					// Each MediaInfo becomes an M3uItem holding its title and path, in result
					// order.
					M3uItem[] items = new M3uItem[_searchResultList.Count];
					int i = 0;
					M3uItem item;
					foreach ( MediaInfo info in _searchResultList) {
						item = new M3uItem ();
						item.Title = info.Title;
						item.FileName =  info.Path;
						items[i] = item;
						Utility.DateTimeUtility.WaitTime (1);
						i++;
					}
					M3uUtility.Create (saveDlg.FileName , items);
				}
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// キャンセルボタンクリックイベント。検索を中止する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e) {
			// 検索中止要求
			_mediaSearcher.Abort ();
			// Abort is called before the controls are re-enabled, so a new search is only offered
			// once the running one has been told to stop.
			lblStatus.Text = "検索を中止しました。";
			this.btnSearch.Enabled = true;
			this.btnCancel.Enabled = false;
			this.gpOption.Enabled = true;
			this.cbSearch.Enabled = true;
		}

		private void btnClose_Click(object sender, System.EventArgs e) {
			try {
				if ( _mediaSearcher != null ) {
					// Abort errors are swallowed so the form always closes.
					this._mediaSearcher.Abort ();
				}
			}catch (Exception) {
			}
			this.Close();
		}

		private void lsPlayList_DoubleClick(object sender, System.EventArgs e) {
			PlayItem ();
		}

		private void mnPlay_Click(object sender, System.EventArgs e) {
			PlayItem ();
		}

		private void mnExplorerOpen_Click(object sender, System.EventArgs e) {
			// 未選択
			if (lsPlayList.SelectedIndex < 0) {
				return ;
			}
			// The list box index doubles as the result list index.
			MediaInfo info = (MediaInfo)_searchResultList[lsPlayList.SelectedIndex];
			if ( System.IO.File.Exists (info.Path) == true ) {
				System.Diagnostics.Process proc =  new System.Diagnostics.Process ();
				proc.StartInfo.FileName = "explorer";
				// explorer /select,"path" opens the containing folder with the file highlighted;
				// nothing happens if the file no longer exists.
				proc.StartInfo.Arguments = String.Format("/select,\"{0}\"" , info.Path);
				proc.Start();
			}
		}

		private void mnProperty_Click(object sender, System.EventArgs e) {
			// 未選択
			if (lsPlayList.SelectedIndex < 0) {
				return ;
			}
			MediaInfo info = (MediaInfo)_searchResultList[lsPlayList.SelectedIndex];
			int index = info.Index;
			WMPLib.IWMPMedia media = null;
			// A non-negative Index means the item came from the current playlist; a negative one
			// means it was found in a folder and only its path is known.
			if ( index >= 0) {
				// プレイリストに登録されているので、プレイリストから取得
				media = _mediaPlayer.currentPlaylist[index];
			} else {
				// プレイリストにないので、ファイルパスのみで作成
				media = _mediaPlayer.newMedia(info.Path );
			}
			PropertyForm form = new PropertyForm(media);
			// The property dialog inherits TopMost so it does not open behind a top-most display
			// form.
			if ( _controller.DisplayForm.TopMost == true ) {
				form.TopMost = true;
			}
			form.ShowDialog ();
		}

		private void cbSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if ( e.KeyData == Keys.Enter) {
				// Enter in the combo box runs the same path as clicking the search button.
				this.btnSearch.PerformClick ();
			}
		}

		private void btnListDel_Click(object sender, System.EventArgs e) {
			// The shared history is emptied and the combo box unbound, leaving only its typed
			// text.
			_controller.Config.SearchKeywordList.Clear ();
			this.cbSearch.DataSource = null;
		}

		private void lsPlayList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyData == Keys.Enter ) {
				PlayItem ();
			}
		}

		#region 処理用メソッド
		/// <summary>
		/// 画面ステータスの表示を変更します
		/// </summary>
		/// <param name="text"></param>
		public void SetStatus ( string text ) {
			this.lblStatus.Text = text;
			// Refresh repaints the label at once instead of waiting for the next paint message.
			this.lblStatus.Refresh ();
		}

		private void RunSearch () {
			try {
				// Both lists are cleared together to keep their indexes aligned.
				this.lsPlayList.Items.Clear ();
				this._searchResultList.Clear ();
				SetStatus ("検索中...");
				// 検索を行うクラスを作成
				this._mediaSearcher = null;
				// The playlist option searches the player's current playlist; the folder option
				// searches the path typed in txtFolder.
				if ( this.rbLocPlaylist.Checked == true ) {
					// プレイリスト
					this._mediaSearcher = new MediaPlaylistSearcher (_controller.MediaPlayer.currentPlaylist);
				}else if ( this.rbLocFolder.Checked == true ) {
					// フォルダ
					this._mediaSearcher = new MediaFolderSearcher (this.txtFolder.Text);
				}
				// 見つけたアイテムを追加するハンドラを追加
				this._mediaSearcher.FindListItem +=new FindMediaItemHandler (searcher_FindListItem);
				// 検索完了ハンドラを追加
				this._mediaSearcher.Complete +=new EventHandler(searcher_OnComplete);
				//---------------------------------------------------
				// 検索オプションを指定
				//---------------------------------------------------
				// デフォルトのオプション
				SearchOption option = SearchOption.Title;
				// タイトルで行う
				if ( this.rbArtist.Checked == true ) {
					option = SearchOption.Artist;
				}else if ( this.rbFileName.Checked ==true) {
					option = SearchOption.Path;
				}else if ( this.rbTitle.Checked == true) {
					option = SearchOption.Title;
				}
				// Title is the default; the artist and file-name buttons switch it to Artist or
				// Path.
				this._mediaSearcher.ExecuteSearch (option , this.cbSearch.Text );
			}catch (Exception err) {
				throw err;
			}
		}

		/// <summary>
		/// 見つかったメディア情報をリストに追加する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="mediaInfo"></param>
		private void searcher_FindListItem(object sender , MediaInfo mediaInfo ) {
			// When raised on another thread the call is re-sent to the UI thread, where
			// InvokeRequired is false and the else branch adds the item to both lists.
			if ( this.InvokeRequired ) {
				// 別スレッドから本スレッドを操作
				Invoke ( new FindMediaItemHandler(searcher_FindListItem ) , sender , mediaInfo);
			}else {
				this.lsPlayList.Items.Add (mediaInfo);
				this._searchResultList.Add ( mediaInfo );
			}
		}

		/// <summary>
		/// 検索完了時に呼ばれるハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void searcher_OnComplete( object sender , System.EventArgs e ) {
			// Marshalled the same way; the return stops the worker-thread call from touching
			// controls itself.
			if ( this.InvokeRequired ) {
				// 別スレッドから本スレッドを操作（検索ボタンの処理が終わってから戻す）
				Invoke ( new EventHandler(searcher_OnComplete ) , sender , e);
				return;
			}
			this.btnSearch.Enabled = true;
			this.btnCancel.Enabled = false;
			this.gpOption.Enabled = true;
			this.cbSearch.Enabled = true;
			// Saving is offered only when at least one match exists.
			if ( this._searchResultList.Count > 0)	{
				btnPlayListSave.Enabled = true;
			}else {
				btnPlayListSave.Enabled = false;
			}
			SetStatus (this._searchResultList.Count + "件が見つかりました。");
		}

		private void PlayItem () {
			// 未選択
			if (this.lsPlayList.SelectedIndex < 0) {
				return ;
			}
			MediaInfo info = (MediaInfo)this._searchResultList [this.lsPlayList.SelectedIndex];
			int index = info.Index;
			WMPLib.IWMPMedia media = null;
			if ( index >= 0) {
				// プレイリストに登録されているので、プレイリストから取得
				media = _mediaPlayer.currentPlaylist[index];
				// A playlist index is trusted only if the entry's URL still equals the found path,
				// compared case-insensitively; on a mismatch the playlist has changed, so all
				// results are dropped rather than playing the wrong item.
				if ( media.sourceURL.ToUpper() != info.Path.ToUpper()) {
					// プレイリストは変更されて居るようだ！
					this.lsPlayList.Items.Clear ();
					this._searchResultList.Clear ();
					SetStatus ( "検索結果が古くなっているため削除しました。" );
					return ;
				}
			} else {
				// プレイリストにないので、プレイリストに登録
				PlayListForm lstForm = this._controller.PlayListForm;
				string[] files = {info.Path};
				// A folder result is first appended to the playlist through the playlist form, and
				// the new entry is taken as the last one: with 5 items after adding, index becomes
				// 5 and item 4 is played.
				lstForm.FileAddRange (files);
				index = _mediaPlayer.currentPlaylist.count;
				media = _mediaPlayer.currentPlaylist[index - 1];
			}
			_mediaPlayer.Ctlcontrols.playItem (media);
		}
		#endregion

		private void contextMenu_Popup(object sender, System.EventArgs e) {
			foreach ( System.Windows.Forms.MenuItem item in this.contextMenu.MenuItems ) {
				// All menu items are shown only while the list holds results, and hidden when it
				// is empty.
				if ( this.lsPlayList.Items.Count > 0) {
					item.Visible = true;
				}else {
					item.Visible = false;
				}
			}
		}
	}
}
