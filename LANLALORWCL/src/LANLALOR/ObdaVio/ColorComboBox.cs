/*
 * Fills a flat, owner-drawn drop-down list with color names found by reflection on the Color type.
 * Each item is drawn as a swatch made from Color.FromName and then its name. SelectedColor
 * converts between the selected text and a Color.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;

namespace LANLALOR.ObdaVio
{
    public class ColorComboBox : LANLALOR.WCL.LanlalorFlatComboBox
    {
        public ColorComboBox()
            : base()
        {
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.MaxDropDownItems = 8;

            Items.Clear();
            // Keeps property names longer than two characters, which drops R, G, B and A. Names
            // containing "Is" (the IsEmpty-style flags), Name and Transparent are also removed, so
            // only the named color properties remain.
            PropertyInfo[] infos = typeof(Color).GetProperties();
            foreach (PropertyInfo info in infos)
            {
                if (info.Name.Length > 2 &&
                    info.Name.IndexOf("Is") < 0 &&
                    info.Name != "Name" &&
                    info.Name != "Transparent")
                {
                    Items.Add(info.Name);
                }
            }

            // A list item is always selected from the start, so SelectedColor reads a real color.
            SelectedIndex = 0;
        }
        //// Items.AddRange( のは親クラスのコレクションコレクションエディタが開くから隠す
        [ListBindable(BindableSupport.No)]
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ComboBox.ObjectCollection Items
        {
            // Hidden from the designer so the item list built here is not edited or serialized
            // there.
            get { return base.Items; }
        }

        //選択されている色
        public Color SelectedColor
        {
            get
            {
                Color color = Color.Black;
                if (SelectedIndex >= 0)
                {
                    color = Color.FromName(Text);
                }
                return color;
            }
            set
            {
                //一覧に名前がある場合は選択
                int ix = this.Items.IndexOf(value.Name);
                if (ix >= 0)
                {
                    SelectedIndex = ix;
                }
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            string str = Items[e.Index].ToString();
            // A 14-pixel swatch inset by 1 pixel; the name is drawn at x=19, just to its right.
            Rectangle swatchRect = new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, 14, e.Bounds.Height - 3);
            Brush brush = new SolidBrush(Color.FromName(str));
            try
            {
                e.Graphics.FillRectangle(brush, swatchRect);
            }
            finally
            {
                if (brush != null) brush.Dispose();
            }
            e.Graphics.DrawRectangle(Pens.Black, swatchRect);
            e.Graphics.DrawString(str, this.Font, Brushes.Black, 19, e.Bounds.Top);
            e.DrawFocusRectangle();
        }
    }
}
