#region Using Directives
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
#endregion

namespace LANLALOR.WCL
{
#region IIconComboItem
	public interface IIconComboItem
	{
		IIconComboBox Owner{get;set;}
		int Icon{get;set;}
		string ToString();
		void DrawItem(Graphics graphics, ImageList imageList, Rectangle bounds, Font defaultFont, bool selected, bool rightToLeft,bool inList);
		Size MeasureItem(Graphics graphics, ImageList imageList, Font defaultFont, int width);
	}
#endregion

#region IIconComboBox
	/// <summary>
	/// Interface for an owner of items in an <see cref="LanlalorIconComboBox" />.
	/// </summary>
	public interface IIconComboBox
	{
		/// <summary>
		/// Informs the owner that an item has changed.
		/// </summary>
		/// <param name="item">The item that has changed.</param>
		void OnItemChanged(IIconComboItem item);

		/// <summary>
		/// Informs the owner that an item height has changed.
		/// </summary>
		/// <param name="item">The item whose height has changed.</param>
		void OnItemHeightChanged(IIconComboItem item);

		#region Properties

		/// <summary>Gets a value indicating how the selected item appears.</summary>
		bool FullRowSelect { get; }
		/// <summary>Gets a value indicating whether to draw grid lines.</summary>
		bool GridLines { get; }
		/// <summary>Gets the style for marking the selected item.</summary>
		LanlalorIconComboBox.DrawingStyle HighlightStyle { get; }
		/// <summary>Gets the spacing for indenting child items.</summary>
		int IndentationSize { get; }



		#endregion
		#region Columns

		/// <summary>Gets the width of the column at the specified index.</summary>
		int ColumnWidth(int index);
		/// <summary>Gets the index of the column displayed in the specified order.</summary>
		int ColumnIndex(int order);
		/// <summary>Gets the number of columns.</summary>
		int ColumnCount { get; }
		
		#endregion

	}
#endregion


}
