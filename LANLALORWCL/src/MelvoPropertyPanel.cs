/*
 * Defines one settings page for the view; its Text is held in its own field, shown as the page's
 * row name, and every assignment raises OnChangeProperty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// 表示設定データを入力するコントロールを表します。
	/// <see cref="MelvoPropertyView"/>クラスに追加して、
	/// オブジェクトの設定を編集するためのインターフェイスを提供することを目的にしています。
	/// </summary>
	[ToolboxItem(false)]
	public class MelvoPropertyPanel : Panel
	{
		/// <summary>
		/// Create instance. 
		/// </summary>
		public MelvoPropertyPanel()
		{
		}

		private string _text = string.Empty;
		[Browsable( true )]
		public override string Text
		{
			get
			{ 
				return _text;
			}
			set	
			{ 
				_text = value;
				// This is raised even when the new value equals the old one.
				if(OnChangeProperty != null)
					OnChangeProperty(this,EventArgs.Empty);
			}	// 変更パネルに通知
		}	// テキストは最上リストとしても使用する

		#region イベント関連
		/// <summary>
		/// このパネルのプロパティが変更されたとき発生
		/// </summary>
		public event EventHandler OnChangeProperty;
		#endregion
	}
}
