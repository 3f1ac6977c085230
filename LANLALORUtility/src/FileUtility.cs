/*
 * File helpers for loading an image without keeping its file open, turning byte counts into short
 * size strings, and listing the roots of CD-ROM drives.
 */
using System.Collections;
using System.Drawing;
using System.IO;

namespace LANLALOR.Utility
{
	/// <summary>
	/// ファイルユーティリティクラス
	/// </summary>
	public class FileUtility
	{
		private static readonly string[] SIZE_UNITS = new string[] { "B", "KB", "MB", "GB", "TB" };

		private FileUtility(){}

		/// <summary>
		/// ファイルをロックせずに画像を読み込む
		/// </summary>
		/// <param name="path">画像ファイルのパス</param>
		/// <returns>画像</returns>
		public static Image GetImage(string path)
		{
			using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
			using (Image image = Image.FromStream(stream))
			{
				// Copying into a new Bitmap detaches the result from the stream and the decoded
				// image, both of which are disposed on return; the caller owns the returned
				// bitmap.
				return new Bitmap(image);
			}
		}

		/// <summary>
		/// バイト数を読みやすいサイズ文字列にする（0以下は空文字）
		/// </summary>
		/// <param name="bytes">バイト数</param>
		/// <returns>サイズ文字列</returns>
		public static string GetTotalSizeString(long bytes)
		{
			if (bytes <= 0)
			{
				return string.Empty;
			}
			double size = bytes;
			int unit = 0;
			// Divides by 1024 until the size is below 1024 or the unit reaches TB. For example,
			// 1536 gives 1.5KB and 500 gives 500B, and anything larger than a TB stays in TB.
			while (size >= 1024 && unit < SIZE_UNITS.Length - 1)
			{
				size /= 1024;
				unit++;
			}
			return (unit == 0 ? size.ToString("#,0") : size.ToString("#,0.0")) + SIZE_UNITS[unit];
		}

		/// <summary>
		/// CD-ROMドライブのルートパス一覧を取得する
		/// </summary>
		/// <returns>ルートパス一覧</returns>
		public static IList GetCdDrives()
		{
			ArrayList drives = new ArrayList();
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				if (drive.DriveType == DriveType.CDRom)
				{
					drives.Add(drive.RootDirectory.FullName);
				}
			}
			return drives;
		}
	}
}
