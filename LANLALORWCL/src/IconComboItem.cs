/*
 * Models the columns, rows and sub-cells of a multi-column icon drop-down and paints each row. A
 * column keeps a display order, and changing that order shifts the orders of its sibling columns
 * so the positions stay contiguous. An IconComboItem paints its background, indentation and
 * selection. It then walks the owner's display positions and maps each one to a column index:
 * column 0 shows the item's own icon and text, and higher columns show the matching sub-item from
 * its collection. Sub-items take the collection's owner when added and are pointed at the row's
 * owner again when drawn.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using HighlightStyle = LANLALOR.WCL.LanlalorIconComboBox.DrawingStyle;

namespace LANLALOR.WCL {
	/// <summary>
	/// 独自拡張IconComboBoxにおける列定義
	/// </summary>
    public class IconComboBoxColumn {
        private int colWidth = -1;
        private int colOrder = -1;
        /// <summary>
        /// Stays -1 until an order has been recorded; while it is -1, Rearrange only records the
        /// current order and shifts no other column.
        /// </summary>
        private int lastColOrder = -1;
        private IIconComboBox owner = null;

        public IconComboBoxColumn() {
            // nop
        }

        public IIconComboBox Owner {
            get { return (this.owner); }
            // Setting the owner re-runs Rearrange, so an order assigned beforehand gets clamped
            // against the owner's column count.
            set { this.owner = value; Rearrange(); }
        }

        public int ColumnWidth {
            get { return (this.colWidth); }
            set { this.colWidth = value; }
        }

        /// <summary>
        /// Shifts sibling orders to make room for this column's new order. Moving from 3 to 1 bumps
        /// the siblings at 1 and 2 to 2 and 3; moving from 1 to 3 drops the siblings at 2 and 3 to
        /// 1 and 2. The sibling setters re-enter Rearrange, but the interlock makes those calls
        /// only record their own order. The cast requires the owner to be a LanlalorIconComboBox.
        /// </summary>
        private void Rearrange() {
            if ((owner != null) && !OrderChangeInterlock && (this.lastColOrder != -1)) {
                OrderChangeInterlock = true;

                // 境界チェック
                if (this.colOrder < 0) {
                    this.colOrder = 0;
                }
                if (this.colOrder >= owner.ColumnCount) {
                    this.colOrder = owner.ColumnCount - 1;
                }

                if (colOrder != lastColOrder) {
                    if (colOrder < lastColOrder) {
                        foreach (IconComboBoxColumn col in ((LanlalorIconComboBox)owner).Columns) {
                            if ((this.colOrder <= col.ColumnOrder) && (col.ColumnOrder < this.lastColOrder) && (col != this)) {
                                col.ColumnOrder += 1;
                            }
                        }
                    } else if (colOrder > lastColOrder) {
                        foreach (IconComboBoxColumn col in ((LanlalorIconComboBox)owner).Columns) {
                            if ((this.lastColOrder < col.ColumnOrder) && (col.ColumnOrder <= this.colOrder) && (col != this)) {
                                col.ColumnOrder -= 1;
                            }
                        }
                    }
                }
                OrderChangeInterlock = false;
            }
            // Runs even when the shift is skipped, so the next change is measured from the order
            // just set.
            lastColOrder = colOrder;
        }

        public int ColumnOrder {
            get { return (this.colOrder); }
            set { this.colOrder = value; Rearrange(); }
        }

        /// <summary>
        /// Static, so it is shared by every column instance rather than held per owner; it blocks
        /// the cascade while one column is shifting the others.
        /// </summary>
        private static bool OrderChangeInterlock = false;
    }

    /// <summary>
    /// IconComboBoxセルクラス
    /// </summary>
    public class IconComboItem : IconComboItemBase {
        private IconComboSubItemCollection itemCollection = new IconComboSubItemCollection();
        private bool isGroupRow = false;
        private int indentation = 0;
        private bool lineAbove = false;
        private bool lineBelow = false;

        /// <summary>
        /// IconComboItemのコンストラクタです。
        /// </summary>
        public IconComboItem() {
            // nop
        }

        public bool LineAbove {
            get { return (this.lineAbove); }
            set { this.lineAbove = value; }
        }

        public bool LineBelow {
            get { return (this.lineBelow); }
            set { this.lineBelow = value; }
        }

        public int Indentation {
            get { return (this.indentation); }
            set {
                this.indentation = value;
                base.OnItemChanged();
            }
        }

        public IconComboSubItemCollection SubItems {
            get { return this.itemCollection; }
        }

        public bool GroupRow {
            get { return (this.isGroupRow); }
            set { this.isGroupRow = value; }
        }

        public override void DrawItem(Graphics graphics, ImageList imageList, Rectangle bounds, Font defaultFont, bool selected, bool rightToLeft, bool inList) {
            if (Owner == null) {
                return;
            }
            // Indentation applies only to rows drawn in the drop-down list; with inList false the
            // row draws flush.
            int indent = Owner.IndentationSize;
            if (!inList)
                indent = 0;

            // ベース矩形
            Rectangle baseRect = new Rectangle(bounds.Location, bounds.Size);
            // With Indentation 2 and IndentationSize 16 the width shrinks by 30; in right-to-left
            // layout X stays put, so the indent appears on the right.
            baseRect.Width -= this.Indentation * indent - 2;
            if (!rightToLeft) {
                baseRect.X += this.Indentation * indent;
            }

            bool fullPaint = false;
            if (selected) {
                // 選択行
                if ((Owner.ColumnCount == 1) && !Owner.FullRowSelect) {
                    graphics.FillRectangle(SystemBrushes.Window, baseRect);
                    fullPaint = true;
                } else {
                    if (Owner.HighlightStyle == HighlightStyle.Standard) {
                        graphics.FillRectangle(SystemBrushes.Highlight, baseRect);
                    } else {
                        Color col = IconComboItemBase.VSNetSelectionColor;
                        Brush brush = new SolidBrush(col);
                        // The alternative style fills an inset rectangle, 1 pixel in from the left
                        // and 3 from the right, then outlines that same rectangle in the highlight
                        // colour.
                        graphics.FillRectangle(brush, baseRect.X + 1, baseRect.Y, baseRect.Width - 4, baseRect.Height - 1);
                        brush.Dispose();
                        graphics.DrawRectangle(SystemPens.Highlight, baseRect.X + 1, baseRect.Y, baseRect.Width - 4, baseRect.Height - 1);
                    }
                }
            } else {
                // 非選択行
                graphics.FillRectangle(SystemBrushes.Window, baseRect);
            }

            if (this.isGroupRow || (Owner.ColumnCount <= 1)) {
                IconComboItemBase.DefaultDrawItem(this, graphics, imageList, baseRect, defaultFont, selected, fullPaint, rightToLeft, inList);
            } else {
                // In right-to-left layout drawing starts at the right edge and each column's width
                // is subtracted before that column is drawn; left-to-right adds the width after.
                Rectangle sBounds = new Rectangle(baseRect.Location, baseRect.Size);
                if (rightToLeft) {
                    sBounds.X += sBounds.Width;
                }

                for (int j = 0; j < Owner.ColumnCount; j++) {
                    // j is the display position; ColumnIndex maps it to a column index, and -1
                    // skips the position, as does a column that the row has no sub-item for.
                    int i = Owner.ColumnIndex(j);
                    if ((i > -1) && (i <= this.itemCollection.Count)) {
                        int sw = Owner.ColumnWidth(i);
                        if (rightToLeft) {
                            sBounds.X -= sw;
                        }
                        sBounds.Width = sw;
                        if (i == 0) {
                            // Col=0はアイテム自身の内容を描く
                            IconComboItemBase.DefaultDrawItem(this, graphics, imageList, sBounds, defaultFont, selected, false, rightToLeft, inList);
                        } else {
                            // サブアイテムを描く
                            IconComboSubItem sitem = this.itemCollection[i - 1];
                            // Set before every draw, so a sub-item draws with the row's current
                            // owner whatever owner it received when added.
                            sitem.Owner = Owner;
                            sitem.DrawItem(graphics, imageList, sBounds, defaultFont, selected, rightToLeft, inList);
                        }
                        // Vertical separators go on the right edge of every displayed column
                        // except the last.
                        if (Owner.GridLines && (j < Owner.ColumnCount - 1)) {
                            graphics.DrawLine(SystemPens.ControlDark, 
                                new Point(sBounds.Right, sBounds.Top),
                                new Point(sBounds.Right, sBounds.Bottom - 1));
                        }
                        if (!rightToLeft) {
                            sBounds.X += sw;
                        }
                    }
                }
            }

            if (this.lineAbove) {
                // Separator lines span the full bounds and ignore indentation.
                graphics.DrawLine(SystemPens.WindowText, bounds.Location, new Point(bounds.X + bounds.Width, bounds.Y));
            }
            if (this.lineBelow || Owner.GridLines) {
                // An explicit LineBelow draws in the text colour; a row with only grid lines uses
                // the darker control colour.
                graphics.DrawLine(LineBelow ? SystemPens.WindowText : SystemPens.ControlDark,
                    new Point(bounds.Left, bounds.Bottom - 1),
                    new Point(bounds.Right, bounds.Bottom - 1));
            }
        }

        public override Size MeasureItem(Graphics graphics, ImageList imageList, Font defaultFont, int width) {
            // Owner is dereferenced without a check, so it must be set before measuring. The
            // height comes from measuring the item's own content at column 0's width; the width
            // parameter is not used.
            Size size = IconComboItemBase.DefaultMeasureItem(this, graphics, imageList, defaultFont, Owner.ColumnWidth(0));

            // GroupRowの場合は無視
            if (!this.isGroupRow && (Owner.ColumnCount > 1)) {
                // For multi-column rows the width becomes the sum of the widths of displayed
                // columns whose index is above 0. With widths 100, 50 and 60 in identity order and
                // two sub-items, the width is 110.
                size.Width = 0;
                for (int j = 0; j < Owner.ColumnCount; j++) {
                    int i = Owner.ColumnIndex(j);
                    if ((i > 0) && (j <= this.itemCollection.Count)) {
                        size.Width += Owner.ColumnWidth(i);
                    }
                }
            }
            return (size);
        }
    }

    /// <summary>
    /// サブアイテムを保持するコレクションクラス
    /// </summary>
    public class IconComboSubItemCollection : ReadOnlyCollectionBase {
        /// <summary>
        /// Stamped onto items by Add and Insert; changing it later does not update items the
        /// collection already holds.
        /// </summary>
        private IIconComboBox owner = null;

        public IconComboSubItemCollection() {
            // nop
        }

        public IIconComboBox Owner {
            get { return (owner); }
            set { this.owner = value; }
        }

        /// <summary>
        /// Additions go straight to InnerList. The indexer is get-only, so a slot is replaced with
        /// RemoveAt followed by Insert.
        /// </summary>
        public int Add(IconComboSubItem item) {
            item.Owner = owner;
            return (base.InnerList.Add(item));
        }

        public void Clear() {
            base.InnerList.Clear();
        }

        public bool Contains(IconComboSubItem item) {
            return base.InnerList.Contains(item);
        }

        public int IndexOf(IconComboSubItem item) {
            return base.InnerList.IndexOf(item);
        }

        public void Insert(int index, IconComboSubItem item) {
            item.Owner = owner;
            base.InnerList.Insert(index, item);
        }

        public void Remove(IconComboSubItem item) {
            base.InnerList.Remove(item);
        }

        public void RemoveAt(int index) {
            base.InnerList.RemoveAt(index);
        }

        public IconComboSubItem this[int index] {
            get { return ((IconComboSubItem)(base.InnerList[index])); }
        }
    }

    public class IconComboSubItem : IconComboItemBase {
        /// <summary>
        /// Sub-cells draw with the shared default routine and fullPaint false, the same way the
        /// item's own column-0 cell is drawn.
        /// </summary>
        public override void DrawItem(Graphics graphics, ImageList imageList, Rectangle bounds, Font defaultFont, bool selected, bool rightToLeft, bool inList) {
            IconComboItemBase.DefaultDrawItem(this, graphics, imageList, bounds, defaultFont, selected, false, rightToLeft, inList);
        }

        public override Size MeasureItem(Graphics graphics, ImageList imageList, Font defaultFont, int width) {
            return (IconComboItemBase.DefaultMeasureItem(this, graphics, imageList, defaultFont, width));
        }
    }
} // LANLALOR.WCL
