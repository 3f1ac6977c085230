using System;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// LanlalorImageMenuItemのメニューを持つフォームの基本クラス。
	/// メニューの色をLanlalorImageMenuManagerの共有の色に結び付ける。
	/// </summary>
	public class LanlalorFlatMenuForm : Form
	{
		/// <summary>
		/// Loadを一度だけ発生させたか
		/// </summary>
		private bool _isLoaded;

		/// <summary>
		/// 最初の表示の前にメニューを設定する（Initを呼ばないフォームのため）。
		/// Loadはフォームの生涯に一度だけ発生させる（Monoはウィンドウを作り直すたびに再び呼ぶ）
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			Init();
			if (_isLoaded)
			{
				return;
			}
			_isLoaded = true;
			base.OnLoad(e);
		}

		/// <summary>
		/// メニューを設定する。ウィンドウが作り直された後にも呼ぶ。
		/// </summary>
		public void Init()
		{
			LanlalorImageMenuManager.GetInstance().NotifyChangeColors();
			BindLanlalorImageMenuColors();
		}

		/// <summary>
		/// まだ現在の色を受け取っていないメニュー項目を描き直させる
		/// </summary>
		public void BindLanlalorImageMenuColors()
		{
			LanlalorImageMenuManager manager = LanlalorImageMenuManager.GetInstance();
			if (this.Menu != null)
			{
				BindMenuItems(manager, this.Menu.MenuItems);
			}
			BindControlMenus(manager, this);
			foreach (Form form in this.OwnedForms)
			{
				BindControlMenus(manager, form);
			}
			manager.MenuColors.IsChanged = false;
		}

		private void BindControlMenus(LanlalorImageMenuManager manager, Control control)
		{
			if (control.ContextMenu != null)
			{
				BindMenuItems(manager, control.ContextMenu.MenuItems);
			}
			Form form = control as Form;
			if (form != null && form != this && form.Menu != null)
			{
				BindMenuItems(manager, form.Menu.MenuItems);
			}
			foreach (Control child in control.Controls)
			{
				BindControlMenus(manager, child);
			}
		}

		private void BindMenuItems(LanlalorImageMenuManager manager, Menu.MenuItemCollection items)
		{
			foreach (MenuItem item in items)
			{
				LanlalorImageMenuItem imageItem = item as LanlalorImageMenuItem;
				if (imageItem != null && manager.RequiredChange(imageItem))
				{
					imageItem.BindColors(manager.MenuColors);
				}
				BindMenuItems(manager, item.MenuItems);
			}
		}
	}
}
