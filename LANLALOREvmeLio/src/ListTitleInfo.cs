/*
 * A plain holder that pairs a display title with an index.
 */
#region Using

using System;

#endregion

namespace LANLALOR.EvmeLio
{
	//======================================================
	//ListTitleInfo
	//------------------------------------------------------
	//	概要	:リスト見出し情報
	//	作成日	:2004/07/21
	//	更新日	:2004/07/21
	//	備考	:-
	//======================================================
	public class ListTitleInfo
	{

		//**************************************************
		//Public Property
		//**************************************************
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
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}
		}
		
		//**************************************************
		//Private Field
		//**************************************************
		/// <summary>
		/// タイトルに表示する文字列
		/// </summary>
		private string _title;
		/// <summary>
		/// お気に入りに対してのインデックス
		/// </summary>
		private int _index;

		//**************************************************
		//Public Constructor
		//**************************************************
		public ListTitleInfo()
		{
		}

		/// <summary>
		/// Both values are stored unchecked; the parameterless constructor leaves the title null
		/// and the index 0.
		/// </summary>
		public ListTitleInfo( string title, int index )
		{
			_title = title;
			_index = index;
		}
	}
}
