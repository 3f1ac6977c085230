using System;
using System.Collections;
using System.Drawing;

namespace LANLALOR.EvmeLio{
	/// <summary>
	/// デザインプレイヤー設定ファイル情報クラス。
	/// </summary>
	[Serializable]
	public class EvmeLioConfig {
		/// <summary>
		/// MEパネル 位置
		/// </summary>
		private Point _ctrlPosition = new Point();

		/// <summary>
		/// ディスプレイ画面 位置
		/// </summary>
		private Point _displayPosition = new Point();

		/// <summary>
		/// プレイリスト 位置
		/// </summary>
		private Point _playListPosition = new Point();

		/// <summary>
		/// お気に入りパネル 位置
		/// </summary>
		private Point _favoritePosition = new Point();

		/// <summary>
		/// ディスプレイ表示？
		/// </summary>
		private bool _showDisplay = false;

		/// <summary>
		/// プレイリスト表示？
		/// </summary>
		private bool _showPlayList = false;

		/// <summary>
		/// ディスプレイ サイズ
		/// </summary>
		private Size _displaySize = new Size();

		/// <summary>
		/// お気に入りパネル サイズ
		/// </summary>
		private Size _favoriteSize = new Size();

		/// <summary>
		/// ファイル選択最後の表示ディレクトリ
		/// </summary>
		private string _selDirectory = string.Empty;

		/// <summary>
		/// 送り率
		/// </summary>
		private double _forwardRate = 0;

		/// <summary>
		/// 送り秒数
		/// </summary>
		private double _forwardTime = 0;

		/// <summary>
		/// ボリューム
		/// </summary>
		private int _volume = 0;

		/// <summary>
		/// 終了プレイリストを閉じた時に
		/// 前回終了時のプレイリストを設定する
		/// のON？ OFF？
		/// </summary>
		private bool _enabledLastPlayListLoad = false;

		/// <summary>
		/// ループ ON？ OFF？
		/// </summary>
		private bool _enabledLoop = false;

		/// <summary>
		/// シャッフル ON？ OFF？
		/// </summary>
		private bool _enabledShuffle = false;

		/// <summary>
		/// ディスプレイ画面とコントロールパネルを接続して動かす
		/// </summary>
		private bool _enabledConnectWindows = false;

		/// <summary>
		/// △ボタンをクリックした時にプレイリストを削除する
		/// </summary>
		private bool _enabledLastPlayListSave = false;

		/// <summary>
		/// 前回使用したプレイリストのインデックス
		/// </summary>
		private int _lastPlayListSelectIndex = 0;

		/// <summary>
		/// マグネットウィンドウ機能使用？
		/// </summary>
		private bool _enabledMagnetWindow = false;

		/// <summary>
		/// マグネットウィンドウ機能吸着距離
		/// </summary>
		private int _magnetWidth = 0;

		/// <summary>
		/// ジェスチャー使用？
		/// </summary>
		private bool _enabledGesture = false;

		/// <summary>
		/// 一曲ループ？
		/// </summary>
		private bool _enabledLoopOne = false;

		/// <summary>
		/// スキン
		/// </summary>
		private string _skinName = null;

		/// <summary>
		/// ファイル履歴
		/// </summary>
		private ArrayList _fileHistoryList = new ArrayList();

		/// <summary>
		/// 検索キーワード履歴
		/// </summary>
		private ArrayList _searchKeywordList = new ArrayList();

		/// <summary>
		/// インターバルタイマーリスト
		/// </summary>
		private ArrayList _timerItemList = new ArrayList();

		/// <summary>
		/// フォーム不透明度
		/// </summary>
		private int _formsOpacity = 0;

		/// <summary>
		/// ディスプレイおビデオ不透明度
		/// </summary>
		private int _displayOpacity = 0;

		private bool _enabled_AB_Repeat = false;
		private string _repeatRange = null;
		private bool _displayTopMost = false;
		private bool _enabledStealthDropDown = false;

		/// <summary>
		/// MEパネル位置プロパティ
		/// </summary>
		public Point CtrlPosition {
			get {
				return this._ctrlPosition;
			}
			set {
				this._ctrlPosition = value;
			}
		}

		/// <summary>
		/// ディスプレイ画面表示位置プロパティ
		/// </summary>
		public Point DisplayPosition {
			get {
				return this._displayPosition;
			}
			set {
				this._displayPosition = value;
			}
		}

		/// <summary>
		/// プレイリスト表示位置プロパティ
		/// </summary>
		public Point PlayListPosition {
			get {
				return this._playListPosition;
			}
			set {
				this._playListPosition = value;
			}
		}

		/// <summary>
		/// お気に入りパネル表示位置プロパティ
		/// </summary>
		public Point FavoritePosition {
			get {
				return this._favoritePosition;
			}
			set {
				this._favoritePosition = value;
			}
		}

		/// <summary>
		/// ディスプレイ画面表示？プロパティ
		/// </summary>
		public bool ShowDisplay {
			get {
				return this._showDisplay;
			}
			set {
				this._showDisplay = value;
			}
		}

		/// <summary>
		/// プレイリスト表示？プロパティ
		/// </summary>
		public bool ShowPlayList {
			get {
				return this._showPlayList;
			}
			set {
				this._showPlayList = value;
			}
		}

		/// <summary>
		/// ディスプレイ画面サイズプロパティ
		/// </summary>
		public Size DisplaySize {
			get {
				return this._displaySize;
			}
			set {
				this._displaySize = value;
			}
		}

		/// <summary>
		/// お気に入りパネルサイズプロパティ
		/// </summary>
		public Size FavoriteSize {
			get {
				return this._favoriteSize;
			}
			set {
				this._favoriteSize = value;
			}
		}

		/// <summary>
		/// ファイル選択最後の表示ディレクトリプロパティ
		/// </summary>
		public string SelectDirectory {
			get {
				return this._selDirectory;
			}
			set {
				this._selDirectory = value;
			}
		}

		/// <summary>
		/// 送り率プロパティ
		/// </summary>
		public double ForwardRate {
			get {
				return this._forwardRate;
			}
			set {
				this._forwardRate = value;
			}
		}

		/// <summary>
		/// 送り秒数プロパティ
		/// </summary>
		public double ForwardTime {
			get {
				return this._forwardTime;
			}
			set {
				this._forwardTime = value;
			}
		}

		/// <summary>
		/// 前回使用のプレイリストのインデックスプロパティ
		/// </summary>
		public int LastPlayListSelectIndex {
			get {
				return this._lastPlayListSelectIndex;
			}
			set {
				this._lastPlayListSelectIndex = value;
			}
		}

		/// <summary>
		/// ボリュームプロパティ
		/// </summary>
		public int Volume {
			get {
				return _volume;
			}
			set {
				this._volume = value;
			}
		}

		/// <summary>
		/// ループ ON？ OFF？プロパティ
		/// </summary>
		public bool EnabledLoop {
			get {
				return this._enabledLoop;
			}
			set {
				this._enabledLoop = value;
			}
		}

		/// <summary>
		/// シャッフル ON？ OFF？プロパティ
		/// </summary>
		public bool EnabledShuffle {
			get {
				return this._enabledShuffle;
			}
			set {
				this._enabledShuffle = value;
			}
		}

		/// <summary>
		/// ディスプレイ画面とコントロールパネルを接続して動かす プロパティ
		/// </summary>
		public bool EnabledConnectWindows {
			get {
				return this._enabledConnectWindows;
			}
			set {
				this._enabledConnectWindows = value;
			}
		}

		/// <summary>
		/// 終了プレイヤーを閉じた時に
		/// 前回終了時のプレイリストを設定する
		/// ON? OFF？プロパティ
		/// </summary>
		public bool EnabledLastPlayListLoad {
			get {
				return this._enabledLastPlayListLoad;
			}
			set {
				this._enabledLastPlayListLoad = value;
			}
		}

		/// <summary>
		/// △ボタンをクリックした時にプレイリストを削除する プロパティ
		/// </summary>
		public bool EnabledLastPlayListSave {
			get {
				return this._enabledLastPlayListSave;
			}
			set {
				this._enabledLastPlayListSave = value;
			}
		}

		/// <summary>
		/// マグネットウィンドウ機能を使用 プロパティ
		/// </summary>
		public bool EnabledMagnetWindow {
			get {
				return this._enabledMagnetWindow;
			}
			set {
				this._enabledMagnetWindow = value;
			}
		}

		/// <summary>
		/// マグネットウィンドウ機能吸着距離 プロパティ
		/// </summary>
		public int MagnetWidth {
			get {
				return this._magnetWidth;
			}
			set {
				this._magnetWidth = value;
			}
		}

		/// <summary>
		/// ジェスチャーを使用 プロパティ
		/// </summary>
		public bool EnabledGesture {
			get {
				return this._enabledGesture;
			}
			set {
				this._enabledGesture = value;
			}
		}

		/// <summary>
		/// 一曲ループ プロパティ
		/// </summary>
		public bool EnabledLoopOne {
			get {
				return this._enabledLoopOne;
			}
			set {
				this._enabledLoopOne = value;
			}
		}

		public string SkinName {
			get {
				return this._skinName;
			}
			set {
				this._skinName = value;
			}
		}

		/// <summary>
		/// ファイル履歴リスト
		/// </summary>
		public ArrayList FileHistoryList {
			get {
				return this._fileHistoryList;
			}
			set {
				this._fileHistoryList = value;
			}
		}

		/// <summary>
		/// 検索キーワード履歴リスト
		/// </summary>
		public ArrayList SearchKeywordList {
			get {
				return this._searchKeywordList;
			}
			set {
				this._searchKeywordList = value;
			}
		}

		/// <summary>
		/// インターバルタイマーリスト
		/// </summary>
		public ArrayList TimerItemList {
			get {
				return this._timerItemList;
			}
			set {
				this._timerItemList = value;
			}
		}

		/// <summary>
		/// フォーム不透明度プロパティ
		/// </summary>
		public int FormsOpacity {
			get {
				return this._formsOpacity;
			}
			set {
				this._formsOpacity = value;
			}
		}

		/// <summary>
		/// Display & Video不透明度プロパティ
		/// </summary>
		public int DisplayOpacity {
			get {
				return _displayOpacity;
			}
			set {
				this._displayOpacity = value;
			}
		}

		public bool Enabled_AB_Repeat {
			get { return this._enabled_AB_Repeat; }
			set { this._enabled_AB_Repeat = value; }
		}

		public string RepeatRange {
			get { return this._repeatRange; }
			set { this._repeatRange = value; }					
		}

		public bool DisplayTopMost {
			get { return this._displayTopMost; }
			set { this._displayTopMost = value; }
		}

		public bool EnabledStealthDropDown {
			get{ return this._enabledStealthDropDown; }
			set{ this._enabledStealthDropDown = value;}
		}



	}
}
