using System;
using System.IO;
using System.Windows.Forms;
using AxWMPLib;
using WMPLib;
using LANLALOR.Utility;
using LANLALOR.EvmeLio.ShellExt;

namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// メディア情報
	/// </summary>
	public struct MediaInfo 
	{
		/// <summary>
		/// タイトル
		/// </summary>
		public string Title;
		/// <summary>
		/// アーティスト
		/// </summary>
		public string Artist;
		/// <summary>
		/// パス
		/// </summary>
		public string Path;
		/// <summary>
		/// インデックス
		/// </summary>
		public int Index;
		/// <summary>
		/// 再生時間
		/// </summary>
		public double Duration;

		/// <summary>
		/// Overrides:Object.ToString
		/// </summary>
		/// <returns>アーティスト名 - タイトル</returns>
		public override string ToString()
		{
			if(Artist.Length > 20)
				this.Artist = this.Artist.Substring(0, 20);

			return Artist + " - " + Title;
		}

	}
}
