/*
 * Holds one skin's settings as string properties: image paths for the player controls and the
 * playlist, and color names for the slider bars, drop-downs and playlist parts. Every property has
 * a public getter and setter and a field initializer. The reflection-based serializer in this
 * namespace therefore writes each one as a text element. When reading, it overwrites only the
 * properties whose element is present and has text; the rest keep the defaults set at the bottom
 * of the class.
 */
using System;

namespace LANLALOR.EvmeLio.Skin
{
	/// <summary>
	/// スキンアイテムクラス
	/// </summary>
	[Serializable]
	public class LanlalorMediaSkinItem
	{
		/// <summary>
		/// Public parameterless constructor. The serializer builds instances with
		/// Activator.CreateInstance before binding XML into them, so loading a skin file depends on
		/// it.
		/// </summary>
		public LanlalorMediaSkinItem()
		{
		}

		/// <summary>
		/// デフォルトスキン
		/// </summary>
		public const string DEFAULT = "Default";

		/// <summary>
		/// スキン名
		/// </summary>
		public string Name
		{
			// Starts as String.Empty. Written out empty, it becomes an element with no text, which
			// the reader treats as absent, so after a round trip it is still String.Empty.
			get {return _name;}
			set {_name = value;}
		}

		/// <summary>
		/// コントロールの背景画像のパス
		/// </summary>
		public string CtrlBackgroundImagePath
		{
			// Like the other image path properties, this string is stored and returned as given,
			// with no check or lookup. A null set here is written as an empty element and is
			// skipped on reading. Example: set it to null, save and load again, and it comes back
			// as Default.
			get {return _ctrlBackgroundImagePath;}
			set {_ctrlBackgroundImagePath = value;}
		}

		/// <summary>
		/// 再生ボタンの画像のパス
		/// </summary>
		public string PlayBtnImagePath
		{
			get {return _playBtnImagePath;}
			set {_playBtnImagePath = value;}
		}

		/// <summary>
		/// 停止ボタンの画像のパス
		/// </summary>
		public string StopBtnImagePath
		{
			get {return _stopBtnImagePath;}
			set {_stopBtnImagePath = value;}
		}

		/// <summary>
		/// 一時停止ボタンの画像のパス
		/// </summary>
		public string PauseBtnImagePath
		{
			get {return _pauseBtnImagePath;}
			set {_pauseBtnImagePath = value;}
		}

		/// <summary>
		/// 前のボタンの画像のパス
		/// </summary>
		public string PrevBtnImagePath
		{
			get {return _prevBtnImagePath;}
			set {_prevBtnImagePath = value;}
		}

		/// <summary>
		/// 次のボタンの画像のパス
		/// </summary>
		public string NextBtnImagePath
		{
			get {return _nextBtnImagePath;}
			set {_nextBtnImagePath = value;}
		}

		/// <summary>
		/// 早戻しボタンの画像のパス
		/// </summary>
		public string FastPrevImagePath
		{
			get {return _fastPrevImagePath;}
			set {_fastPrevImagePath = value;}
		}

		/// <summary>
		/// 早送りボタンの画像のパス
		/// </summary>
		public string FastForwardImagePath
		{
			get {return _fastForwardImagePath;}
			set {_fastForwardImagePath = value;}
		}

		/// <summary>
		/// 再生速度指定ボタンの画像のパス
		/// </summary>
		public string PlaySpeedBtnImagePath
		{
			get {return _playSpeedBtnImagePath;}
			set {_playSpeedBtnImagePath = value;}
		}

		/// <summary>
		/// 設定ボタンの画像のパス
		/// </summary>
		public string SettingBtnImagePath
		{
			get {return _settingBtnImagePath;}
			set {_settingBtnImagePath = value;}
		}

		/// <summary>
		/// 表示ボタンの画像のパス
		/// </summary>
		public string DisplayBtnImagePath
		{
			get {return _displayBtnImagePath;}
			set {_displayBtnImagePath = value;}
		}

		/// <summary>
		/// プレイリストボタンの画像のパス
		/// </summary>
		public string PlayListBtnImagePath
		{
			get {return _playListBtnImagePath;}
			set {_playListBtnImagePath = value;}
		}

		/// <summary>
		/// 開くボタンの画像のパス
		/// </summary>
		public string OpenBtnImagePath
		{
			get {return _openBtnImagePath;}
			set {_openBtnImagePath = value;}
		}

		/// <summary>
		/// 最小化ボタンの画像のパス
		/// </summary>
		public string MiniBtnImagePath
		{
			get {return _miniBtnImagePath;}
			set {_miniBtnImagePath = value;}
		}

		/// <summary>
		/// 閉じるボタンの画像のパス
		/// </summary>
		public string CloseBtnImagePath
		{
			get {return _closeBtnImagePath;}
			set {_closeBtnImagePath = value;}
		}

		/// <summary>
		/// トラック化されていないスライダーバーの色
		/// </summary>
		public string BarColor
		{
			// Colors are kept as plain names such as Pink or Red. Nothing in this class parses
			// them, so any text a skin file holds is accepted.
			get {return _barColor;}
			set {_barColor = value;}
		}

		/// <summary>
		/// トラック化されているスライダーバーの色
		/// </summary>
		public string TrackBarColor
		{
			get {return _trackBarColor;}
			set {_trackBarColor = value;}
		}

		/// <summary>
		/// ドロップダウン選択中の背景色
		/// </summary>
		public string DropDownBackColor
		{
			get {return _dropDownBackColor;}
			set {_dropDownBackColor = value;}
		}

		/// <summary>
		/// ドロップダウン選択中の前景色
		/// </summary>
		public string DropDownForeColor
		{
			get {return _dropDownForeColor;}
			set {_dropDownForeColor = value;}
		}

		/// <summary>
		/// プレイリストの背景画像のパス
		/// </summary>
		public string PlsBackgroundImagePath
		{
			// The reader matches elements to these properties by name, so the order of elements in
			// a skin file does not matter.
			get {return _plsBackgroundImagePath;}
			set {_plsBackgroundImagePath = value;}
		}

		/// <summary>
		/// プレイリストの閉じるボタンの画像のパス
		/// </summary>
		public string PlsCloseBtnImagePath
		{
			get {return _plsCloseBtnImagePath;}
			set {_plsCloseBtnImagePath = value;}
		}

		/// <summary>
		/// プレイリストの背景色
		/// </summary>
		public string PlsBackgroundColor
		{
			get {return _plsBackgroundColor;}
			set {_plsBackgroundColor = value;}
		}

		/// <summary>
		/// プレイリストの前景色
		/// </summary>
		public string PlsForeColor
		{
			get {return _plsForeColor;}
			set {_plsForeColor = value;}
		}

		/// <summary>
		/// プレイリスト選択中の背景色
		/// </summary>
		public string PlsSelectBackColor
		{
			get {return _plsSelectBackColor;}
			set {_plsSelectBackColor = value;}
		}

		/// <summary>
		/// プレイリスト選択中の前景色
		/// </summary>
		public string PlsSelectForeColor
		{
			get {return _plsSelectForeColor;}
			set {_plsSelectForeColor = value;}
		}

		/// <summary>
		/// プレイリスト強調の背景色
		/// </summary>
		public string PlsStrongBackColor
		{
			get {return _plsStrongBackColor;}
			set {_plsStrongBackColor = value;}
		}

		/// <summary>
		/// プレイリスト強調の前景色
		/// </summary>
		public string PlsStrongForeColor
		{
			get {return _plsStrongForeColor;}
			set {_plsStrongForeColor = value;}
		}

		/// <summary>
		/// プレイリストボタンの背景グラデーションの始点
		/// </summary>
		public string PlsBtnBackStartColor
		{
			// The start and end colors of the playlist button gradient are independent strings. A
			// file may set one and leave the other at its default (Pink to HotPink).
			get {return _plsBtnBackStartColor;}
			set {_plsBtnBackStartColor = value;}
		}

		/// <summary>
		/// プレイリストボタンの背景グラデーションの終点の色
		/// </summary>
		public string PlsBtnBackEndColor
		{
			get {return _plsBtnBackEndColor;}
			set {_plsBtnBackEndColor = value;}
		}

		/// <summary>
		/// プレイリストボタンの前景色
		/// </summary>
		public string PlsBtnForeColor
		{
			get {return _plsBtnForeColor;}
			set {_plsBtnForeColor = value;}
		}


		// メンバー変数
		private string _name = String.Empty;
		/// <summary>
		/// These initializers are the values a skin file falls back to. Any element missing from
		/// the file, or present with empty text, leaves the matching field at the value set on
		/// these lines.
		/// </summary>
		private string _ctrlBackgroundImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _playBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _stopBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _pauseBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _prevBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _nextBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _fastPrevImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _fastForwardImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _playSpeedBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _settingBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _displayBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _playListBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _openBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _miniBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _closeBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		/// <summary>
		/// Color defaults are names rather than color objects, so they serialize as text the same
		/// way the paths do.
		/// </summary>
		private string _barColor = "Pink";
		private string _trackBarColor = "Red";
		private string _dropDownBackColor = "Pink";
		private string _dropDownForeColor = "Blue";
		private string _plsBackgroundImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _plsCloseBtnImagePath = LanlalorMediaSkinItem.DEFAULT;
		private string _plsBackgroundColor = "Pink";
		private string _plsForeColor = "Blue";
		private string _plsSelectBackColor = "DarkRed";
		private string _plsSelectForeColor = "Yellow";
		private string _plsStrongBackColor = "HotPink";
		private string _plsStrongForeColor = "White";
		private string _plsBtnBackStartColor = "Pink";
		private string _plsBtnBackEndColor = "HotPink";
		private string _plsBtnForeColor = "Blue";
	}
}
