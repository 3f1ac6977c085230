using System.Drawing;

namespace LANLALOR.Utility
{
	/// <summary>
	/// アイコン取得クラス
	/// </summary>
	public class ExtractIcons
	{
		private ExtractIcons(){}

		/// <summary>
		/// ファイルに関連付けられたアイコンを取得する
		/// </summary>
		/// <param name="path">ファイルのパス</param>
		/// <param name="small">小さいアイコン（16×16）か</param>
		/// <returns>アイコン</returns>
		public static Icon GetIconForSize(string path, bool small)
		{
			Icon icon = Icon.ExtractAssociatedIcon(path);
			return small ? new Icon(icon, 16, 16) : icon;
		}
	}
}
