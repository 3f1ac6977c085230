/*
 * Acts as the single coordinator for the control, display, playlist, main and favorites forms, the
 * service objects and the Windows Media Player control hosted on the display form. External code
 * assigns the forms and services through the properties before calling ConfigLoad, LoadSkin, the
 * playlist methods or Dispose, because those methods use them without null checks. Settings go
 * from an XML file beside the executable into form positions, volume and skin at load, and back
 * out in ConfigSave. Playlist rows are rebuilt on the UI thread from the player's current
 * playlist; worker threads marshal back through Invoke or BeginInvoke, and shared flags coordinate
 * them.
 */
namespace LANLALOR.EvmeLio {

    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using AxWMPLib;
    using LANLALOR.EvmeLio.Skin;
    using LANLALOR.Utility;
    using LANLALOR.WCL;
    using Microsoft.Win32;
    using WMPLib;

    /// <summary>
    /// メディアコントローラです。
    /// </summary>
    public class MediaController {

        /// <summary>
        /// Raised from Dispose after the forms are closed and the effect preset is restored, and
        /// before the main form closes.
        /// </summary>
        public event EventHandler OnApplicationExit;

        /// <summary>
        /// Resolved against Application.StartupPath by both ConfigLoad and ConfigSave.
        /// </summary>
        private const string FILE_CONFIG = "EvmeLio.config";
        /// <summary>
        /// Written by LastPlayListSave and read back by LastPlayListLoad, both in the startup
        /// folder.
        /// </summary>
        private const string FILE_LAST_PLS = "LastPlayList.hpl";
        /// <summary>
        /// Key under HKEY_CURRENT_USER whose ShowEffects value EscapeEffectPreset sets to 0 and
        /// RestoreEffectPreset writes back.
        /// </summary>
        private const string REGKEY_PREFERENCE = @"Software\Microsoft\MediaPlayer\Preferences";
        private const string REGVAL_EFFECT = "ShowEffects";

        /// <summary>
        /// スキン名です。
        /// </summary>
        public const string DEFAULT_SKIN = "Default Skin";
        /// <summary>
        /// Attribute name passed to IWMPMedia.getItemInfo to read the artist shown in playlist
        /// rows.
        /// </summary>
        private const string KEY_AUTHOR = "Author";

        private const string MSG_START_RESTORE_PLAYLIST = "プレイリストの復元中";
        private const string MSG_END_RESTORE_PLAYLIST = "プレイリストの復元完了";
        private const string MSG_START_SAVE_PLAYLIST = "プレイリスト保存中...";
        private const string MSG_END_SAVE_PLAYLIST = "プレイリスト保存完了";
        /// <summary>
        /// Joined with the item number, the total and MSG_COMPLETE_LOAD_MEDIA into the progress
        /// status, e.g. "3/10" followed by the completion text.
        /// </summary>
        private const string SLASH = "/";
        private const string MSG_COMPLETE_LOAD_MEDIA = "取得完了";

        #region フィールド

        /// <summary>
        /// MediaControllerのシングルトンインスタンスを保持するprivateなstaticフィールドです。
        /// </summary>
        private static MediaController _controller = new MediaController();


        // コントロールフォーム
        private ControlForm _controlForm;
        // ディスプレイフォーム
        private DisplayForm _displayForm;
        // メインフォーム
        private DummyMain _mainForm;
        // プレイリストフォーム
        private PlayListForm _playListForm;
        // お気に入りフォーム
        private FavoritesForm _favoritesForm = null;

        // サービス
        private CursorService _cursorSvc = null;
        /// <summary>
        /// Used to read and write the saved playlist file in LastPlayListLoad and LastPlayListSave.
        /// </summary>
        private HplService _hplSvc = null;
        private FileService _fileSvc = null;
        /// <summary>
        /// Written out by Dispose during shutdown.
        /// </summary>
        private FavoriteService _favoriteSvc = null;

        //EvmeLio設定情報
        private EvmeLioConfig _config = null;

        //EffectPreset
        private int _effectPreset = 0;

        //スレッド
        private Thread _tmpSetPlayListThread = null;

        /// <summary>
        /// Set by LastPlayListLoad so that the next row build restores the saved selection;
        /// BindHplItems or SetTempPlayList clears it once used.
        /// </summary>
        private bool _IsLastPlayListLoad = false;
        /// <summary>
        /// Set at the start of Dispose; PreparedItemInfo checks it after each item and stops.
        /// </summary>
        private bool _IsDisposed = false;
        /// <summary>
        /// Set by BulkSetPlayList and cleared by LastPlayListLoad; while true, the PreparedItemInfo
        /// loop stops after its current item.
        /// </summary>
        private bool _occurEvent = false;
        /// <summary>
        /// Reentrancy guard: BulkSetPlayList returns at once while another call is building rows.
        /// </summary>
        private bool _IsSetPlaylist = false;
        private string _currentCdrom = string.Empty;
        /// <summary>
        /// Turned on in Dispose after all saving is done and before the forms are closed.
        /// </summary>
        private bool _canClose = false;
        private bool _isFfdshowLoaded = false;
        /// <summary>
        /// Starting values match the colors LoadDefaultSkin applies; ChangeMenuColors overwrites
        /// both.
        /// </summary>
        private Color _currentForeColor = Color.Blue;
        private Color _currentBackColor = Color.Pink;

        #endregion

        /// <summary>
        /// プライベートなデフォルトコンストラクタです。
        /// </summary>
        private MediaController() {
        }

        /// <summary>
        /// MediaControllerの唯一のインスタンスを返します。
        /// </summary>
        public static MediaController GetController() {
            // The instance comes from the static field initializer, and the constructor is
            // private, so every caller shares this one object.
            return _controller;
        }

        /// <summary>
        /// Hinaメディアプレイヤの設定情報を読み込みます。
        /// </summary>
        public void ConfigLoad() {
            // Config情報が無い場所合
            if (!File.Exists(Application.StartupPath + "\\" + MediaController.FILE_CONFIG)) {
                // No config file: defaults from a new EvmeLioConfig are applied to the form
                // bounds, while volume, TopMost and the dialog directory stay as they are.
                this._config = new EvmeLioConfig();
                this._controlForm.Location = this._config.CtrlPosition;
                this._displayForm.Location = this._config.DisplayPosition;
                this._playListForm.Location = this._config.PlayListPosition;
                this._displayForm.Size = this._config.DisplaySize;

                // With DEFAULT_SKIN, LoadSkin takes the branch that loads the built-in skin
                // without looking for a skin folder.
                this.LoadSkin(MediaController.DEFAULT_SKIN);
            } else {
                // Any exception during deserialization or while applying settings lands in the
                // outer catch and resets to defaults. Skin errors are caught separately below, so
                // they do not discard the loaded settings.
                try {
                    // xml設定ファイルから読み込み
                    LanlalorSerializer lanlalorSerializer = new LanlalorSerializer(typeof(EvmeLioConfig));
                    // The as-cast gives null when the file deserializes to another type, which the
                    // else branch handles.
                    this._config = lanlalorSerializer.Deserialize(Path.Combine(Application.StartupPath, MediaController.FILE_CONFIG)) as EvmeLioConfig;
                    if (this._config != null) {
                        this._controlForm.Location = this._config.CtrlPosition;
                        this._displayForm.Location = this._config.DisplayPosition;
                        this._playListForm.Location = this._config.PlayListPosition;
                        this._displayForm.Size = this._config.DisplaySize;
                        // TopMost is only switched on here, never off, so a form already TopMost
                        // stays that way.
                        if (this._config.DisplayTopMost) {
                            this._displayForm.TopMost = true;
                        }
                        this._controlForm.volumeBar.Value = _config.Volume;

                        // 直前に使用したDirectory
                        if (Directory.Exists(this._config.SelectDirectory)) {
                            this._controlForm.openFileDialog.InitialDirectory = this._config.SelectDirectory;
                        }
                        // LoadSkin has already fallen back to the default skin before it throws,
                        // so showing the message is enough and the rest of the config stays in
                        // use.
                        try {
                            this.LoadSkin(this._config.SkinName);
                        } catch (Exception ex) {
                            MsgBoxManager.ShowError("エラー", ex.Message);
                        }
                    } else {
                        // A null result replaces the config with defaults but leaves form
                        // positions and skin unchanged, unlike the missing-file and catch paths.
                        this._config = new EvmeLioConfig();
                    }
                } catch {
                    // 読み込めない設定ファイルは初期設定に置き換える
                    this._config = new EvmeLioConfig();
                    // An unreadable file is not rewritten here; ConfigSave replaces it on the next
                    // save.
                    this.LoadSkin(MediaController.DEFAULT_SKIN);
                }
            }
        }

        /// <summary>
        /// スキンを読み込まれたスキン設定情報に基づいてスキンを読み込みます。
        /// </summary>
        public void LoadSkin(string skinName) {
            // デフォルトスキンではない場合
            if (skinName != MediaController.DEFAULT_SKIN) {

                // スキンマネージャ
                LanlalorMediaSkinManager skinManager = LanlalorMediaSkinManager.GetInstance();

                // Skins are looked up in Skins\<name> under the startup folder. The config's
                // SkinName changes only after both forms accept the item, so a failure leaves
                // DEFAULT_SKIN recorded by LoadDefaultSkin.
                try {
                    // スキンアイテムを取得
                    LanlalorMediaSkinItem skinItem = skinManager.GetSkinItem(Application.StartupPath + "\\Skins\\" + skinName);

                    // スキンを読込
                    this._controlForm.LoadSkin(skinItem);
                    // Menu colors come from the skin's playlist color names through
                    // Color.FromName; a name it does not recognise yields a color with all
                    // components zero.
                    this._playListForm.LoadSkin(skinItem);
                    this._config.SkinName = skinName;

                    // ContextMenuの色を変更
                    ChangeMenuColors(Color.FromName(skinItem.PlsForeColor), Color.FromName(skinItem.PlsBackgroundColor));

                    // お気に入りフォームの色も変更
                    if (this._favoritesForm != null) {
                        // The favorites form exists only after it has been assigned, so its
                        // recolouring is skipped until then.
                        this._favoritesForm.ChangeColors();
                    }
                } catch (Exception ex) {
                    // デフォルトスキンを読込
                    this.LoadDefaultSkin();
                    // The original message is kept in the new exception's text; ConfigLoad catches
                    // this and shows it.
                    throw new ApplicationException("スキンの読込中にエラーが発生しました。\n\n" + ex.Message);
                }
            } else {
                // デフォルトスキンを読込
                this.LoadDefaultSkin();
            }
        }

        /// <summary>
        /// デフォルトスキンを読み込みます。
        /// </summary>
        private void LoadDefaultSkin() {
            // Resets both forms and the recorded skin name, then applies blue on pink, the same
            // pair as the field initial values.
            this._controlForm.LoadDefaultSkin();
            this._playListForm.LoadDefaultSkin();
            this._config.SkinName = MediaController.DEFAULT_SKIN;

            // ContextMenuの色を変更
            ChangeMenuColors(Color.Blue, Color.Pink);

            // お気に入りフォームの色も変更
            if (this._favoritesForm != null) {
                this._favoritesForm.ChangeColors();
            }
        }

        /// <summary>
        /// ContextMenuの色を変更する
        /// </summary>
        /// <param name="foreColor">前景色</param>
        /// <param name="backColor">背景色</param>
        private void ChangeMenuColors(Color foreColor, Color backColor) {
            // ImageMenuManagerを取得
            LanlalorImageMenuManager menuManager = LanlalorImageMenuManager.GetInstance();

            // メニューの色情報を設定
            menuManager.MenuColors.BackColor = backColor;
            // Every other menu color derives from these two: for example, a pink background gives
            // a slightly lighter pink start for the gradient and a barely darker end, and a
            // selection background lighter by half.
            menuManager.MenuColors.ForeColor = foreColor;
            menuManager.MenuColors.GradFromColor = ControlPaint.Light(backColor, 0.1F);
            menuManager.MenuColors.GradToColor = ControlPaint.Dark(backColor, 0.0001F);
            // Reads back the ForeColor just set, so separators always match the text color.
            menuManager.MenuColors.SeparatorColor = menuManager.MenuColors.ForeColor;
            menuManager.MenuColors.SelForeColor = foreColor;
            menuManager.MenuColors.SelBackColor = ControlPaint.Light(backColor, 0.5F);
            menuManager.MenuColors.SelBorderColor = foreColor;

            // Colorの変更を通知
            menuManager.NotifyChangeColors();
            // MainForm must be assigned before any skin load, because the main form rebinds its
            // menu colors right after the manager is notified.
            this.MainForm.BindLanlalorImageMenuColors();

            // 現在の色を保存
            this.CurrentForeColor = foreColor;
            this.CurrentBackColor = backColor;
        }

        /// <summary>
        /// Hinaメディアプレイヤの設定情報を保存します。
        /// </summary>
        public void ConfigSave() {
            //Formの位置・状態をconfigに書込
            _config.CtrlPosition = _controlForm.Location;
            // Positions and visibility are read from the live forms, so this must run before the
            // forms are closed, as Dispose does.
            _config.PlayListPosition = _playListForm.Location;
            _config.ShowPlayList = _playListForm.IsShow;
            _config.ShowDisplay = _displayForm.IsShow;
            // Volume is taken from the player's settings, not from the volume bar that ConfigLoad
            // fills.
            _config.Volume = MediaPlayer.settings.volume;
            // Saved selection that BindHplItems or SetTempPlayList restores on the next start.
            _config.LastPlayListSelectIndex = _playListForm.PlayListControl.StrongItemIndex;

            // In full screen the stored normal bounds are saved, so the next start opens the
            // window at its windowed size. TopMost is not updated in this branch and keeps its
            // last saved value.
            if (this._displayForm.IsFullScreen) {
                this._config.DisplayPosition = this._displayForm.NormalPoint;
                this._config.DisplaySize = this._displayForm.NormalSize;
            } else {
                this._config.DisplayPosition = this._displayForm.Location;
                this._config.DisplaySize = this._displayForm.Size;
                this._config.DisplayTopMost = this._displayForm.TopMost;
            }

            // 直前に使用していたDirectoryを取得
            string fileName = this._controlForm.openFileDialog.FileName;
            // An empty FileName means no file was picked this session, so the previously saved
            // directory is kept.
            if (fileName != string.Empty) {
                FileInfo info = new FileInfo(fileName);
                this._config.SelectDirectory = info.DirectoryName;
            }
            // Write errors are ignored, so shutdown continues even if the config cannot be saved.
            try {
                LanlalorSerializer lanlalorSerializer = new LanlalorSerializer(typeof(EvmeLioConfig));
                lanlalorSerializer.Serialize(Path.Combine(Application.StartupPath, MediaController.FILE_CONFIG), this._config);
            } catch {
            }
        }

        #region プロパティ

        /// <summary>
        /// コントロールフォームを取得・設定します。
        /// </summary>
        public ControlForm ControlForm {
            get { return this._controlForm; }
            set { this._controlForm = value; }
        }

        /// <summary>
        /// ディスプレイフォームを取得・設定します。
        /// </summary>
        public DisplayForm DisplayForm {
            get { return this._displayForm; }
            set { this._displayForm = value; }
        }

        /// <summary>
        /// メインフォームを取得・設定します。
        /// </summary>
        public DummyMain MainForm {
            get { return this._mainForm; }
            set { this._mainForm = value; }
        }

        /// <summary>
        /// プレイリストフォームを取得・設定します。
        /// </summary>
        public PlayListForm PlayListForm {
            get { return this._playListForm; }
            set { this._playListForm = value; }
        }

        /// <summary>
        /// お気に入りフォームを取得・設定します。
        /// </summary>
        public FavoritesForm FavoritesForm {
            get { return this._favoritesForm; }
            set { this._favoritesForm = value; }
        }

        /// <summary>
        /// Mediaデータの再生・停止等で使用するWindowsMediaPlayerコントロールを
        /// 取得・設定します。
        /// </summary>
        public AxWindowsMediaPlayer MediaPlayer {
            // Delegates to the display form, so DisplayForm must be assigned before any member
            // touches the player.
            get { return this._displayForm.MediaPlayer; }
            set { this._displayForm.MediaPlayer = value; }
        }

        /// <summary>
        /// カーソルを取得・設定します。
        /// </summary>
        public CursorService CursorSvc {
            get { return _cursorSvc; }
            set { _cursorSvc = value; }
        }

        /// <summary>
        /// HplService;
        /// </summary>
        public HplService HplSvc {
            get { return _hplSvc; }
            set { _hplSvc = value; }
        }

        /// <summary>
        /// FileService
        /// </summary>
        public FileService FileSvc {
            get { return this._fileSvc; }
            set { this._fileSvc = value; }
        }

        /// <summary>
        /// Hinaメディアプレイヤの設定情報を取得・設定します。
        /// </summary>
        public EvmeLioConfig Config {
            get { return this._config; }
            set { this._config = value; }
        }

        /// <summary>
        /// FavoriteService
        /// </summary>
        public FavoriteService FavoriteSvc {
            get { return this._favoriteSvc; }
            set { this._favoriteSvc = value; }
        }

        /// <summary>
        /// 現在のCD-Rom名を取得・設定します。
        /// </summary>
        public string CurrentCdrom {
            get { return this._currentCdrom; }
            set { this._currentCdrom = value; }
        }

        /// <summary>
        /// アプリケーションの終了が可能な状態かを取得・設定します。
        /// </summary>
        public bool CanClose {
            get { return this._canClose; }
            set { this._canClose = value; }
        }

        /// <summary>
        /// ffdshowが有効かを取得・設定します。
        /// </summary>
        public bool IsFfdshowLoaded {
            get { return this._isFfdshowLoaded; }
            set { this._isFfdshowLoaded = value; }
        }

        /// <summary>
        /// 現在の前景色を取得・設定します。
        /// </summary>
        public Color CurrentForeColor {
            get { return this._currentForeColor; }
            set { this._currentForeColor = value; }
        }

        /// <summary>
        /// 現在の背景色を取得・設定します。
        /// </summary>
        public Color CurrentBackColor {
            get { return this._currentBackColor; }
            set { this._currentBackColor = value; }
        }

        #endregion

        /// <summary>
        /// EffectのPresetを一時的に解除を行います。
        /// </summary>
        public void EscapeEffectPreset() {
            // Saves the current ShowEffects value in _effectPreset and then sets it to 0. If the
            // key is missing, OpenSubKey returns null and the call fails in the catch; if the
            // value is missing or not a DWORD, the cast fails before anything is written. In both
            // cases _effectPreset keeps its previous value, 0 if never read.
            RegistryKey key = null;
            try {
                key = Registry.CurrentUser.OpenSubKey(MediaController.REGKEY_PREFERENCE, true);
                this._effectPreset = (int)key.GetValue(MediaController.REGVAL_EFFECT);
                key.SetValue(MediaController.REGVAL_EFFECT, 0);
            } catch (Exception) {
                // レジストリへの書込みに失敗した場合
            }
            finally {
                // The key is closed in finally so the handle is released on the failure paths too.
                if (key != null) {
                    key.Close();
                }
                key = null;
            }
        }

        /// <summary>
        /// EffectのPresetを復元を行います。
        /// </summary>
        public void RestoreEffectPreset() {
            RegistryKey key = null;
            try {
                key = Registry.CurrentUser.OpenSubKey(MediaController.REGKEY_PREFERENCE, true);
                // Writes back whatever EscapeEffectPreset last stored, or 0 if it never read a
                // value; failures are ignored.
                key.SetValue(MediaController.REGVAL_EFFECT, this._effectPreset);
            } catch (Exception) {
                // レジストリへの書込みに失敗した場合
            }
            finally {
                if (key != null) {
                    key.Close();
                }
                key = null;
            }
        }

        /// <summary>
        /// テンポラリプレイリスト設定スレッドを開始します。
        /// </summary>
        public void SetTempPlayListRun() {
            // Aborts any earlier worker before starting a new one, so only the newest
            // SetTempPlayList run remains. BulkSetPlayList waits on this same thread field.
            try {
                // 既に動作中のスレッドが有る場合中止
                try {
                    if (this._tmpSetPlayListThread != null) {
                        this._tmpSetPlayListThread.Abort();
                    }
                } catch (Exception) { }
                // The worker only marshals SetTempPlayList to the UI thread with a blocking
                // Invoke, so it stays alive until the rows are built.
                this._tmpSetPlayListThread = new Thread(new ThreadStart(this.SetTempPlayList));
                this._tmpSetPlayListThread.Name = "SetTempPlayList";
                this._tmpSetPlayListThread.IsBackground = true;
                this._tmpSetPlayListThread.Priority = ThreadPriority.AboveNormal;
                this._tmpSetPlayListThread.Start();
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Rebuilds the rows from the first playlist item, with the 1 ms pause after each item.
        /// </summary>
        public void SetPlayList() {
            this.BulkSetPlayList();
        }

        /// <summary>
        /// HplItemを配列で与えられたのを元にプレイリストを作成します。
        /// </summary>
        /// <param name="hplItems">Hplのアイテム。</param>
        public void BindHplItems(HplItem[] hplItems) {
            // Row numbering starts at 1. The saved index is read before the loop so it can be
            // checked against the final row count.
            int no = 1;
            int lastPlayListSelectIndex = this._config.LastPlayListSelectIndex;

            foreach (HplItem hplItem in hplItems) {
                // Each item is appended to the player's current playlist without clearing it
                // first; MediaHelper.LoadLanlalorMediaPlaylist clears beforehand, LastPlayListLoad
                // does not.
                IWMPMedia media = this.MediaPlayer.newMedia(hplItem.FileName);
                this.MediaPlayer.currentPlaylist.appendItem(media);
                // The row text uses the title and duration stored in the playlist file rather than
                // metadata read from the media.
                string title = this.CreatePlayListItem(no, hplItem.Title, hplItem.Duration);
                this.PlayListForm.PlayListControl.Items.Add(title);
                no++;
            }

            // もし最後に保存した選択位置があるなら、
            if (this._IsLastPlayListLoad) {
                // The saved index is applied only if it falls inside the rows just built: with 3
                // rows, an index of 5 is ignored. The flag is cleared either way.
                if (0 <= lastPlayListSelectIndex && lastPlayListSelectIndex < this.PlayListForm.PlayListControl.Items.Count) {
                    this.PlayListForm.PlayListControl.SelectedIndex = lastPlayListSelectIndex;
                    this._playListForm.PlayListControl.StrongItemIndex = lastPlayListSelectIndex;
                }
                this._IsLastPlayListLoad = false;
            }
        }

        /// <summary>
        /// プレイリストに追加するアイテムを作成します。
        /// </summary>
        /// <param name="no">No。</param>
        /// <param name="author">アーティスト名。</param>
        /// <param name="title">タイトル名。</param>
        /// <param name="time">再生時間。</param>
        /// <returns>プレイリストに表示するアイテム。</returns>
        public string CreatePlayListItem(int no, string author, string title, double time) {
            // Joins the artist and title through CreateDisplayTitle(author, title), then pads and
            // appends the time through the three-argument overload.
            string displayTitle = this.CreateDisplayTitle(author, title);
            return CreatePlayListItem(no, displayTitle, time);
        }

        /// <summary>
        /// プレイリストに追加するアイテムを作成します。
        /// </summary>
        /// <param name="no">No。</param>
        /// <param name="title">タイトル名。</param>
        /// <param name="time">再生時間。</param>
        /// <returns>プレイリストに表示するアイテム。</returns>
        public string CreatePlayListItem(int no, string title, double time) {
            // The title part is exactly 42 Shift-JIS bytes. The seconds are cut to a whole number,
            // formatted by DateTimeUtility and right-aligned to at least 8 characters, which lines
            // up the time column in the list.
            string displayTitle = this.CreateDisplayTitle(title);
            displayTitle += DateTimeUtility.GetTimeString((int)time).PadLeft(8, ' ');
            return displayTitle;
        }

        /// <summary>
        /// アーティスト名とタイトルを元に表示用の文字列を作成します。
        /// </summary>
        /// <param name="author">アーティスト名。</param>
        /// <param name="title">タイトル。</param>
        /// <returns>アーティスト名を半角15文字以内に調整し、タイトルと連結した文字列。</returns>
        public string CreateDisplayTitle(string author, string title) {
            // The artist is cut to its first 15 Shift-JIS bytes, e.g. a 17-byte
            // "ABCDEFGHIJKLMNOPQ" becomes "ABCDEFGHIJKLMNO". A cut through a double-byte character
            // decodes whatever byte is left at the end.
            string displayTitle = author;

            // 最大15文字になるまでに調整
            Encoding sjisEnc = Encoding.GetEncoding("SHIFT-JIS");
            int byteCount = sjisEnc.GetByteCount(author);
            if (byteCount > 15) {
                displayTitle = sjisEnc.GetString(sjisEnc.GetBytes(author), 0, 15);
            }

            // An empty artist gives the bare title, with no leading hyphen.
            if (displayTitle != string.Empty) {
                return displayTitle + "-" + title;
            }

            return title;
        }

        /// <summary>
        /// タイトルを元に表示用の文字列を作成します。
        /// </summary>
        /// <param name="title">タイトル。</param>
        /// <returns>タイトルを半角42文字になるように調整した文字列。</returns>
        public string CreateDisplayTitle(string title) {
            // Width is counted in Shift-JIS bytes, where half-width characters take 1 and
            // full-width 2. The result is always 42 bytes wide.
            string displayTitle = title;

            // 42文字になるまでに調整
            Encoding sjisEnc = Encoding.GetEncoding("SHIFT-JIS");
            int byteCount = sjisEnc.GetByteCount(displayTitle);
            // Characters are dropped from the end until the width is at most 42. Removing a 2-byte
            // character from 43 bytes leaves 41, so one space makes it 42 again.
            if (byteCount > 42) {
                do {
                    displayTitle = displayTitle.Remove(displayTitle.Length - 1, 1);
                    byteCount = sjisEnc.GetByteCount(displayTitle);
                } while (byteCount > 42);
                if (byteCount != 42) {
                    displayTitle += " ";
                }
            } else {
                // Short titles are padded with spaces, e.g. 30 bytes gets 12 spaces.
                for (int i = 0; i < 42 - byteCount; i++) {
                    displayTitle += " ";
                }
            }
            return displayTitle;
        }

        /// <summary>
        /// 最後に終了したプレイリストを読み込みます。
        /// </summary>
        public void LastPlayListLoad() {
            // 設定OFFならば終了
            if (!this._config.EnabledLastPlayListLoad) {
                // Nothing is restored when the setting is off, and nothing happens if the file is
                // missing.
                return;
            }

            // 最後に使用したプレイリストのファイル名を設定
            string lastPlaylistFilePath = Path.Combine(Application.StartupPath, MediaController.FILE_LAST_PLS);

            // 最後に使用したプレイリストファイルがあれば
            if (File.Exists(lastPlaylistFilePath)) {
                // プレイリスト復元中メッセージを表示
                this._playListForm.SetStatus(MSG_START_RESTORE_PLAYLIST);
                // After this pause the flag is set so BindHplItems restores the saved selection,
                // and the items are appended to the current playlist. Playback is then stopped,
                // and _occurEvent is cleared before the background metadata pass starts, so that
                // pass is not stopped at once.
                DateTimeUtility.WaitTime(100);

                // 前回選択した項目の選択序を復元するフラグを立てる
                this._IsLastPlayListLoad = true;

                // hplファイルを読み込む
                HplItem[] hplItems = this._hplSvc.Read(lastPlaylistFilePath);

                // 読み込んだプレイリストをメディアプレイヤに登録
                this.BindHplItems(hplItems);

                //停止
                this._controlForm.Stop();

                // プレイリスト復元完了メッセージを表示
                this._playListForm.SetStatus(MSG_END_RESTORE_PLAYLIST);

                // イベント終了
                this._occurEvent = false;

                // アイテム情報はバックグラウンドで読み込む。
                this.PreparedItemInfoRun();
            }
        }

        /// <summary>
        /// プレイリストを保存します。
        /// </summary>
        public void LastPlayListSave() {
            // 設定OFFならば終了
            if (!this._config.EnabledLastPlayListSave) {
                // Nothing is written when saving is off.
                return;
            }

            // プレイリストを取得
            IWMPPlaylist pl = this.MediaPlayer.currentPlaylist;
            
            // 何もなければ終わり
            if (pl.count == 0) {
                // An empty playlist writes nothing, so the file from an earlier session is kept
                // and restored next time.
                return;
            }

            // プレイリスト保存中メッセージを表示
            this._mainForm.Text = MSG_START_SAVE_PLAYLIST;

            // 最後の再生で使用したプレイリストの保存
            this._hplSvc.Write(Path.Combine(Application.StartupPath, MediaController.FILE_LAST_PLS), pl);

            // プレイリスト保存終了メッセージを表示
            this._mainForm.Text = MSG_END_SAVE_PLAYLIST;
        }

        /// <summary>
        /// プレイリストウィンドウを表示させます。
        /// </summary>
        public void PlayListShow() {

            //プレイリストの最前面表示
            this._playListForm.TopMost = this.DisplayForm.IsFullScreen;

            // TopMost follows the display's full-screen state, so the playlist shows above a
            // full-screen display and normally otherwise.
            this._playListForm.Show();
            this._playListForm.Refresh();

            Win32.AbsoluteSetForegroundWindow(this._playListForm.Handle);
        }

        /// <summary>
        /// ディスプレイフォームを表示させます。
        /// </summary>
        public void DisplayShow() {
            // The display's TopMost is reset to its own full-screen state on every show,
            // overriding the TopMost value loaded from the config.
            this._displayForm.TopMost = this.DisplayForm.IsFullScreen;

            this._displayForm.Show();
            this._displayForm.Refresh();

            Win32.AbsoluteSetForegroundWindow(this._displayForm.Handle);
        }

        /// <summary>
        /// 破棄時の処理をします。
        /// </summary>
        public void Dispose() {
            // The order matters. The flag stops the metadata loop, config and playlist are saved
            // while the forms and player still exist, and CanClose turns true before the Close
            // calls. An exception skips every remaining step, but Application.Exit in finally
            // still runs.
            try {
                this._IsDisposed = true;

                // 再生中の場合は、停止
                this._controlForm.Stop();

                //フォームを消し忘れた場合の対策
                this._displayForm.Hide();
                // The forms are only hidden here; they stay open until the saves below have read
                // their state.
                this._playListForm.Hide();
                this._controlForm.Hide();

                //お気に入りフォームを閉じる
                if (this._favoritesForm != null && !this._favoritesForm.IsDisposed) {
                    this._favoritesForm.Close();
                }

                // Shows the shutdown status on the main form while the saves below run.
                this._mainForm.Text = "終了中...";

                //タイマ破棄
                this._mainForm.StopTimers();

                //Config保存
                this.ConfigSave();

                //fev保存
                this._favoriteSvc.Write();

                //プレイリストを保存する
                this.LastPlayListSave();

                // 終了可
                this._canClose = true;

                // ImageCursorインスタンスを廃棄
                this._cursorSvc.Dispose();

                // 各Formをクローズする
                this._displayForm.Close();
                // The display form hosts the player, so closing it comes after LastPlayListSave
                // has read the playlist.
                this._playListForm.Close();
                this._controlForm.Close();

                // Effect解除したPresetを復元する
                this.RestoreEffectPreset();

                // アプリケーション終了イベントを通知
                if (this.OnApplicationExit != null) {
                    // Listeners run after the effect preset is restored and before the main form
                    // closes.
                    this.OnApplicationExit(this, EventArgs.Empty);
                }
                this._mainForm.Close();
            } catch (Exception) {
            }
            finally {
                // Runs on both the normal and the exception path.
                Application.Exit();
            }
        }

        /// <summary>
        /// ビューアのアイテム情報を先読みします。(バックグラウンド実行)
        /// </summary>
        public void PreparedItemInfoRun() {
            // The thread is background and below normal priority, so it does not keep the process
            // alive. Its body re-posts the work to the playlist form's UI thread and returns.
            Thread thread = new Thread(new ThreadStart(PreparedItemInfo));
            thread.Name = "PreparedItemInfo";
            thread.IsBackground = true;
            thread.ApartmentState = ApartmentState.STA;
            thread.Priority = ThreadPriority.BelowNormal;
            thread.Start();
        }

        /// <summary>
        /// 透明度を更新します。
        /// </summary>
        public void ApplyFormOpacities() {
            // FormsOpacity is a percentage: 80 gives 0.8, while 100 gives 1, which is stored as
            // 0.99. Only the control and playlist forms are changed.
            double op = this._config.FormsOpacity / 100d;
            op = op != 1 ? op : 0.99;
            this._controlForm.Opacity = op;
            this._playListForm.Opacity = op;
        }

        #region プライベートメソッド

        /// <summary>
        /// ビューアのアイテム情報を先読みします。
        /// </summary>
        private void PreparedItemInfo() {

            // Called from the worker, this posts itself with BeginInvoke and returns, so the loop
            // runs on the UI thread.
            if (this.PlayListForm.InvokeRequired) {
                this.PlayListForm.BeginInvoke(new MethodInvoker(this.PreparedItemInfo));
                return;
            }
            
            // ビューア再生中アイテム取得
            IWMPPlaylist pl = this.MediaPlayer.currentPlaylist;

            // forでビューアのアイテム数ループ
            for (int i = 0; i < pl.count; i++) {
                // Each item gets setItemInfo with empty arguments, then its name, artist and
                // duration are read. A 10 ms pause follows each item.
                IWMPMedia media = pl[i];

                media.setItemInfo(string.Empty, string.Empty);
                string x = media.name + media.getItemInfo(MediaController.KEY_AUTHOR) + Convert.ToString(media.duration);
                DateTimeUtility.WaitTime(10);

                // Disposeされたか、イベントが発生した場合、ループ終了
                if (this._IsDisposed || this._occurEvent) {
                    // Stops early once Dispose starts or a playlist rebuild sets _occurEvent.
                    break;
                }
            }
        }

        /// <summary>
        /// プレイリストを登録します。
        /// </summary>
        private void BulkSetPlayList() {
            // Default form: pause after each item, start at the first item.
            this.BulkSetPlayList(true, 0);
        }

        /// <summary>
        /// プレイリストを登録します。
        /// </summary>
        /// <param name="enabledDoEvents">DoEventsを行うかのフラグ。</param>
        /// <param name="headIndex">ビューアのアイテムの開始インデックス。</param>
        private void BulkSetPlayList(bool enabledDoEvents, int headIndex) {

            // ビューアメッセージループをメインスレッドに変更
            if (this.PlayListForm.InvokeRequired) {
                // Re-posts itself to the UI thread with the same arguments and returns at once.
                this.PlayListForm.BeginInvoke(new SetPlaylistHandler(this.BulkSetPlayList), new object[] { enabledDoEvents, headIndex });
                return;
            }

            // テンポラリプレイリストスレッドが起動していた場合終了を待つ
            if (this._tmpSetPlayListThread != null) {
                // Polls in 100 ms steps until the SetTempPlayList worker has finished, so the
                // placeholder rows exist before they are compared below.
                while (this._tmpSetPlayListThread.IsAlive) {
                    DateTimeUtility.WaitTime(100);
                }
            }

            // SetPlayListが重複していた場合終了
            if (this._IsSetPlaylist) {
                return;
            }

            // Setting _occurEvent stops any running metadata pass, since this method reads the
            // metadata itself.
            this._occurEvent = true;
            this._IsSetPlaylist = true;

            try {

                // プレイリスト取得
                IWMPPlaylist pl = this.MediaPlayer.currentPlaylist;

                // Collects rows whose text changed so they can be rewritten in one batch after the
                // loop.
                ArrayList titleInfos = new ArrayList();
                // forでビューアのアイテム数ループ
                for (int i = headIndex; i < pl.count; i++) {
                    IWMPMedia media = pl[i];

                    string displayTitle = string.Empty;
                    string beforeTitle = string.Empty;

                    // For an existing row, music files (by lower-cased extension in MUSIC_EXT) get
                    // a fresh title from metadata; other files keep the current row text and so
                    // never count as changed.
                    if (this._playListForm.PlayListControl.Items.Count > i) {
                        beforeTitle = this._playListForm.PlayListControl.Items[i].ToString();
                        if (Array.IndexOf(ViewConst.MUSIC_EXT, Path.GetExtension(media.sourceURL).ToLower()) >= 0) {
                            media.setItemInfo(string.Empty, string.Empty);
                            displayTitle = this.CreatePlayListItem(i + 1, media.getItemInfo(MediaController.KEY_AUTHOR), media.name, media.duration);
                        } else {
                            // 映像の場合
                            displayTitle = beforeTitle;
                        }
                    }

                    // Existing rows whose text differs are queued. Items beyond the current row
                    // count are appended, e.g. item index 4 becomes row number 5.
                    if (this._playListForm.PlayListControl.Items.Count > i) {
                        if (beforeTitle != displayTitle) {
                            titleInfos.Add(new ListTitleInfo(displayTitle, i));
                        }
                    } else {
                        if (displayTitle == string.Empty) {
                            media.setItemInfo(string.Empty, string.Empty);
                            displayTitle = this.CreatePlayListItem(i + 1, media.getItemInfo(MediaController.KEY_AUTHOR), media.name, media.duration);
                        }
                        this._playListForm.AddItem(displayTitle);
                    }
                    // Status shows progress, e.g. "5/12" followed by the completion text after the
                    // fifth item.
                    this._playListForm.SetStatus((i + 1) + MediaController.SLASH + pl.count + MediaController.MSG_COMPLETE_LOAD_MEDIA);
                    if (enabledDoEvents) {
                        // With enabledDoEvents, a 1 ms pause follows each item.
                        DateTimeUtility.WaitTime(1);
                    }
                }

                // タイトルが変わったアイテムの表示を更新する。
                if (titleInfos.Count > 0) {
                    try {
                        // BeginUpdate and EndUpdate wrap the batch so the list redraws once;
                        // EndUpdate runs even if UpdateTitles throws.
                        this._playListForm.PlayListControl.BeginUpdate();
                    this._playListForm.UpdateTitles(titleInfos);
                    } finally {
                        this._playListForm.PlayListControl.EndUpdate();
                    }
                }
            } catch {
                // エラーは削除のみ
                this._playListForm.PlayListControl.Items.Clear();
            }
            this._playListForm.PlayListControl.Refresh();
            // The guard is released after the catch, so a failed build does not block later calls.
            this._IsSetPlaylist = false;
        }

        /// <summary>
        /// テンポラリプレイリストを登録します。
        /// </summary>
        private void SetTempPlayList() {
            // ビューアの操作はメインスレッドで行い、スレッドはその終了を待つ
            if (this.PlayListForm.InvokeRequired) {
                // Invoke blocks the worker until the UI thread finishes, which keeps the thread
                // alive for BulkSetPlayList to wait on.
                this.PlayListForm.Invoke(new MethodInvoker(this.SetTempPlayList));
                return;
            }

            // プレイリストをロック
            lock (this._playListForm.PlayListControl) {

                // プレイリスト中身をクリア
                this._playListForm.PlayListControl.BeginUpdate();
                // Clears all rows, then rebuilds one placeholder per item from the file name and a
                // 0 time, without metadata.
                this._playListForm.PlayListControl.Items.Clear();
                this._playListForm.PlayListControl.EndUpdate();
                this._playListForm.PlayListControl.Refresh();
                DateTimeUtility.WaitTime(100);

                // プレイリスト取得
                IWMPPlaylist pl = this.MediaPlayer.currentPlaylist;
                // Selection is restored as soon as the row at the saved index is added.
                int lastPlayListSelectIndex = this._config.LastPlayListSelectIndex;

                // forでビューアのアイテム数ループ
                for (int i = 0; i < pl.count; i++) {
                    IWMPMedia media = pl[i];
                    string filePath = media.sourceURL;

                    // Building stops at the first DVD entry, so it and all later items get no
                    // rows.
                    if (filePath.IndexOf("wmpdvd://") >= 0) {
                        break;
                    }

                    // ファイル名
                    string fileName = Path.GetFileNameWithoutExtension(filePath);
                    string title = this.CreatePlayListItem(i + 1, fileName, 0);
                    this.PlayListForm.PlayListControl.Items.Add(title);
                    DateTimeUtility.WaitTime(5);

                    // もし最後に保存した選択位置があるなら、
                    if (this._IsLastPlayListLoad && lastPlayListSelectIndex == i) {
                        this.PlayListForm.PlayListControl.SelectedIndex = lastPlayListSelectIndex;
                        this._playListForm.PlayListControl.StrongItemIndex = lastPlayListSelectIndex;
                        // Clearing the flag keeps later rebuilds from reapplying the saved
                        // selection.
                        this._IsLastPlayListLoad = false;
                    }
                }
            }
        }

        #endregion
    }
}
