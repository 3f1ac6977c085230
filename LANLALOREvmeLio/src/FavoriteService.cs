/*
 * Keeps favourite paths in four string lists, for folders, music, movies and playlists, which can
 * also be reached by key through a dictionary built in the constructor. Read fills the lists from
 * a text file in the application folder, one path per line, sorting each line by a trailing
 * backslash, an existing directory or its extension. Write joins the lists back into that file in
 * a fixed order, and Contains tells callers which live list holds a path so they can replace the
 * entry in place.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Windows.Forms;
    using System.Collections.Specialized;

	/// <summary>
	/// FavoriteService の概要の説明です。
	/// </summary>
	public class FavoriteService
	{
        /// <summary>
        /// Favorites保存ファイル
        /// </summary>
        public static string FILE_FAVORITES = Application.StartupPath + "\\LanlalorMediaFavorites.hfv";

        private const string FOLDER = "Folder";

        private const string MUSIC = "Music";

        private const string MOVIE = "Movie";

        private const string PLAYLIST = "PlayList";

        private ArrayList _folderList = new ArrayList();
        /// <summary>
        /// フォルダーリスト
        /// </summary>
        public ArrayList FolderList
        {
            get { return _folderList; }
            set { _folderList = value; }
        }

        private ArrayList _musicList = new ArrayList();
        /// <summary>
        /// 音楽リスト
        /// </summary>
        public ArrayList MusicList
        {
            get { return _musicList; }
            set { _musicList = value; }
        }

        private ArrayList _movieList = new ArrayList();
        /// <summary>
        /// 動画リスト
        /// </summary>
        public ArrayList MovieList
        {
            get { return _movieList; }
            set { _movieList = value; }
        }

        private ArrayList _playlistList = new ArrayList();
        /// <summary>
        /// プレイリスト
        /// </summary>
        public ArrayList PlaylistList
        {
            get { return _playlistList; }
            set { _playlistList = value; }
        }

        /// <summary>
        /// The dictionary keeps the list objects assigned in the constructor; a list later set
        /// through one of the properties is not seen through it.
        /// </summary>
        private HybridDictionary _favoriteDict;
        public HybridDictionary FavoriteDict
        {
            get { return _favoriteDict; }
            set { _favoriteDict = value; }
        }

		/// <summary>
        /// コンストラクタ
		/// </summary>
		public FavoriteService()
		{
            FavoriteDict = new HybridDictionary();

            FavoriteDict[FOLDER] = _folderList;
            FavoriteDict[MUSIC] = _musicList;
            FavoriteDict[MOVIE] = _movieList;
            FavoriteDict[PLAYLIST] = _playlistList;
		}

		/// <summary>
		/// リストを読み込みます。
		/// </summary>
        public void Read()
		{
            // Without the file the lists are left as they are.
            if (! System.IO.File.Exists(FILE_FAVORITES) ) return;

            // ファイル読み込み
            string val = MediaController.GetController().FileSvc.GetFileText(FILE_FAVORITES);
            // Removing carriage returns lets files with CRLF or LF line ends split the same way on
            // '\n'.
            val = val.Replace("\r", "");
            
            string[] valAry = val.Split('\n');

            // Entries are appended to whatever the lists already hold.
            foreach (string v in valAry)
            {
                // Empty lines are skipped, including the one after the final newline that Write
                // always appends.
                if (v == string.Empty)
                {
                    continue;
                }
                else if (v.Substring(v.Length - 1, 1) == "\\" || System.IO.Directory.Exists(v))
                {
                    // 末尾が"\"はフォルダ or 存在しているフォルダ
                    _folderList.Add(v);
                }
                else
                {
                    // Lines reaching here neither end in a backslash nor name an existing
                    // directory. GetExtension returns the extension with its dot, lowercased here
                    // before lookup; a line that matches none of the three arrays is dropped.
                    string ext = ( System.IO.Path.GetExtension(v) ).ToLower();
                    if (Array.IndexOf(ViewConst.MUSIC_EXT, ext) >= 0)
                    {
                        _musicList.Add(v);
                    }
                    else if (Array.IndexOf(ViewConst.MOVIE_EXT, ext) >= 0)
                    {
                        _movieList.Add(v);
                    }
                    else if (Array.IndexOf(ViewConst.PLAYLIST_EXT, ext) >= 0)
                    {
                        _playlistList.Add(v);
                    }
                }
            }
		}

		/// <summary>
		/// リストを保存する。
		/// </summary>
		public void Write()
		{
            // Lists are written folders, music, movies, playlists, with each path ending in CRLF;
            // every list must hold only strings, since ToArray(typeof(string)) throws on anything
            // else.
            string text = string.Empty;

            if (_folderList.Count > 0)
            {
                text += string.Join("\r\n", ((string[])_folderList.ToArray(typeof(string))) ) + "\r\n";
            }
            if (_musicList.Count > 0)
            {
                text += string.Join("\r\n", (string[])_musicList.ToArray(typeof(string))) + "\r\n";
            }
            if (_movieList.Count > 0)
            {
                text += string.Join("\r\n", (string[])_movieList.ToArray(typeof(string))) + "\r\n";
            }
            if (_playlistList.Count > 0)
            {
                text += string.Join("\r\n", (string[])_playlistList.ToArray(typeof(string))) + "\r\n";
            }

            // With all four lists empty the file is emptied, so removed favorites stay removed.
            MediaController.GetController().FileSvc.WriteFileText(FILE_FAVORITES, text);
		}

        /// <summary>
        /// 指定したパスが存在しているか?
        /// </summary>
        public bool Contains(string path, out ArrayList containsList)
        {
            // Lists are searched in a fixed order with ArrayList.Contains, an exact case-sensitive
            // string match, and the first list holding the path is returned; containsList is null
            // when none does.
            bool contains = false;
            if (_folderList.Contains(path))
            {
                contains = true;
                containsList = _folderList;
            }
            else if (_musicList.Contains(path))
            {
                contains = true;
                containsList = _musicList;
            }
            else if (_movieList.Contains(path))
            {
                contains = true;
                containsList = _movieList;
            }
            else if (_playlistList.Contains(path))
            {
                contains = true;
                containsList = _playlistList;
            }
            else
            {
                containsList = null;
            }

            return contains;
        }
	}
}
