namespace LANLALOR.EvmeLio {
    using System.Windows.Forms;

    /// <summary>
    /// ビューアで使用する共通定数クラスです。
    /// </summary>
    public class ViewConst {

        /// <summary>
        /// OpenDialogのフィルタ内容
        /// </summary>
        public const string OPENDLG_FILTER = "メディアファイル|*.mpg;*.mpeg;*.avi;*.wmv;*.wma;*.asf;*.mp3;*.wav;*.cda;*.aif;*.au;*.mid;*.midi;*.rmi;*.hpl;*.wpl;*.m3u|ムービーファイル|*.mpg;*.mpeg;*.avi;*.wmv;*.wma;*.asf|ミュージックファイル|*.mp3;*.wav;*.cda;*.aif;*.au;*.mid;*.midi;*.rmi;|プレイリスト(*.hpl;*.wpl;*.m3u)|*.hpl;*.wpl;*.m3u|すべてのファイル(*.*)|*.*";

        /// <summary>
        /// プレイリストのOpenDialogのフィルタ内容
        /// </summary>
        public const string OPENDLG_PLS_FILTER = "Hinaメディアプレイリスト(*.hpl)|*.hpl|その他のプレイリスト(*.wpl;*.m3u)|*.wpl;*.m3u";

        /// <summary>
        /// プレイリストのSaveDialogのフィルタ内容
        /// </summary>
        public const string SAVEDLG_PLS_FILTER = "Hinaメディアプレイリスト(*.hpl)|*.hpl|M3Uプレイリスト(*.m3u)|*.m3u";

        /// <summary>
        /// 再生可能な拡張子
        /// </summary>
        public static string[] CANOPEN_EXT = new string[]{
			".mpg",				//ムービー
			".mpeg",
			".avi",
			".wmv",
			".wma",
			".asf",
			".mp3",				//ミュージック
			".wav",
			".cda",
			".aif",
			".au",
			".mid",
			".midi",
			".rmi"
		};

        /// <summary>
        /// 動画の拡張子
        /// </summary>
        public static string[] MOVIE_EXT = new string[]{
			".mpg",				//ムービー
			".mpeg",
			".avi",
			".wmv",
			".wma",
			".asf"
		};

        /// <summary>
        /// 音楽拡張子
        /// </summary>
        public static string[] MUSIC_EXT = new string[]{
			".mp3",				//ミュージック
			".wav",
			".cda",
			".aif",
			".au",
			".mid",
			".midi",
			".rmi"
		};

        /// <summary>
        /// プレイリストの拡張子
        /// </summary>
        public static string[] PLAYLIST_EXT = new string[]{
			".hpl",				//プレイリスト
			".wpl",
			".m3u"
		};


        /// <summary>
        /// 拡張プレイリスト
        /// </summary>
        public const string EXT_HPL = ".HPL";

        /// <summary>
        /// ウィンドウメッセージの初期値
        /// </summary>
        public const int WM_USER = 0x0400;		//WindowsMessage初期値

        /// <summary>
        /// WMP10対応
        /// ファイルパス変更通知
        /// </summary>
        public const int WM_APPEND = WM_USER + 1;

        /// <summary>
        /// 再生リストループ
        /// </summary>
        public const string MODE_LOOP = "loop";

        /// <summary>
        /// シャッフル
        /// </summary>
        public const string MODE_SHUFFLE = "shuffle";

        /// <summary>
        /// WMP10対応
        /// ファイルパス変更通知ファイル
        /// </summary>
        public static readonly string APPEND_FILE;

        /// <summary>
        /// ヘルプファイル
        /// </summary>
        public static readonly string HELP_FILE;

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static ViewConst() {
            ViewConst.APPEND_FILE = Application.StartupPath + "\\append_file.dat";

            ViewConst.HELP_FILE = Application.StartupPath + "\\EvmeLio.chm";

        }
    }
}
