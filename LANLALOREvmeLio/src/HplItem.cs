/*
 * A serializable playlist entry holding a title, a file location and a duration. It is built
 * either from a Windows Media Player media object or from a DataRow with Title, FileName and
 * Duration columns.
 */
#region Using

using System;
using System.Data;
using WMPLib;

#endregion

namespace LANLALOR.EvmeLio
{
	//======================================================
	//HplItem
	//------------------------------------------------------
	//	概要	:HPLの中身
	//	作成日	:2004/11/20
	//	更新日	:2004/11/20
	//	備考	:-
	//======================================================
	[Serializable()]
	public class HplItem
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

		public double Duration
		{
			get
			{
				return _duration;
			}
			set
			{
				_duration = value;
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
		/// <summary>
		/// 再生時間
		/// </summary>
		private double _duration = 0;

		//**************************************************
		//Public Constructor
		//**************************************************
		public HplItem()
		{
		}

		/// <summary>
		/// 再生リストメディアからHPLの要素を生成する
		/// </summary>
		/// <param name="media"></param>
		public HplItem( IWMPMedia media )
		{
			// The file name is taken from the media's sourceURL, and the duration from its
			// duration in seconds.
			_title		= media.name;
			_fileName	= media.sourceURL;
			_duration	= media.duration;
		}

		/// <summary>
		/// 指定された行の再生リスト情報を生成する
		/// </summary>
		/// <param name="row"></param>
		public HplItem( DataRow row )
		{
			// Each of the three column names must exist in the row's table, or the indexer throws.
			// Title and FileName are turned to strings as they are.
			_title		= row["Title"].ToString();
			_fileName	= row["FileName"].ToString();
			// A null or DBNull duration leaves _duration at 0. Any other value is parsed from its
			// string form with the current culture, so a non-numeric value throws FormatException.
			if ( row["Duration"] != null && row["Duration"] != DBNull.Value )
			{
				_duration = Double.Parse(row["Duration"].ToString());
			}			
		}
	}
}
