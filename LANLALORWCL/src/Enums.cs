/*
 * Enumerations shared by the library's controls: positions, corner and menu styles, orientation,
 * theme drawing states, and where a new tab is inserted.
 */
namespace LANLALOR.WCL
{
	#region 位置
	public enum Poles{ 
							Left = 0,
							Right = 1,
							Top = 2,
							Bottom = 3,
							Southwest = 4,
							Northeast = 5
						};
	#endregion
	#region 角のスタイル
	public enum CornerStyles{ 
								Rounded = 0,
								Square =1,
								Slim = 2
							};
	#endregion
	#region メニューのスタイル
	public enum MenuStyle{
							Flat = 0,
							Default = 1
						};
	#endregion
	#region 配向
	public enum Orientations{
								Vertical = 0,
								Horizontal =1
							};
	#endregion
	#region テーマ関連
	/// <summary>
	/// Only normal has an explicit value, so focused, dropeddown and disabled are 1, 2 and 3.
	/// </summary>
	public enum States{ 
						normal = 0,
						focused,
						dropeddown,
						disabled
					};
	#endregion
	#region タブの追加方法
	public enum TabAddType{
							Head = 0,
							Foot = 1,
							BeforeSelect =2,
							AfterSelect = 3
						};
	#endregion

}
