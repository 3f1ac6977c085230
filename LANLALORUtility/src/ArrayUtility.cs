using System;

namespace LANLALOR.Utility
{
	/// <summary>
	/// 配列ユーティリティクラス
	/// </summary>
	public class ArrayUtility
	{
		private ArrayUtility(){}

		/// <summary>
		/// 配列が値を含むか
		/// </summary>
		public static bool Contains(Array array, object value)
		{
			return Array.IndexOf(array, value) >= 0;
		}
	}
}
