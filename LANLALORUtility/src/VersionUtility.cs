/*
 * Reads a string value from a file's version resource by scanning the raw bytes for the key in
 * UTF-16 instead of parsing the resource tree. The first match that looks like a text String entry
 * wins, and empty is returned otherwise.
 */
using System;
using System.IO;
using System.Text;

namespace LANLALOR.Utility
{
	/// <summary>
	/// バージョン情報ユーティリティクラス
	/// </summary>
	public class VersionUtility
	{
		/// <summary>String 構造体の wType（テキスト）</summary>
		private const int TYPE_TEXT = 1;

		private VersionUtility(){}

		/// <summary>
		/// ファイルのバージョンリソース（StringFileInfo）から値を取得する
		/// </summary>
		/// <param name="path">ファイルのパス</param>
		/// <param name="key">キー（"Build Date" など）</param>
		/// <returns>値。ないときは空文字</returns>
		public static string GetWin32FileVersionInfo(string path, string key)
		{
			if (!File.Exists(path))
			{
				return string.Empty;
			}
			byte[] data = File.ReadAllBytes(path);
			byte[] pattern = Encoding.Unicode.GetBytes(key + "\0");
			// String 構造体: wLength, wValueLength, wType, szKey, パディング, Value
			for (int i = 6; i + pattern.Length <= data.Length; i += 2)
			{
				// The loop starts at 6 and steps by 2, so the three 16-bit header words before
				// each candidate key can be read.
				if (!Matches(data, i, pattern) || BitConverter.ToUInt16(data, i - 2) != TYPE_TEXT)
				{
					continue;
				}
				int length = BitConverter.ToUInt16(data, i - 6);
				int valueLength = BitConverter.ToUInt16(data, i - 4);
				// The value starts at the next 4-byte boundary after the key. For example, i 100
				// with a 22-byte key gives (122 + 3) & ~3 = 124.
				int valueStart = (i + pattern.Length + 3) & ~3;
				// wValueLength counts characters, so the value must fit inside the wLength bytes
				// measured from the entry's start at i - 6.
				if (valueLength == 0 || valueStart + valueLength * 2 > i - 6 + length)
				{
					continue;
				}
				return Encoding.Unicode.GetString(data, valueStart, valueLength * 2).TrimEnd('\0');
			}
			return string.Empty;
		}

		private static bool Matches(byte[] data, int offset, byte[] pattern)
		{
			for (int i = 0; i < pattern.Length; i++)
			{
				if (data[offset + i] != pattern[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
