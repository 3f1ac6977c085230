using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// LanlalorIconComboBoxの項目の基本クラス。アイコンとテキストを持ち、既定の描画と計測を行う。
	/// </summary>
	public abstract class IconComboItemBase : IIconComboItem
	{
		/// <summary>アイコンとテキストの余白</summary>
		private const int MARGIN = 2;

		private IIconComboBox _owner = null;
		private int _icon = -1;
		private string _text = string.Empty;

		public IIconComboBox Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		/// <summary>ImageListのアイコン番号（-1はアイコンなし）</summary>
		public int Icon
		{
			get { return _icon; }
			set { _icon = value; OnItemChanged(); }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; OnItemChanged(); }
		}

		public override string ToString()
		{
			return _text;
		}

		/// <summary>
		/// VS.NET風の選択色（強調色とウィンドウ色の中間）
		/// </summary>
		public static Color VSNetSelectionColor
		{
			get
			{
				Color h = SystemColors.Highlight;
				Color w = SystemColors.Window;
				return Color.FromArgb((h.R + w.R * 2) / 3, (h.G + w.G * 2) / 3, (h.B + w.B * 2) / 3);
			}
		}

		public abstract void DrawItem(Graphics graphics, ImageList imageList, Rectangle bounds, Font defaultFont, bool selected, bool rightToLeft, bool inList);

		public abstract Size MeasureItem(Graphics graphics, ImageList imageList, Font defaultFont, int width);

		/// <summary>
		/// 所有者に項目の変更を知らせる
		/// </summary>
		protected void OnItemChanged()
		{
			if (_owner != null)
			{
				_owner.OnItemChanged(this);
			}
		}

		/// <summary>
		/// アイコンとテキストを描く。fullPaintのときはテキストの部分だけを強調色で塗る。
		/// </summary>
		public static void DefaultDrawItem(IIconComboItem item, Graphics graphics, ImageList imageList, Rectangle bounds, Font defaultFont, bool selected, bool fullPaint, bool rightToLeft, bool inList)
		{
			Rectangle textRect = bounds;
			if (imageList != null && item.Icon >= 0 && item.Icon < imageList.Images.Count)
			{
				int iconX = rightToLeft ? bounds.Right - imageList.ImageSize.Width - MARGIN : bounds.X + MARGIN;
				int iconY = bounds.Y + (bounds.Height - imageList.ImageSize.Height) / 2;
				imageList.Draw(graphics, iconX, iconY, item.Icon);
				textRect.Width -= imageList.ImageSize.Width + MARGIN * 2;
				if (!rightToLeft)
				{
					textRect.X += imageList.ImageSize.Width + MARGIN * 2;
				}
			}
			string text = item.ToString();
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = rightToLeft ? StringAlignment.Far : StringAlignment.Near;
			format.Trimming = StringTrimming.EllipsisCharacter;
			bool highlight = selected && item.Owner != null && item.Owner.HighlightStyle == LanlalorIconComboBox.DrawingStyle.Standard;
			if (selected && fullPaint)
			{
				SizeF size = graphics.MeasureString(text, defaultFont);
				float x = rightToLeft ? textRect.Right - size.Width : textRect.X;
				graphics.FillRectangle(SystemBrushes.Highlight, x, textRect.Y, size.Width, textRect.Height);
				highlight = true;
			}
			graphics.DrawString(text, defaultFont, highlight ? SystemBrushes.HighlightText : SystemBrushes.WindowText, textRect, format);
			format.Dispose();
		}

		/// <summary>
		/// アイコンとテキストが収まる大きさを返す
		/// </summary>
		public static Size DefaultMeasureItem(IIconComboItem item, Graphics graphics, ImageList imageList, Font defaultFont, int width)
		{
			SizeF text = graphics.MeasureString(item.ToString(), defaultFont);
			int iconWidth = 0;
			int height = (int)text.Height;
			if (imageList != null && item.Icon >= 0)
			{
				iconWidth = imageList.ImageSize.Width + MARGIN * 2;
				height = System.Math.Max(height, imageList.ImageSize.Height);
			}
			return new Size((int)text.Width + iconWidth + MARGIN, height + MARGIN);
		}
	}
}
