/*
 * Searches media items on a background thread with a regular expression, raising FindListItem for
 * each match and Complete at the end. The base class stores the option and pattern, starts the
 * thread and decides matches. Each subclass supplies SearchCore: one walks a directory tree and
 * builds media objects through the shared player, the other reads an existing playlist. Abort only
 * sets a flag, which the loops check between items. Both events fire on the search thread, not on
 * the caller's thread.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using WMPLib;
using AxWMPLib;
using LANLALOR.Utility;
using LANLALOR.EvmeLio.ShellExt;

namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// MediaSearcher の概要の説明です。
	/// </summary>
	public abstract class MediaSearcher
	{
		/// <summary>
		/// 著者
		/// </summary>
		protected const string AUTHOR = "Author";

		public event FindMediaItemHandler FindListItem;
		public event EventHandler Complete;

		private string _searchData = string.Empty;
		private SearchOption _option = SearchOption.Title;
		private Thread _searchThread = null;
		/// <summary>
		/// Marked volatile so the search thread sees a value set by Abort from another thread.
		/// </summary>
		protected volatile bool _isAbort = false;

		public void ExecuteSearch(SearchOption option,string searchData)
		{
			// The option and pattern are stored before the thread starts, and SearchCore reads
			// them from the new thread.
			this._option = option;
			_searchData = searchData;

			_searchThread = new Thread(SearchCore);
			_searchThread.IsBackground = true;
			_searchThread.Name = "SearchCore";
			_searchThread.Start();

		}

		public void Abort()
		{ 
			this._isAbort = true;
		}

		/// <summary>
		/// Handlers run on the search thread, so a handler that touches a form must marshal the
		/// call to the UI thread.
		/// </summary>
		protected void OnFindListItem(MediaInfo mi)
		{
			if(FindListItem != null)
			{
				FindListItem(this,mi);
			}
		}

		protected void OnComplete()
		{
			if(Complete != null)
			{
				Complete(this,EventArgs.Empty);
			}
		}

		protected bool IsMatch( MediaInfo mi )
		{
			string searchTarget = string.Empty;
			bool isMatch = false;

			if( _option == SearchOption.Title )
				searchTarget = mi.Title;
			else if( _option == SearchOption.Artist )
				searchTarget = mi.Artist;
			else if( _option == SearchOption.Path)
				searchTarget = mi.Path;

			// The search data is a regular expression, not literal text; for example, the pattern
			// "a.c" matches the title "abc". An empty target never matches, and so does any option
			// other than the three handled above.
			if( searchTarget != string.Empty)
				isMatch = Regex.IsMatch(searchTarget,this._searchData);

			return isMatch;
		}

		/// <summary>
		/// サーチスレッド
		/// </summary>
		protected abstract void SearchCore();

	}

	public class MediaFolderSearcher : MediaSearcher
	{
		private AxWindowsMediaPlayer _mediaPlayer;
		private string _rootDir = string.Empty;

		public MediaFolderSearcher( string rootDir ) 
		{
			this._rootDir = rootDir;
			this._mediaPlayer = MediaController.GetController().MediaPlayer;
		}

		protected override void SearchCore(){
			try 
			{
				DirectorySearch(_rootDir);
			}
			catch(Exception e)
			{
				LanlalorLogger.GetInstance().FileWrite( e );
			}
			finally
			{
				// Raised in finally, so Complete fires whether the walk finishes, aborts or
				// throws.
				this.OnComplete();
			}

		}

		private void DirectorySearch(string rootDir)
		{
			// Files are processed before subdirectories, and each subdirectory is searched
			// recursively, so the walk is depth-first.
			LanlalorFileSystemEntry entry = LanlalorDirectory.GetFileEntries(rootDir);

			foreach(string file in entry.Files)
			{
				// The abort flag is checked before each file and each subdirectory at every level,
				// so an abort unwinds the whole recursion.
				if(this._isAbort)
					return;

				//再生可能な拡張子?
				if(!this.IsMediaItem(file))
					continue;

				try
				{
					IWMPMedia media = _mediaPlayer.newMedia(file);

					if(media != null) {

						media.setItemInfo(string.Empty,string.Empty);//リセットしないとメタデータ情報がtitle,artistしかない時に
						//前の曲の著者名が残ったままになってしまう。

						string title = media.name;
						string author = media.getItemInfo(AUTHOR);
						double duration = media.duration;

						MediaInfo mi = new MediaInfo();
						mi.Title = title;
						mi.Artist = author;
						mi.Path = file;
						mi.Duration = duration;
						// -1 marks an item that did not come from a playlist; the playlist
						// searcher stores the item's position instead.
						mi.Index = -1;


						if(this.IsMatch(mi))
						{
							this.OnFindListItem(mi);
						}
					}
				}
				catch(Exception e)
				{
					//メディア以外のファイル読込エラーになると思われ
					LanlalorLogger.GetInstance().FileWrite( e );
				}

			}

			foreach(string dir in entry.Directories)
			{
				if(this._isAbort)
					return;

				this.DirectorySearch(dir);
			}
		}

		private bool IsMediaItem(string file)
		{
			// GetExtension keeps the dot and ToLower makes the comparison case-insensitive, so
			// "Song.MP3" gives ".mp3" before the lookup in ALL_EXT.
			string ext = Path.GetExtension(file).ToLower();
			if(ext == ".hpl")//プレイリストは除く
				return false;

			return ArrayUtility.Contains( ExtConst.ALL_EXT, ext );
		}



	}

	/// <summary>
	/// MediaPlaylistSearcher の概要の説明です。
	/// </summary>
	public class MediaPlaylistSearcher : MediaSearcher
	{
		private IWMPPlaylist _playlist = null;
		public MediaPlaylistSearcher( IWMPPlaylist playlist )
		{
			this._playlist = playlist;
		}

		/// <summary>
		/// プレイリストを検索する
		/// </summary>
		protected override void SearchCore()
		{
			try
			{
				this.PlaylistSearch();
			}
			catch(Exception e)
			{
				LanlalorLogger.GetInstance().FileWrite( e );
			}
			finally
			{
				this.OnComplete();
			}
		}

		private void PlaylistSearch()
		{
			//プレイリスト項目分ループ
			for(int i = 0; i < _playlist.count; i++)
			{
				if(this._isAbort)
					return;

				IWMPMedia media = _playlist[i];

				// The struct local is used without new, so all five fields must be assigned below
				// before it is passed on.
				MediaInfo mi;

				mi.Title = media.name;
				mi.Artist = media.getItemInfo(AUTHOR);
				mi.Path = media.sourceURL;
				mi.Duration = media.duration;
				// Stores the playlist position, so a match can be located again in the playlist.
				mi.Index = i;

				if(this.IsMatch(mi))
					this.OnFindListItem(mi);
			}
		}

	}
}
