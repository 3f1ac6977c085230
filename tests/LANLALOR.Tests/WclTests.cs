/*
 * Tests the custom WCL controls by subclassing each one inside this class to call its protected
 * handlers (mouse, paint, draw item, drag, measure) directly with hand-built event arguments, then
 * checking values, pixels or recorded bounds. The pixel checks share HasTextPixel, which treats
 * any pixel not equal to the system window colour as drawn content. Several tests add the control
 * to a shown Form first so it has a live window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LANLALOR.WCL;
using Xunit;

namespace LANLALOR.Tests
{
    public class WclTests
    {
        [Fact]
        public void TrackBarFollowsTheMouseAndPutsTheVerticalMaximumOnTop()
        {
            DraggedTrackBar bar = new DraggedTrackBar();
            bar.BarOrientation = Orientations.Vertical;
            bar.MaximumValueSide = Poles.Northeast;
            bar.Size = new Size(16, 112);
            bar.TrackerSize = 10;
            bar.Maximum = 100;

            // The bar is 112 px tall; presses 6 px from the top and 6 px from the bottom must land
            // on the ends of the range, the top giving Maximum because MaximumValueSide is
            // Northeast on a vertical bar.
            bar.Press(new Point(8, 6));
            Assert.Equal(100, bar.Value);
            bar.Press(new Point(8, 106));
            Assert.Equal(0, bar.Value);
        }

        /// <summary>
        /// Exposes OnMouseDown so a left-button press at a chosen point can be fed in without a
        /// real mouse.
        /// </summary>
        private class DraggedTrackBar : LanlalorColorTrackBar
        {
            public void Press(Point p)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            }
        }

        [Fact]
        public void IconComboBoxDrawsItsItemsWithTheirColumns()
        {
            DrawnIconComboBox combo = new DrawnIconComboBox();
            IconComboBoxColumn first = new IconComboBoxColumn();
            first.ColumnWidth = 40;
            IconComboBoxColumn second = new IconComboBoxColumn();
            second.ColumnWidth = 60;
            // The two column widths, 40 and 60, together span the 100 px item rectangle used
            // below.
            combo.Columns.Add(first);
            combo.Columns.Add(second);
            IconComboItem item = new IconComboItem();
            item.Text = "左";
            IconComboSubItem sub = new IconComboSubItem();
            sub.Text = "右";
            item.SubItems.Add(sub);
            combo.Items.Add(item);

            using (Bitmap bmp = new Bitmap(100, 20))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The magenta background lets the check at (95, 1) show that drawing filled the
                // row with the window colour.
                g.Clear(Color.Magenta);
                combo.DrawTo(g, new DrawItemEventArgs(g, combo.Font, new Rectangle(0, 0, 100, 20), 0, DrawItemState.None));
                // Drawing is expected to set the item's Owner to the combo that draws it.
                Assert.Same(combo, item.Owner);
                Assert.Equal(SystemColors.Window.ToArgb(), bmp.GetPixel(95, 1).ToArgb());
                // Text must appear in both column ranges: x 0 to 39 for the item text and x 40 to
                // 99 for the sub-item.
                Assert.True(HasTextPixel(bmp, 0, 40) && HasTextPixel(bmp, 40, 100));

                // the second column shown first: a row without that sub-item leaves it empty
                first.ColumnOrder = 1;
                second.ColumnOrder = 0;
                item.SubItems.Clear();
                // Clearing to the window colour means any other pixel found afterwards was drawn
                // by the item.
                g.Clear(SystemColors.Window);
                combo.DrawTo(g, new DrawItemEventArgs(g, combo.Font, new Rectangle(0, 0, 100, 20), 0, DrawItemState.None));
                // Only the item's own text is left to draw, somewhere across the 100 px row.
                Assert.True(HasTextPixel(bmp, 0, 100));
            }
        }

        /// <summary>
        /// Exposes OnDrawItem so an item can be drawn into a test bitmap.
        /// </summary>
        private class DrawnIconComboBox : LanlalorIconComboBox
        {
            public void DrawTo(Graphics g, DrawItemEventArgs e)
            {
                OnDrawItem(e);
            }
        }

        /// <summary>
        /// Scans columns from `from` inclusive to `to` exclusive over the full height and stops at
        /// the first pixel whose ARGB differs from SystemColors.Window; false means the whole range
        /// is blank.
        /// </summary>
        private static bool HasTextPixel(Bitmap bmp, int from, int to)
        {
            for (int x = from; x < to; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() != SystemColors.Window.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void ColorHelperColoursChildrenAndTheirExtras()
        {
            using (Form form = new Form())
            {
                Panel panel = new Panel();
                LanlalorButton button = new LanlalorButton();
                LanlalorFlatComboBox combo = new LanlalorFlatComboBox();
                panel.Controls.Add(button);
                panel.Controls.Add(combo);
                form.Controls.Add(panel);

                // The panel sits between the form and the button and combo, so the checks below
                // also prove that nested children are reached, including the combo's drop-down
                // button colours.
                ColorHelper.SetColor(form, Color.Navy, Color.LightBlue);

                Assert.Equal(Color.LightBlue, panel.BackColor);
                Assert.Equal(Color.Navy, button.ForeColor);
                // The button's gradient start colour is expected to be the back colour lightened
                // by 0.01.
                Assert.Equal(ControlPaint.Light(Color.LightBlue, 0.01f), button.StartColor);
                Assert.Equal(Color.LightBlue, combo.DropDownButtonBackColor);
                Assert.Equal(Color.Navy, combo.DropDownButtonForeColor);
            }
        }

        [Fact]
        public void FlatComboBoxDrawsAnOwnerDrawnItemByItsDisplayMember()
        {
            DrawnFlatComboBox combo = new DrawnFlatComboBox();
            combo.DrawMode = DrawMode.OwnerDrawFixed;
            combo.DisplayMember = "Name";
            // NamedItem.ToString returns an empty string, so any text drawn has to come from the
            // Name property picked by DisplayMember.
            combo.Items.Add(new NamedItem());
            using (Bitmap bmp = new Bitmap(100, 20))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The event asks for item 0 in black on the window colour over a 100x20 rectangle.
                combo.DrawTo(new DrawItemEventArgs(g, combo.Font, new Rectangle(0, 0, 100, 20), 0, DrawItemState.None, Color.Black, SystemColors.Window));
                Assert.True(HasTextPixel(bmp, 0, 100));
            }
        }

        public class NamedItem
        {
            /// <summary>
            /// Fixed value that the display member resolves to.
            /// </summary>
            public string Name { get { return "Blue"; } }
            public override string ToString() { return ""; }
        }

        private class DrawnFlatComboBox : LanlalorFlatComboBox
        {
            public void DrawTo(DrawItemEventArgs e)
            {
                OnDrawItem(e);
            }
        }

        [Fact]
        public void ToolTipComesBackWithARecreatedHandle()
        {
            using (Form form = new Form())
            using (BallonToolTip tip = new BallonToolTip())
            {
                RecreatedButton button = new RecreatedButton();
                form.Controls.Add(button);
                form.Show();
                tip.SetToolTip(button, "再生");
                // RecreateHandle gives the button a new window handle; the tooltip text must
                // survive it, and once the button is disposed the tooltip must report an empty
                // string.
                button.Recreate();
                Assert.Equal("再生", tip.GetToolTip(button));
                button.Dispose();
                Assert.Equal("", tip.GetToolTip(button));
            }
        }

        /// <summary>
        /// Exposes RecreateHandle, which Control keeps protected.
        /// </summary>
        private class RecreatedButton : Button
        {
            public void Recreate()
            {
                RecreateHandle();
            }
        }

        [Fact]
        public void ListBoxClearsItsSelectionWithNullAndDisposesOldButtons()
        {
            LanlalorListBox list = new LanlalorListBox();
            list.ItemAddRange(new[] { "a", "b" });
            // The item is selected by value, and setting null afterwards must clear the selection.
            list.SelectedItem = "b";
            Assert.Equal("b", list.SelectedItem);
            list.SelectedItem = null;
            Assert.Null(list.SelectedItem);

            // Adding an item is expected to rebuild the child controls, disposing the first one
            // held before the add.
            Control old = list.Controls[0];
            list.ItemAdd("c");
            Assert.True(old.IsDisposed);
        }

        [Fact]
        public void TabControlPaintsEachTabOverItsOwnRectangle()
        {
            using (Form form = new Form())
            {
                PaintedTabControl tabs = new PaintedTabControl();
                tabs.Location = new Point(40, 30);
                tabs.Size = new Size(200, 100);
                tabs.TabPages.Add("一");
                tabs.TabPages.Add("二");
                form.Controls.Add(tabs);
                form.Show();
                using (Bitmap bmp = new Bitmap(200, 100))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    tabs.PaintTo(g);
                }
                // Each tab must be drawn once, in order, with exactly the rectangle GetTabRect
                // reports for it.
                Assert.Equal(new[] { tabs.GetTabRect(0), tabs.GetTabRect(1) }, tabs.Drawn.ToArray());
            }
        }

        private class PaintedTabControl : LanlalorTabControl
        {
            /// <summary>
            /// Bounds of every OnDrawItem call, in call order.
            /// </summary>
            public System.Collections.Generic.List<Rectangle> Drawn = new System.Collections.Generic.List<Rectangle>();

            public void PaintTo(Graphics g)
            {
                // The clip rectangle covers the whole 200x100 control.
                OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, 200, 100)));
            }

            /// <summary>
            /// Records the bounds and does not call the base, so nothing is painted and the test
            /// sees only which rectangles OnPaint asked to draw.
            /// </summary>
            protected override void OnDrawItem(DrawItemEventArgs e)
            {
                Drawn.Add(e.Bounds);
            }
        }

        [Fact]
        public void TabContainerRefusesATabOfAnotherGroup()
        {
            DraggedTabContainer from = new DraggedTabContainer();
            DraggedTabContainer to = new DraggedTabContainer();
            from.TabGroupName = "player";
            to.TabGroupName = "editor";
            TabPage page = new TabPage("一");
            from.tabCtrl.TabPages.Add(page);

            // The page belongs to a container of group player, so a target of group editor must
            // refuse it with None and accept it with Move once its group matches.
            Assert.Equal(DragDropEffects.None, to.DragOverWith(page));
            to.TabGroupName = "player";
            Assert.Equal(DragDropEffects.Move, to.DragOverWith(page));
        }

        private class DraggedTabContainer : TabContainer
        {
            public DragDropEffects DragOverWith(TabPage page)
            {
                // Wraps the page in a DataObject, allows every effect and starts with None, so the
                // returned Effect is whatever OnDragOver set.
                DragEventArgs e = new DragEventArgs(new DataObject(page), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                OnDragOver(e);
                return e.Effect;
            }
        }

        [Fact]
        public void RichTextInsertsTextDroppedFromOutside()
        {
            using (Form form = new Form())
            {
                DroppedRichText box = new DroppedRichText();
                form.Controls.Add(box);
                form.Show();
                box.Text = "hello world";
                // Selects hello; the dropped text must replace the selection, turning hello world
                // into outside world.
                box.Select(0, 5);
                // Plain text from outside the control, offered as a move.
                DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.Text, "outside"), 0, 0, 0, DragDropEffects.Move, DragDropEffects.None);
                box.Drop(e);
                Assert.Equal(DragDropEffects.Move, e.Effect);
                Assert.Equal("outside world", box.Text);
            }
        }

        private class DroppedRichText : LanlalorRichText
        {
            public void Drop(DragEventArgs e)
            {
                // OnDragEnter runs before OnDragDrop, in the order a real drag would follow.
                OnDragEnter(e);
                OnDragDrop(e);
            }
        }

        [Fact]
        public void MenuItemMeasuresATextItemWiderThanAnEmptyOne()
        {
            // Text with the &P mnemonic and a shortcut key must measure wider than an item with
            // empty text and key.
            Assert.True(MeasuredMenuItem.Width("再生(&P)", "Ctrl+P") > MeasuredMenuItem.Width("", ""));
        }

        private class MeasuredMenuItem : LanlalorImageMenuItem
        {
            public static int Width(string text, string key)
            {
                MeasuredMenuItem item = new MeasuredMenuItem();
                item.Text = text;
                item.ShortCutKey = key;
                using (Bitmap bmp = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    MeasureItemEventArgs e = new MeasureItemEventArgs(g, 0);
                    // OnMeasureItem is reached through this subclass instance; index 0 and the 1x1
                    // bitmap only supply a Graphics to measure with.
                    item.OnMeasureItem(e);
                    // Any item, even an empty one, must be at least 16 px tall.
                    Assert.True(e.ItemHeight >= 16);
                    return e.ItemWidth;
                }
            }
        }
    }
}
