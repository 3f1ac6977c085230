/*
 * Writes a minimal shortcut file byte by byte: a fixed header, a LinkInfo block holding a VolumeID
 * and the target as local base path, the working-directory string, and a terminal block. The
 * header flags announce exactly these optional blocks, so their order and presence must stay in
 * step with the flags.
 */
using System;
using System.IO;
using System.Text;

namespace LANLALOR.Utility
{
	/// <summary>
	/// ショートカット（.lnk）ファイルを作成するクラス。
	/// シェルリンクのファイル形式を直接書き込む。
	/// </summary>
	public class ShellLink
	{
		private static readonly Guid CLSID_SHELLLINK = new Guid("00021401-0000-0000-C000-000000000046");
		private const int HAS_LINK_INFO = 0x02;
		private const int HAS_WORKING_DIR = 0x10;
		private const int IS_UNICODE = 0x80;
		private const int LINK_INFO_HEADER_SIZE = 0x1C;
		private const int VOLUME_ID_SIZE = 0x11;
		private const int DRIVE_FIXED = 3;
		private const int SW_SHOWNORMAL = 1;

		private string _targetPath = string.Empty;
		private string _workingDirectory = string.Empty;

		/// <summary>リンク先</summary>
		public string TargetPath
		{
			get { return _targetPath; }
			set { _targetPath = value; }
		}

		/// <summary>作業フォルダ</summary>
		public string WorkingDirectory
		{
			get { return _workingDirectory; }
			set { _workingDirectory = value; }
		}

		/// <summary>
		/// ショートカットファイルを保存する
		/// </summary>
		/// <param name="lnkPath">保存先</param>
		public void Save(string lnkPath)
		{
			byte[] target = Encoding.Default.GetBytes(_targetPath + "\0");
			// LinkInfo size is header 0x1C plus VolumeID 0x11 plus the target with its NUL, plus
			// one byte for the empty common path suffix. For example, C:\a.mp3 encodes to 9 bytes,
			// giving 28 + 17 + 9 + 1 = 55.
			int linkInfoSize = LINK_INFO_HEADER_SIZE + VOLUME_ID_SIZE + target.Length + 1;
			// A missing target gets the current time here and a file size of 0 below.
			DateTime time = File.Exists(_targetPath) ? File.GetLastWriteTime(_targetPath) : DateTime.Now;

			using (BinaryWriter writer = new BinaryWriter(File.Create(lnkPath)))
			{
				// ShellLinkHeader
				writer.Write(0x4C);
				writer.Write(CLSID_SHELLLINK.ToByteArray());
				writer.Write(HAS_LINK_INFO | HAS_WORKING_DIR | IS_UNICODE);
				writer.Write((int)FileAttributes.Normal);
				writer.Write(time.ToFileTime());
				writer.Write(time.ToFileTime());
				writer.Write(time.ToFileTime());
				writer.Write(File.Exists(_targetPath) ? (int)new FileInfo(_targetPath).Length : 0);
				writer.Write(0);						// IconIndex
				writer.Write(SW_SHOWNORMAL);
				writer.Write((short)0);					// HotKey
				writer.Write(new byte[10]);				// Reserved
				// LinkInfo (VolumeID + LocalBasePath)
				writer.Write(linkInfoSize);
				writer.Write(LINK_INFO_HEADER_SIZE);
				writer.Write(1);						// VolumeIDAndLocalBasePath
				writer.Write(LINK_INFO_HEADER_SIZE);
				writer.Write(LINK_INFO_HEADER_SIZE + VOLUME_ID_SIZE);
				writer.Write(0);						// CommonNetworkRelativeLinkOffset
				// Points at the last byte of the block, the single NUL written as
				// CommonPathSuffix.
				writer.Write(linkInfoSize - 1);			// CommonPathSuffixOffset
				writer.Write(VOLUME_ID_SIZE);
				writer.Write(DRIVE_FIXED);
				writer.Write(0);						// DriveSerialNumber
				// Offset 16 inside the 17-byte VolumeID is its final byte, the empty label.
				writer.Write(0x10);						// VolumeLabelOffset
				writer.Write((byte)0);					// VolumeLabel
				writer.Write(target);
				writer.Write((byte)0);					// CommonPathSuffix
				// StringData (WORKING_DIR)
				writer.Write((short)_workingDirectory.Length);
				writer.Write(Encoding.Unicode.GetBytes(_workingDirectory));
				// TerminalBlock
				writer.Write(0);
			}
		}
	}
}
