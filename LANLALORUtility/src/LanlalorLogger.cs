/*
 * Process-wide logger reached through GetInstance that appends timestamped lines to a log file
 * next to the executable, creating the file on first write.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// ログ出力クラス（実行ファイルと同じフォルダの LanlalorLog.txt に追記する）
	/// </summary>
	public class LanlalorLogger
	{
		private const string FILE_LOG = "LanlalorLog.txt";
		private static LanlalorLogger _logger = new LanlalorLogger();

		private LanlalorLogger(){}

		/// <summary>
		/// インスタンスを取得
		/// </summary>
		public static LanlalorLogger GetInstance()
		{
			return _logger;
		}

		/// <summary>
		/// メッセージをログに書き込む
		/// </summary>
		public void FileWrite(string message)
		{
			// The lock serialises writers within this process only.
			lock (this)
			{
				File.AppendAllText(Path.Combine(Application.StartupPath, FILE_LOG),
					DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + message + Environment.NewLine);
			}
		}

		/// <summary>
		/// 例外をログに書き込む
		/// </summary>
		public void FileWrite(Exception ex)
		{
			// The message and stack trace go out as one entry under a single timestamp.
			FileWrite(ex.Message + Environment.NewLine + ex.StackTrace);
		}
	}
}
