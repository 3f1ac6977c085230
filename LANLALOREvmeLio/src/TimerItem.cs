/*
 * A serializable timer entry: an hour, a minute, play or stop, and on or off. It converts between
 * three forms. The config form is an underscore-joined string, read back by the one-string
 * constructor. The list view form is three display strings, read back by the three-string
 * constructor and by the ListViewItem constructor, which passes the subitems in the same order.
 */
#region Using

using System;

#endregion

namespace LANLALOR.EvmeLio
{

	//======================================================
	//TimerItem
	//------------------------------------------------------
	//	概要	:設定済みタイマ
	//	作成日	:2004/11/26
	//	更新日	:2004/11/26
	//	備考	:-
	//======================================================
	[Serializable()]
	public class TimerItem
	{

		//**************************************************
		//Public Property
		//**************************************************
		public string[] ListViewStringArray
		{
			get
			{
				// The column order is time, type, enabled. The ListViewItem constructor reads
				// subitems 0 to 2 in this same order.
				string[] arr = {this.TimeString,
								   _timerType == TimerType.Play ? "再生" : "停止",
								   _enabled ? "有効" : "無効"};
				return arr;
			}
		}

		/// <summary>
		/// Timer情報を文字列に変換する
		/// </summary>
		public string TimeString
		{
			get
			{
				// Only the minute is padded. Hour 7 and minute 5 give 7:05, which the three-string
				// constructor splits back at the colon.
				return _hour.ToString() + ":" + _minute.ToString().PadLeft(2, '0');
			}
		}

		/// <summary>
		/// コンフィグに格納する形式に変換する
		/// </summary>
		public string ConfigString
		{
			get
			{
				string str;
				// The type is written as its enum integer and the enabled flag as 1 or 0. Hour 7,
				// minute 5, a Stop timer and enabled give 7_5_<integer of Stop>_1.
				str = _hour.ToString() +"_"+ _minute.ToString() +"_"+ ((int)_timerType).ToString() + "_";
				str = str + (_enabled ? "1" : "0");
				return str;
			}
		}

		public int Hour
		{
			get
			{
				return _hour;
			}
			set
			{
				_hour = value;
			}
		}
		
		public int Minute
		{
			get
			{
				return _minute;
			}
			set
			{
				_minute = value;
			}
		}
		
		public TimerType TimerType
		{
			get
			{
				return _timerType;
			}
			set
			{
				_timerType = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}

		//**************************************************
		//Private Field
		//**************************************************
		private int _hour = 0;
		private int _minute = 0;
		private TimerType _timerType = TimerType.Play;
		private bool _enabled = true;


		//**************************************************
		//Public Constructor
		//**************************************************
		public TimerItem()
		{
		}

		/// <summary>
		/// hour_min_timerType_ena
		/// </summary>
		/// <param name="configString">設定値(1_10_1_0) </param>
		public TimerItem( string configString )
		{
			// "1_10_1_0" gives 1:10, Play and disabled. A type field of "1" means Play and any
			// other text means Stop. Fewer than four parts throws IndexOutOfRangeException, and a
			// non-numeric hour or minute throws FormatException.
			string[] strArr = configString.Split('_');
			_hour = Int32.Parse(strArr[0]);
			_minute = Int32.Parse(strArr[1]);
			_timerType = strArr[2] == "1" 
				? TimerType.Play 
				: TimerType.Stop;
			_enabled = strArr[3] == "1";
		}

		/// <summary>
		/// String配列から生成
		/// </summary>
		/// <param name="timeString">「時:分」</param>
		/// <param name="timerType">「再生　or 停止」</param>
		/// <param name="enabled">「有効　or 無効」</param>
		public TimerItem( string timeString, string timerType, string enabled )
		{
			// "7:05" gives hour 7 and minute 5. Only the exact play label gives Play, and only the
			// exact enabled label gives enabled. Any other text gives Stop or disabled.
			string[] arr = timeString.Split( ':' );
			_hour = Int32.Parse(arr[0]);
			_minute = Int32.Parse(arr[1]);
			_timerType = timerType == "再生"
				? TimerType.Play
				: TimerType.Stop;
			_enabled = enabled == "有効";
		}

		/// <summary>
		/// ListViewItemから生成
		/// </summary>
		/// <param name="item"></param>
		public TimerItem( System.Windows.Forms.ListViewItem item )
			: this( item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text )
		{
		}
	}
}
