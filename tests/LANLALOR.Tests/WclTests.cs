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

            bar.Press(new Point(8, 6));
            Assert.Equal(100, bar.Value);
            bar.Press(new Point(8, 106));
            Assert.Equal(0, bar.Value);
        }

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
                g.Clear(Color.Magenta);
                combo.DrawTo(g, new DrawItemEventArgs(g, combo.Font, new Rectangle(0, 0, 100, 20), 0, DrawItemState.None));
                Assert.Same(combo, item.Owner);
                Assert.Equal(SystemColors.Window.ToArgb(), bmp.GetPixel(95, 1).ToArgb());
                Assert.True(HasTextPixel(bmp, 0, 40) && HasTextPixel(bmp, 40, 100));
            }
        }

        private class DrawnIconComboBox : LanlalorIconComboBox
        {
            public void DrawTo(Graphics g, DrawItemEventArgs e)
            {
                OnDrawItem(e);
            }
        }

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

                ColorHelper.SetColor(form, Color.Navy, Color.LightBlue);

                Assert.Equal(Color.LightBlue, panel.BackColor);
                Assert.Equal(Color.Navy, button.ForeColor);
                Assert.Equal(ControlPaint.Light(Color.LightBlue, 0.01f), button.StartColor);
                Assert.Equal(Color.LightBlue, combo.DropDownButtonBackColor);
                Assert.Equal(Color.Navy, combo.DropDownButtonForeColor);
            }
        }

        [Fact]
        public void MenuItemMeasuresATextItemWiderThanAnEmptyOne()
        {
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
                    item.OnMeasureItem(e);
                    Assert.True(e.ItemHeight >= 16);
                    return e.ItemWidth;
                }
            }
        }
    }
}
