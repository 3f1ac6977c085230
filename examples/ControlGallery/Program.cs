// Shows the controls of LANLALOR.WCL that neither the player nor the skin editor uses, each filled
// with a few items: LanlalorIconComboBox (icons, two columns), LanlalorListBox, LanlalorTreeView,
// LanlalorRichText, LanlalorRichLabel, MelvoPropertyView with its panels, and TabContainer.
//
//   MONO_IOMAP=all mono ControlGallery.exe
using System;
using System.Drawing;
using System.Windows.Forms;
using LANLALOR.WCL;

namespace LANLALOR.Examples
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Form form = new Form();
            form.Text = "LANLALOR.WCL";
            form.ClientSize = new Size(660, 420);

            // These three 16×16 squares, filled red, green and blue, become images 0, 1 and 2. The
            // combo items below refer to them by those indexes.
            ImageList icons = new ImageList();
            foreach (Color color in new[] { Color.Red, Color.Green, Color.Blue })
            {
                Bitmap icon = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(icon)) g.Clear(color);
                icons.Images.Add(icon);
            }
            LanlalorIconComboBox combo = new LanlalorIconComboBox();
            combo.ImageList = icons;
            combo.Bounds = new Rectangle(10, 10, 200, 24);
            combo.DropDownWidth = 200;
            // There are two columns, 120 and 80 pixels wide. Their sum of 200 matches
            // DropDownWidth.
            foreach (int width in new[] { 120, 80 })
            {
                IconComboBoxColumn column = new IconComboBoxColumn();
                column.ColumnWidth = width;
                column.Owner = combo;
                combo.Columns.Add(column);
            }
            // In each row, column 0 is the item text and column 1 the sub-item. Row i also takes
            // icon index i, so "赤" gets the red square and "青" the blue one.
            string[,] rows = { { "赤", "red" }, { "緑", "green" }, { "青", "blue" } };
            for (int i = 0; i < 3; i++)
            {
                IconComboItem item = new IconComboItem();
                item.Text = rows[i, 0];
                item.Icon = i;
                IconComboSubItem sub = new IconComboSubItem();
                sub.Text = rows[i, 1];
                item.SubItems.Add(sub);
                combo.Items.Add(item);
            }
            // This selects the first item, so the closed combo shows it rather than staying empty.
            combo.SelectedIndex = 0;

            LanlalorListBox list = new LanlalorListBox();
            list.Bounds = new Rectangle(10, 44, 200, 110);
            list.ItemAddRange(new[] { "One", "Two", "Three" });

            LanlalorTreeView tree = new LanlalorTreeView();
            tree.Bounds = new Rectangle(10, 164, 200, 120);
            TreeNode root = tree.Nodes.Add("Music");
            root.Nodes.Add("one.wav");
            root.Nodes.Add("two.wav");
            // The root is expanded so that both child nodes are visible at start.
            root.Expand();

            LanlalorRichText richText = new LanlalorRichText();
            richText.Bounds = new Rectangle(220, 10, 200, 70);
            richText.Text = "LanlalorRichText\n編集できるテキスト";

            LanlalorRichLabel richLabel = new LanlalorRichLabel();
            richLabel.Bounds = new Rectangle(220, 90, 200, 40);
            richLabel.Text = "LanlalorRichLabel: 読み取り専用";

            MelvoPropertyView view = new MelvoPropertyView();
            view.Bounds = new Rectangle(220, 140, 430, 150);
            // Each page's Text is set before Add, which copies it into a new list row. A later
            // rename would reach the row through OnChangeProperty instead. No row is selected
            // here, so the view's selection handler has hidden no page yet.
            foreach (string title in new[] { "全般", "表示", "詳細" })
            {
                MelvoPropertyPanel panel = new MelvoPropertyPanel();
                panel.Text = title;
                panel.Controls.Add(new Label { Text = title + "の設定", AutoSize = true, Location = new Point(8, 8) });
                view.Panels.Add(panel);
            }

            TabContainer tabs = new TabContainer();
            tabs.Bounds = new Rectangle(10, 294, 640, 120);
            foreach (string title in new[] { "Tab 1", "Tab 2" })
            {
                TabPage page = new TabPage(title);
                page.Controls.Add(new Label { Text = title, Location = new Point(8, 8) });
                // Pages go straight into the TabControl that TabContainer exposes through its
                // tabCtrl field.
                tabs.tabCtrl.TabPages.Add(page);
            }
            tabs.SetColor(Color.Blue, Color.Pink);

            // Every control is placed by absolute Bounds inside the 660×420 client area. For
            // example, the tab container spans x 10 to 650 and y 294 to 414.
            form.Controls.AddRange(new Control[] { combo, list, tree, richText, richLabel, view, tabs });
            // This runs the message loop on this STA thread and returns when the form closes.
            Application.Run(form);
        }
    }
}
