/*
 * A plain holder for an M3U playlist entry: a title and a file name, both empty by default.
 */
#region Using


#endregion

namespace LANLALOR.EvmeLio
{
	public class M3uItem
	{
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}
		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}
		/// <summary>
		/// タイトル
		/// </summary>
		private string _title = string.Empty;
		/// <summary>
		/// ファイル名
		/// </summary>
		private string _fileName = string.Empty;

		//**************************************************
		//Public Constructor
		//**************************************************
		public M3uItem()
		{
		}

		/// <summary>
		/// Both values are stored as given; null is not replaced by an empty string.
		/// </summary>
		public M3uItem( string title, string fileName )
		{
			this._title = title;
			this._fileName = fileName;
		}
	}
}
