/*
 * Writes an extended M3U playlist in Shift-JIS: a header, then for each item an EXTINF line with a
 * running number from 0 and the title, followed by the file name. The whole text is built in
 * memory before the file is opened and overwritten.
 */
using System;
using System.IO;
using System.Text;

namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// M3uUtility の概要の説明です。
	/// </summary>
	public class M3uUtility
	{
		#region 定数
		private const string HEADER = "#EXTM3U\r\n";
		private const string BODY = "#EXTINF:{0},{1}\r\n{2}\r\n\r\n";
		#endregion

		#region コンストラクタ
		private M3uUtility()
		{
		}
		#endregion

		public static void Create (string fileName , System.Collections.IList m3uItemList)
		{
			StringBuilder buf = new StringBuilder();
			buf.Append(HEADER);

			int count = 0;
			System.IO.StreamWriter writer = null;
			try
			{
				// A non-M3uItem entry throws here, before the file is touched.
				foreach (M3uItem item in m3uItemList)
				{
					buf.AppendFormat(BODY , count , item.Title , item.FileName);
					count++;
				}

				writer = new StreamWriter(fileName,false,Encoding.GetEncoding("SHIFT-JIS"));
				writer.Write(buf.ToString());
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
				writer= null;
			}
	

		}
	}
}
