/*
 * A TreeView that shows the favorites held by the shared FavoriteService. They sit under a fixed
 * root node with four reserved categories: folders, music, movies and playlists. Init must be
 * called after construction, because it builds the image list, rebuilds the categories and loads
 * the saved entries. AddNode sorts each path into a category; with nodeAddOnly false it also adds
 * the path to the matching service list, which is what drops do. RemoveSelectNode undoes that for
 * the selected node. Folder contents are read lazily on first expansion, and file icons are cached
 * per extension in _iconMap as indexes into imageList.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LANLALOR.EvmeLio.ShellExt;
using LANLALOR.WCL;
using LANLALOR.Utility;

#endregion

namespace LANLALOR.EvmeLio
{
	//======================================================
	//FavoritesTreeView
	//------------------------------------------------------
	//	概要	:お気に入りを表示するTreeView
	//	作成日	:2004/07/12
	//	更新日	:2005/08/06
	//	備考	:-
	//======================================================
	[ToolboxBitmap(typeof(TreeView))]
	public class FavoritesTreeView : TreeView
	{

		//**************************************************
		//Constant
		//**************************************************
		private const string YEN = @"\";
		/// <summary>
		/// Used with TrimEnd to strip trailing backslashes from folder paths.
		/// </summary>
		private const char C_YEN = '\\';

		//**************************************************
		//Private Field
		//**************************************************

		private ImageList imageList;
		private IContainer components;

		//参照元
		private FavoriteService _favoriteSvc = null;

		//ルートノード
		private FavoriteTreeNode _rootTn = new FavoriteTreeNode("お気に入り", 0, 0, true);

		//フォルダ（ディレクトリ）
		private FavoriteTreeNode _folderTn = new FavoriteTreeNode("フォルダ", 1, 2, true);

		//ミュージック
		private FavoriteTreeNode _musicTn = new FavoriteTreeNode("ミュージック", 3, 3, true);

		//ムービー
		private FavoriteTreeNode _movieTn = new FavoriteTreeNode("ムービー", 4, 4, true);

		//プレイリスト
		private FavoriteTreeNode _plsTn = new FavoriteTreeNode("プレイリスト", 5, 5, true);

		//ロード中
		private bool _isLoad = false;

		//アイコンマップ
		private HybridDictionary _iconMap = new HybridDictionary();

		//**************************************************
		//Public Constructor
		//**************************************************
		public FavoritesTreeView()
		{
			// The service is taken from the controller when the control is created, so the
			// controller must exist by then.
			_favoriteSvc = MediaController.GetController().FavoriteSvc;
			this.ShowLines = false;
		}

		//**************************************************
		//Protected Method
		//**************************************************

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			imageList.Images.Clear();
			if( disposing && components != null )
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// Called from Init, not from the constructor. Images from the resource stream supply
		/// indexes 0 to 5 used by the fixed category nodes. Icons added per extension by
		/// GetImageIndex are appended after them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FavoritesTreeView));
			this.imageList = new System.Windows.Forms.ImageList(this.components);

			//
			// imageList
			//
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// FavoritesTreeView
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.Color.Pink;
			this.ImageIndex = 0;
			this.ImageList = this.imageList;
			this.SelectedImageIndex = 0;

		}

		//**************************************************
		//Public Method
		//**************************************************
		public void Init()
		{
			this.InitializeComponent();

			//初期化
			_iconMap.Clear();

			//色変更
			ColorHelper.SetColor( this, MediaController.GetController().CurrentForeColor, MediaController.GetController().CurrentBackColor );

			this.ItemHeight = 18;


			// The category nodes are emptied first so entries from an earlier load are not kept
			// next to the reloaded ones.
			_rootTn.Nodes.Clear();
			_folderTn.Nodes.Clear();
			_musicTn.Nodes.Clear();
			_movieTn.Nodes.Clear();
			_plsTn.Nodes.Clear();
			_rootTn.Nodes.AddRange( new FavoriteTreeNode[] {_folderTn, _musicTn, _movieTn, _plsTn} );

			//お気に入り一覧読み込み
			LoadNodes();

			this.Nodes.Add( _rootTn );
			_rootTn.Expand();
		}

		/// <summary>
		/// The category of each saved path is chosen again by AddNode from the path itself, not
		/// from the dictionary list it came from. _isLoad is set because every saved path is
		/// already in its service list. Without the flag, the duplicate checks in AddNode and
		/// AddFileNode would reject them all. A path that no longer exists as a file, and has no
		/// trailing backslash, is skipped.
		/// </summary>
		private void LoadNodes()
		{
			if ( _favoriteSvc == null )
			{
				return;
			}
			_isLoad = true;
			foreach ( ArrayList list in _favoriteSvc.FavoriteDict.Values )
			{
				foreach ( string item in list )
				{
					this.AddNode( item, true );
				}
			}
			_isLoad = false;
		}

		/// <summary>
		/// A path counts as a folder if it ends in a backslash or exists as a directory; otherwise
		/// it must be an existing file. dirPath is the form stored in FolderList, always ending in
		/// a backslash, so D:\Music becomes D:\Music\. RemoveSelectNode rebuilds the same form.
		/// </summary>
		public void AddNode( string path, bool nodeAddOnly )
		{
			//フォルダ（ディレクトリ）
			if ( path.Substring( path.Length - 1, 1) == @"\"
				|| Directory.Exists( path ) )
			{
				string dirPath = path.Substring( path.Length - 1, 1) == @"\" ? path : path + @"\";

				//すでに追加済みの場合は処理中止
				if ( !_isLoad && _favoriteSvc.FolderList.Contains( dirPath ) )
				{
					return;
				}

				//フォルダ情報

				if ( !nodeAddOnly )
				{
					_favoriteSvc.FolderList.Add( dirPath );
				}
				
				// For D:\Music\ the trim gives D:\Music and the node text becomes Music.
				string folder = Path.GetFileName( dirPath.TrimEnd( C_YEN ) );
				// For a three-character drive path such as C:\, the whole path is used as the
				// text.
				if ( path.Length == 3 )
				{
					folder = path;
				}
				_folderTn.Nodes.Add( new FavoriteTreeNode( folder, 1, 1, path ) );
			}
				//ファイル
			else if ( File.Exists(path) )
			{
				AddFileNode( path, nodeAddOnly );
			}
		}

		/// <summary>
		/// Reserved category nodes cannot be removed. For a folder, the path is rebuilt with a
		/// trailing backslash to match the FolderList entry. For a file, the music, movie and
		/// playlist lists are checked in that order, and the path is removed from the first one
		/// that has it. Nodes that were read from disk under an expanded folder are in none of the
		/// lists, so only the tree node goes.
		/// </summary>
		public void RemoveSelectNode()
		{
			FavoriteTreeNode node = (FavoriteTreeNode)this.SelectedNode;

			//予約ノードの場合は、処理中止
			if ( node.IsReserved )
			{
				MsgBoxManager.ShowWarning( "警告", node.Text + "を削除することはできません。" );
				return;
			}

			//お気に入り一覧から、ノードに対応するファイルを削除
			if ( node.IsDirectory )
			{
				string dirPath = node.FileDirPath.EndsWith(@"\") ? node.FileDirPath : node.FileDirPath + @"\";
				_favoriteSvc.FolderList.Remove( dirPath );
			}
			else if ( _favoriteSvc.MusicList.Contains( node.FileDirPath ) )
			{
				_favoriteSvc.MusicList.Remove( node.FileDirPath );
			}
			else if ( _favoriteSvc.MovieList.Contains( node.FileDirPath ) )
			{
				_favoriteSvc.MovieList.Remove( node.FileDirPath );
			}
			else if ( _favoriteSvc.PlaylistList.Contains( node.FileDirPath ) )
			{
				_favoriteSvc.PlaylistList.Remove( node.FileDirPath );
			}

			
			//ノードの削除
			node.Remove();
		}

		//======================================================
		// AddFileNode
		//------------------------------------------------------
		//	概要	:ファイルノードを追加する
		//	作成日	:2004/07/12
		//	更新日	:2004/07/12
		//	戻り値	:-
		//======================================================
		private void AddFileNode( string path, bool nodeAddOnly )
		{
			// The extension is lowercased for matching against the category lists. A file whose
			// extension is in none of the three gets no node.
			string ext = Path.GetExtension(path).ToLower();
			int imageIndex = GetImageIndex( path );

			//ミュージック
			if ( Array.IndexOf( ViewConst.MUSIC_EXT, ext ) >= 0 )
			{
				//すでに登録済みの場合は、処理中止
				if ( !_isLoad && _favoriteSvc.MusicList.Contains( path ) )
				{
					return;
				}

				//ミュージック情報

				if ( !nodeAddOnly )
				{
					_favoriteSvc.MusicList.Add( path );
				}
				_musicTn.Nodes.Add( new FavoriteTreeNode( Path.GetFileName(path), imageIndex, imageIndex, path ) );
			}
			//ムービー
			else if ( Array.IndexOf( ViewConst.MOVIE_EXT, ext ) >= 0 )
			{
				//すでに登録済みの場合は、処理中止
				if ( !_isLoad && _favoriteSvc.MovieList.Contains( path ) )
				{
					return;
				}

				//ムービー情報

				if ( !nodeAddOnly )
				{
					_favoriteSvc.MovieList.Add( path );
				}
				_movieTn.Nodes.Add( new FavoriteTreeNode( Path.GetFileName(path), imageIndex, imageIndex, path ) );
			}
			//プレイリスト
			else if ( Array.IndexOf( ViewConst.PLAYLIST_EXT, ext ) >= 0 )
			{
				//すでに登録済みの場合は、処理中止
				if ( !_isLoad && _favoriteSvc.PlaylistList.Contains( path ) )
				{
					return;
				}

				//プレイリスト情報

				if ( !nodeAddOnly )
				{
					_favoriteSvc.PlaylistList.Add( path );
				}
				_plsTn.Nodes.Add( new FavoriteTreeNode( Path.GetFileName(path), imageIndex, imageIndex, path ) );
			}
		}

		//======================================================
		// GetImageIndex
		//------------------------------------------------------
		//	概要	:拡張子に対するイメージインデックスを取得する
		//	作成日	:2005/07/22
		//	更新日	:2005/07/22
		//	戻り値	:-
		//======================================================
		private int GetImageIndex( string path )
		{
			// The cache key is the extension exactly as written, so .MP3 and .mp3 are cached
			// separately. The icon is taken from the first file seen with that extension and
			// reused for later ones. The new index is the image count minus one right after the
			// add, so it points at the image just appended.
			string ext = Path.GetExtension(path);
			if ( !_iconMap.Contains(ext) )
			{
				this.imageList.Images.Add( ExtractIcons.GetIconForSize( path, true ) );
				_iconMap.Add( ext, this.ImageList.Images.Count - 1 );
			}
			return (int)_iconMap[ext];
		}


		//======================================================
		//OnItemDrag
		//------------------------------------------------------
		//作成日		:2004/07/12
		//更新日		:2004/07/12
		//引数			:-
		//戻り値		:-
		//======================================================
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			// Reserved nodes cannot be dragged. Any other node offers its single path in the
			// FileDrop format.
			FavoriteTreeNode fn = (FavoriteTreeNode)e.Item;

			//予約ノードの場合は、抜ける。
			if ( fn.IsReserved )
			{
				return;
			}

			//ドラッグドロップ開始
			System.Windows.Forms.IDataObject dataObj =
				new DataObject( DataFormats.FileDrop, new String[]{fn.FileDirPath} );
			DoDragDrop( dataObj, DragDropEffects.Scroll|DragDropEffects.Move|DragDropEffects.Copy);
		}

		//======================================================
		//OnDragEnter
		//------------------------------------------------------
		//作成日		:2004/07/12
		//更新日		:2004/07/12
		//引数			:-
		//戻り値		:-
		//======================================================
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter (drgevent);

			//コピー
			drgevent.Effect = DragDropEffects.Copy;
		}
	
		//======================================================
		//OnDragOver
		//------------------------------------------------------
		//作成日		:2004/07/12
		//更新日		:2004/07/12
		//引数			:-
		//戻り値		:-
		//======================================================
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver (drgevent);

			//コピー
			drgevent.Effect = DragDropEffects.Copy;		
		}
	
		//======================================================
		//OnDragDrop
		//------------------------------------------------------
		//作成日		:2004/07/12
		//更新日		:2004/07/12
		//引数			:-
		//戻り値		:-
		//======================================================
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop (drgevent);

			// Each dropped path goes through AddNode with nodeAddOnly false. The path is therefore
			// added to the service lists too, and paths already listed are skipped because _isLoad
			// is false here.
			if ( drgevent.Data.GetDataPresent( DataFormats.FileDrop ) )
			{
				string[] filePaths = (string[])drgevent.Data.GetData( DataFormats.FileDrop );
				foreach ( string path in filePaths )
				{
					//お気に入りへ追加
					this.AddNode( path, false );
				}
			}
		}

		//======================================================
		//OnBeforeExpand
		//------------------------------------------------------
		//作成日		:2004/07/12
		//更新日		:2004/08/27
		//引数			:-
		//戻り値		:-
		//======================================================
		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			base.OnBeforeExpand (e);
			try
			{
				BeginUpdate();
				FavoriteTreeNode node = (FavoriteTreeNode)e.Node;
				// Only a node whose sole child is the placeholder gets loaded, so contents are
				// read on the first expansion only. The placeholder is removed before the
				// existence check. A folder that has vanished therefore expands empty and is not
				// tried again.
				if ( node.Nodes.Count == 1 && ((FavoriteTreeNode)node.Nodes[0]).IsDummy )
				{
					this.Cursor = Cursors.WaitCursor;
					node.Nodes[0].Remove();
					if ( !Directory.Exists(node.FileDirPath) )
					{
						// The return still runs the finally block, which ends the update and
						// resets the cursor.
						return;
					}
					LanlalorFileSystemEntry fe = LanlalorDirectory.GetFileEntries(node.FileDirPath);
					//フォルダ
					foreach ( string dirPath in fe.Directories )
					{
						// Subfolder nodes exist on disk, so their constructor gives each one its
						// own placeholder, and they load the same way when expanded.
						node.Nodes.Add( new FavoriteTreeNode( Path.GetFileName(dirPath), 1, 1, dirPath ) );
					}
					//ファイル
					foreach ( string filePath in fe.Files )
					{
						//対応拡張子を持つファイルであること
						string ext = Path.GetExtension(filePath).ToLower();
						if ( ArrayUtility.Contains( ExtConst.ALL_EXT, ext ) )
						{
							int imageIndex = GetImageIndex( filePath );	
							node.Nodes.Add( new FavoriteTreeNode( Path.GetFileName(filePath), imageIndex, imageIndex, filePath ) );
						}
					}
				}
			}
			catch ( Exception ex )
			{
				// Errors while listing are logged and swallowed. The node keeps whatever children
				// were added before the failure.
				LanlalorLogger.GetInstance().FileWrite(ex);
			}
			finally
			{
				EndUpdate();
				this.Cursor = Cursors.Default;
			}
		}
	}
}
