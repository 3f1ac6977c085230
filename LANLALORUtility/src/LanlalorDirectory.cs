/*
 * Lists a folder's immediate files and subfolders in one call, and wraps existence checks for
 * files and folders.
 */
using System.IO;

namespace LANLALOR.Utility
{
	/// <summary>
	/// フォルダ直下のファイルとフォルダ
	/// </summary>
	public class LanlalorFileSystemEntry
	{
		private string[] _files;
		private string[] _directories;

		/// <summary>
		/// Keeps the given arrays as they are, without copying, so the properties hand back the
		/// same array instances.
		/// </summary>
		public LanlalorFileSystemEntry(string[] files, string[] directories)
		{
			_files = files;
			_directories = directories;
		}

		/// <summary>ファイルのフルパス</summary>
		public string[] Files
		{
			get { return _files; }
		}

		/// <summary>フォルダのフルパス</summary>
		public string[] Directories
		{
			get { return _directories; }
		}
	}

	/// <summary>
	/// ディレクトリユーティリティクラス
	/// </summary>
	public class LanlalorDirectory
	{
		private LanlalorDirectory(){}

		/// <summary>
		/// フォルダ直下のファイルとフォルダを取得する
		/// </summary>
		/// <param name="dir">フォルダ</param>
		public static LanlalorFileSystemEntry GetFileEntries(string dir)
		{
			// Makes two separate listings, so a change between them can show in one and not the
			// other. Each entry starts with dir exactly as passed, and a missing folder makes
			// Directory.GetFiles throw.
			return new LanlalorFileSystemEntry(Directory.GetFiles(dir), Directory.GetDirectories(dir));
		}

		/// <summary>
		/// ファイルが存在するか
		/// </summary>
		public static bool ExistsFile(string path)
		{
			return File.Exists(path);
		}

		/// <summary>
		/// ファイルかフォルダが存在するか
		/// </summary>
		public static bool ExistsFileOrDir(string path)
		{
			return File.Exists(path) || Directory.Exists(path);
		}
	}
}
