/*
 * Wraps one DataRow of search results and formats it as an artist and title line for a list.
 */
#region Using

using System;
using System.Data;

#endregion

namespace LANLALOR.EvmeLio
{
	//======================================================
	//SearchResult
	//------------------------------------------------------
	//	概要	:検索結果1件のデータクラス
	//	作成日	:2004/12/08
	//	更新日	:2004/12/08
	//	備考	:-
	//======================================================
	public class SearchResult
	{

		//**************************************************
		//Public Property
		//**************************************************
		public DataRow Row
		{
			get
			{
				return _row;
			}
			set
			{
				_row = value;
			}
		}

		/// <summary>
		/// Reads the Artist and Title columns, so the row must have both. Lists that show this
		/// object directly display the text returned here.
		/// </summary>
		public override string ToString()
		{
			string artist = _row["Artist"].ToString();
			string title = _row["Title"].ToString();
			return ToListString( artist, title );
		}

		public string FileName
		{
			get
			{
				// Read from the row on each call, not cached.
				return _row["FILENAME"].ToString();
			}
		}

		//**************************************************
		//Private Field
		//**************************************************
		private DataRow _row = null;
		//**************************************************
		//Public Constructor
		//**************************************************
		public SearchResult( DataRow row )
		{
			_row = row;
		}

		/// <summary>
		/// Only the artist is cut: a 25-character artist keeps its first 20 characters, and the
		/// title is never shortened. For example, Artist and Song give "Artist - Song".
		/// </summary>
		public static string ToListString( string artist, string title )
		{
			//artistが20文字を超えるならば、切り捨て
			if ( artist.Length > 20 )
			{
				artist = artist.Substring(0, 20);
			}
			//artist - title
			return artist + " - " + title;
		}
	}
}
