using System;
using System.Threading;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// 日時ユーティリティクラス
	/// </summary>
	public class DateTimeUtility
	{
		private DateTimeUtility(){}

		/// <summary>
		/// メッセージを処理しながら指定時間待つ
		/// </summary>
		/// <param name="ms">待ち時間（ミリ秒）</param>
		public static void WaitTime(int ms)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			do
			{
				Application.DoEvents();
				Thread.Sleep(1);
			} while (DateTime.Now < end);
		}

		/// <summary>
		/// 秒数を h:mm:ss 形式の文字列にする
		/// </summary>
		/// <param name="seconds">秒数</param>
		/// <returns>時間文字列</returns>
		public static string GetTimeString(int seconds)
		{
			return string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
		}
	}
}
