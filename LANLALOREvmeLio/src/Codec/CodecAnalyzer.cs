/*
 * Identifies a media file's codec from the first characters of the file and returns a description
 * for it. The static constructor fills one shared table from an embedded resource of key=value
 * lines before any lookup runs. GetCodecInfo reads up to 1024 characters decoded as UTF-8 and
 * removes NUL characters. It then looks for a four-character code after "vids", or for an "OggS"
 * marker, and returns the matching table text, or an empty string.
 */
namespace LANLALOR.EvmeLio.Codec
{
	using System;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Collections;
	using System.Reflection;

	public class CodecAnalyzer
	{
		/// <summary>
		/// This counts characters, not bytes, because BinaryReader decodes them as UTF-8.
		/// </summary>
		private const int MAX = 1024;
		private const string FILE_CODEC = "LANLALOR.EvmeLio.Codec.Resource.LanlalorCodecInfo.config";
		/// <summary>
		/// Maps an uppercase four-character code, or "OggS", to its description text. It is written
		/// only while loading and is only read afterwards.
		/// </summary>
		private static Hashtable _codecInfo;

		static CodecAnalyzer()
		{
			_codecInfo = new Hashtable();
			LoadCodecInfo();
		}

		/// <summary>
		/// ファイルのCodec情報を取得する。
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		/// <returns>ファイルのCodec情報</returns>
		public static string GetCodecInfo(string fileName)
		{
			FileStream fs = null;
			try
			{
				// 引数で渡された名前のファイルのFileStreamを取得
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				BinaryReader reader = new BinaryReader(fs, Encoding.UTF8);
				// A file shorter than MAX characters returns fewer characters, without an error.
				char[] c = reader.ReadChars(MAX);
				string text = string.Empty;
				foreach(char s in c)
				{
					text += s.ToString();
				}
				// With NULs gone, the capture below takes the next four non-NUL characters, so
				// "vids\0\0\0\0XVID" yields "XVID".
				text = text.Replace("\0", "");
				string info = string.Empty;
				string fourCC = string.Empty;
				// Only the first "vids" is used; for example, "vidsxvid" captures "xvid", which is
				// uppercased to "XVID".
				Regex regex = new Regex("vids(.{4})");
				if (regex.IsMatch(text))
				{
					Match m = regex.Match(text);
					fourCC = m.Groups[1].Value.ToUpper();
					// An unknown code leaves info empty instead of failing.
					if (_codecInfo.Contains(fourCC))
					{
						info = _codecInfo[fourCC].ToString();
					}
				}
				else if (text.IndexOf("OggS") >= 0)
				{
					// This is reached only when no "vids" tag is present.
					info = _codecInfo["OggS"].ToString();
				}
				return info;
			}
			catch(Exception exp)
			{
				throw exp;
			}
			finally
			{
				// Fileを閉じる
				if (fs != null)
				{
					fs.Close();
				}
				fs = null;
			}
		}

		#region CodecInfoを格納したスタティック変数を初期化する
		/// <summary>
		/// CodecInfoを格納したスタティック変数を初期化する
		/// </summary>
		private static void LoadCodecInfo()
		{
			StreamReader sr = null;
			Stream stream = null;
			try
			{
				// The name must equal the resource's full manifest name, which is the default
				// namespace plus the folder path.
				stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(FILE_CODEC);
				sr = new StreamReader(stream, Encoding.GetEncoding("SHIFT-JIS")); 
				string strBuff = string.Empty;
				while(sr.Peek() >= 0)
				{
					strBuff = sr.ReadLine();
					// The text before the first '=' becomes the key and the text after it becomes
					// the value. Text after a second '=' is dropped, and a repeated key keeps its
					// last value.
					string[] pair = strBuff.Split('=');
					_codecInfo[pair[0]] = pair[1];
				}
			}
			catch(Exception)
			{
			}
			finally
			{
				// Closing the reader also closes the resource stream.
				if (sr != null)
				{
					sr.Close();
				}
				sr = null;
				stream = null;
			}
		}
		#endregion
	}
}
