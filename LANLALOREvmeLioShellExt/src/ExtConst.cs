/*
 * Holds the file extensions the shell extension is registered for, grouped as movie, music and
 * playlist types, and builds one combined list that RegisterHelper walks when adding or removing
 * context menu handlers.
 */
using System.Collections;

namespace LANLALOR.EvmeLio.ShellExt
{
    /// <summary>
    /// EvmeLioの定数データを定義するクラス
    /// </summary>
    public class ExtConst
    {
        #region 定数

        /// <summary>動画ファイル定義</summary>
        public static string[] MOVIE_EXT = new string[] {
                        ".mpg", ".mpeg", ".avi", ".wmv", ".wma", ".asf" };
        /// <summary>音楽ファイル定義</summary>
        public static string[] MUSIC_EXT = new string[] {
                        ".mp3", ".wav", ".cda", ".aif", ".au", ".mid", ".midi", ".rmi" };
        /// <summary>プレイリストファイル定義</summary>
        public static string[] PLAYLIST_EXT = new string[] {
                        ".hpl", ".wpl", ".m3u" };

        /// <summary>登録する全ファイルタイプ</summary>
        public static string[] ALL_EXT = null;

        #endregion

        /// <summary>
        /// Field initializers run before this body, so all three groups are filled when they are
        /// joined; the result keeps their order and has 6 + 8 + 3 = 17 entries.
        /// </summary>
        static ExtConst()
        {
            ArrayList arrList = new ArrayList();
            arrList.AddRange(MOVIE_EXT);
            arrList.AddRange(MUSIC_EXT);
            arrList.AddRange(PLAYLIST_EXT);
            ALL_EXT = (string[])arrList.ToArray(typeof(string));
        }
    }
}
