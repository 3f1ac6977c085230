/*
 * A tree node that carries a file or folder path, copied into Tag, together with three flags:
 * directory, reserved, and placeholder. Folder nodes get one placeholder child so the tree draws
 * an expand button before any contents are read. FavoritesTreeView replaces that placeholder with
 * the real entries the first time the node expands. Reserved and placeholder nodes are built with
 * the path-less constructor.
 */
#region Using

using System;
using System.Windows.Forms;
using System.IO;

#endregion

namespace LANLALOR.EvmeLio
{
	//======================================================
	//FavoriteTreeNode
	//------------------------------------------------------
	//	概要	:TreeViewのNode
	//	作成日	:2004/07/12
	//	更新日	:2004/07/12
	//	備考	:-
	//======================================================
	public class FavoriteTreeNode : TreeNode
	{

		//**************************************************
		//Public Property
		//**************************************************
		public string FileDirPath
		{
			get
			{
				return _fileDirPath;
			}
			set
			{
				// IsDirectory is decided at the moment of setting, by checking the disk. A path
				// that does not exist counts as a file here.
				_fileDirPath = value;
				this.Tag = value;

				//ディレクトリか判定
				if ( Directory.Exists(_fileDirPath) )
				{
					_isDirectory = true;
				}
				else
				{
					_isDirectory = false;
				}
			}
		}
		public bool IsDirectory
		{
			get
			{
				return _isDirectory;
			}
		}
		public bool IsReserved
		{
			get
			{
				return _isReserved;
			}
			set
			{
				_isReserved = value;
			}
		}
		public bool IsDummy
		{
			get
			{
				return _isDummy;
			}
			set
			{
				_isDummy = value;
			}
		}

		//**************************************************
		//Private Field
		//**************************************************
		private string _fileDirPath = String.Empty;
		private bool _isDirectory = false;
		private bool _isReserved = false;
		private bool _isDummy = false;

		//**************************************************
		//Public Constructor
		//**************************************************
		public FavoriteTreeNode( string text, int imageIndex, int selectImageIndex, string fileDirPath )
			: base( text, imageIndex, selectImageIndex )
		{
			// A three-character path such as C:\ is kept whole. Any other path loses its trailing
			// backslashes, so D:\Music\ is stored as D:\Music.
			this.FileDirPath = fileDirPath.Length == 3 ? fileDirPath : fileDirPath.TrimEnd('\\');
			//ディレクトリの場合
			if ( fileDirPath.EndsWith(@"\") )
			{
				_isDirectory = true;
			}
			if ( this.IsDirectory )
			{
				AddDummyNode();
			}
		}

		/// <summary>
		/// Used for category nodes and placeholders. It has no path, so IsDirectory stays false and
		/// no placeholder child is added.
		/// </summary>
		public FavoriteTreeNode( string text, int imageIndex, int selectImageIndex, bool isReserved )
			: base( text, imageIndex, selectImageIndex )
		{
			_isReserved = isReserved;
		}

		private void AddDummyNode()
		{
			// The placeholder uses the path-less constructor, so it gets no placeholder of its own
			// and the construction does not recurse.
			FavoriteTreeNode node = new FavoriteTreeNode("{dummy}", 1, 1, false );
			node.IsDummy = true;
			this.Nodes.Add( node );
		}
	}
}
