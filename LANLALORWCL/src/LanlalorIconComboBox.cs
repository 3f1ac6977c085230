#region Using Directives
using System.Collections;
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


#region LanlalorIconComboBox
	/// <summary>
	/// アイコンと複数列を表示するオーナードローのコンボボックス。
	/// 項目はIIconComboItem（IconComboItemなど）、列はIconComboBoxColumn。
	/// </summary>
	public class LanlalorIconComboBox : ComboBox, IIconComboBox
	{
		/// <summary>
		/// 選択項目の描画方法
		/// </summary>
		public enum DrawingStyle
		{
			/// <summary>強調色で塗る</summary>
			Standard,
			/// <summary>VS.NET風の枠付き</summary>
			VSNet
		}

		private ArrayList _columns = new ArrayList();
		private ImageList _imageList = null;
		private bool _fullRowSelect = true;
		private bool _gridLines = false;
		private DrawingStyle _highlightStyle = DrawingStyle.Standard;
		private int _indentationSize = 16;

		public LanlalorIconComboBox()
		{
			this.DrawMode = DrawMode.OwnerDrawVariable;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>列（IconComboBoxColumn）。各列のOwnerにはこのコンボボックスを設定する。</summary>
		public IList Columns
		{
			get { return _columns; }
		}

		public ImageList ImageList
		{
			get { return _imageList; }
			set { _imageList = value; }
		}

		public bool FullRowSelect
		{
			get { return _fullRowSelect; }
			set { _fullRowSelect = value; }
		}

		public bool GridLines
		{
			get { return _gridLines; }
			set { _gridLines = value; }
		}

		public DrawingStyle HighlightStyle
		{
			get { return _highlightStyle; }
			set { _highlightStyle = value; }
		}

		public int IndentationSize
		{
			get { return _indentationSize; }
			set { _indentationSize = value; }
		}

		public int ColumnCount
		{
			get { return _columns.Count == 0 ? 1 : _columns.Count; }
		}

		public int ColumnWidth(int index)
		{
			if (index >= _columns.Count)
			{
				return this.DropDownWidth;
			}
			IconComboBoxColumn column = (IconComboBoxColumn)_columns[index];
			return column.ColumnWidth < 0 ? this.DropDownWidth / ColumnCount : column.ColumnWidth;
		}

		/// <summary>
		/// 表示位置orderに表示する列の番号。順序が未設定の列はその番号の位置に表示する。
		/// </summary>
		public int ColumnIndex(int order)
		{
			for (int i = 0; i < _columns.Count; i++)
			{
				if (((IconComboBoxColumn)_columns[i]).ColumnOrder == order)
				{
					return i;
				}
			}
			if (order >= _columns.Count || ((IconComboBoxColumn)_columns[order]).ColumnOrder < 0)
			{
				return order < ColumnCount ? order : -1;
			}
			return -1;
		}

		public void OnItemChanged(IIconComboItem item)
		{
			this.Invalidate();
		}

		public void OnItemHeightChanged(IIconComboItem item)
		{
			this.RefreshItems();
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			base.OnMeasureItem(e);
			IIconComboItem item = GetItem(e.Index);
			if (item != null)
			{
				Size size = item.MeasureItem(e.Graphics, _imageList, this.Font, this.DropDownWidth);
				e.ItemWidth = size.Width;
				e.ItemHeight = size.Height;
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			IIconComboItem item = GetItem(e.Index);
			if (item == null)
			{
				base.OnDrawItem(e);
				return;
			}
			bool inList = (e.State & DrawItemState.ComboBoxEdit) == 0;
			bool selected = (e.State & DrawItemState.Selected) != 0;
			item.DrawItem(e.Graphics, _imageList, e.Bounds, this.Font, selected, this.RightToLeft == RightToLeft.Yes, inList);
		}

		private IIconComboItem GetItem(int index)
		{
			if (index < 0 || index >= this.Items.Count)
			{
				return null;
			}
			IIconComboItem item = this.Items[index] as IIconComboItem;
			if (item != null && item.Owner == null)
			{
				item.Owner = this;
			}
			return item;
		}
	}
#endregion
}
