/*
 * Loads the embedded close.png image, and each read of close builds a new Bitmap from a new
 * resource stream.
 */
using System.Drawing;
using System.Reflection;

namespace LANLALOR.WCL.Properties
{
	/// <summary>
	/// ライブラリに埋め込まれた画像
	/// </summary>
	internal class Resources
	{
		/// <summary>タブの閉じるボタン</summary>
		internal static Bitmap close
		{
			get
			{
				return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LANLALOR.WCL.Properties.close.png"));
			}
		}
	}
}
