/*
 * Panel that lists the items of an ArrayList as stacked, button-style radio buttons, one per item,
 * each holding its item in Tag. The checked button is the selection. Every Item* mutator rebuilds
 * all the buttons through UpdateView, which also drops the selection. Selecting by index or by
 * item checks the matching button and tints it gold. A mouse-down on a button selects its item and
 * then raises RadioButton_Click.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace LANLALOR.WCL
{
    [ToolboxBitmap(typeof(ListBox))]
    public class LanlalorListBox : Panel
    {
        /// <summary>
        /// Source list for the buttons; UpdateView creates one button per entry in this order.
        /// </summary>
        private ArrayList _items = null;

        public LanlalorListBox()
            : base()
        {
            InitializeComponent();
            this._items = new ArrayList();
        }


        #region プロパティ
        /// <summary>
        /// Returns the live list; changes made through it are not shown until an Item* method
        /// rebuilds the view.
        /// </summary>
        public IList Items
        {
            get
            {
                return this._items;
            }
        }

        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                base.Font = value;

                // Casts every child to RadioButton, so the panel must hold only the buttons
                // created by UpdateView.
                foreach (RadioButton ctrl in this.Controls)
                {
                    ctrl.Font = this.Font;
                }
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                base.ForeColor = value;

                foreach (RadioButton ctrl in this.Controls)
                {
                    ctrl.ForeColor = value;
                }
            }
        }

        public int SelectedIndex
        {
            get
            {
                // Control order matches item order because UpdateView adds the buttons in
                // sequence, so this is the item index, or -1 when nothing is checked.
                int index = 0;

                foreach (RadioButton radio in this.Controls)
                {
                    if (radio.Checked) return index;
                    index++;
                }

                return -1;
            }

            set
            {
                // An index outside the range unchecks every button and selects nothing.
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    RadioButton radio = (RadioButton)this.Controls[i];
                    if (i == value)
                    {
                        radio.Focus();
                        radio.Checked = true;
                        radio.BackColor = Color.FromArgb(100, Color.Gold);
                    }
                    else
                    {
                        radio.Checked = false;
                        radio.BackColor = Color.Transparent;
                    }
                }
            }
        }

        public object SelectedItem
        {
            get
            {
                foreach (RadioButton radio in this.Controls)
                {
                    if (radio.Checked) return radio.Tag;
                }

                return null;
            }

            set
            {
                foreach (RadioButton radio in this.Controls)
                {
                    // Matches by reference or by equal display text, so another object with the
                    // same ToString result also selects that button.
                    if (radio.Tag == value || (value != null && radio.Text == value.ToString()))
                    {
                        radio.Focus();
                        radio.Checked = true;
                        radio.BackColor = Color.FromArgb(100, Color.Gold);
                    }
                    else
                    {
                        radio.Checked = false;
                        radio.BackColor = Color.Transparent;
                    }
                }
            }
        }
        #endregion


        #region コンポーネントデザイナ生成コード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.FromArgb(200, Color.Pink);
            this.AutoScroll = true;
            this.Name = "LanlalorListBox";
            this.Size = new System.Drawing.Size(152, 240);
            this.ResumeLayout(false);
        }
        #endregion


        #region SelectedIndexChangedイベント
        /// <summary>
        /// Raised on mouse-down, after the selection has moved to the pressed button, which is
        /// passed as the sender.
        /// </summary>
        public event MouseEventHandler RadioButton_Click;
        #endregion


        #region メンバー
        public void ItemAdd(object val)
        {
            this._items.Add(val);
            this.UpdateView();
        }

        public void ItemAddRange(ICollection values)
        {
            this._items.AddRange(values);
            this.UpdateView();
        }

        public void ItemsClear()
        {
            this._items.Clear();
            this.UpdateView();
        }

        public bool ItemContains(object val)
        {
            return this._items.Contains(val);
        }

        public void ItemsInsert(int index, object val)
        {
            this._items.Insert(index, val);
            this.UpdateView();
        }

        public int ItemsIndexOf(object val)
        {
            return this._items.IndexOf(val);
        }

        public void ItemRemove(object val)
        {
            this._items.Remove(val);
            this.UpdateView();
        }

        /// <summary>
        /// Rebuilds the view from scratch; the new buttons all start unchecked, so any earlier
        /// selection is lost.
        /// </summary>
        private void UpdateView()
        {
            this.SuspendLayout();

            // Copies the control list before Clear so the old buttons can still be disposed
            // afterwards.
            ArrayList oldRadios = new ArrayList(this.Controls);
            this.Controls.Clear();
            foreach (RadioButton radio in oldRadios)
            {
                radio.Dispose();
            }

            int i = 1;

            foreach (object obj in this._items)
            {
                RadioButton radio = new RadioButton();
                radio.AutoCheck = true;
                radio.Width = this.Width-18;

                radio.Appearance = Appearance.Button;
                radio.FlatStyle = FlatStyle.Flat;
                radio.BackColor = Color.Transparent;
                radio.Tag = obj;
                radio.Text = obj.ToString();
                radio.Left = 0;
                // i starts at 1, so the first button sits at 0 and the third at twice a button's
                // height.
                radio.Top = radio.Height * (i - 1);

                radio.MouseDown += new MouseEventHandler(radio_MouseDown);

                this.Controls.Add(radio);

                i++;
            }

            this.ResumeLayout(false);

            // Reapplies the width rule to the buttons that were just created.
            this.OnResize(EventArgs.Empty);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            foreach (RadioButton radio in this.Controls)
            {
                radio.Width = this.Width - 18;
            }
        }


        protected virtual void OnRadioButton_MouseDown(object sender, MouseEventArgs e)
        {
            RadioButton radioButton = (RadioButton)sender;
            if (this.Controls.Count > 0)
            {
                this.SelectedItem = radioButton.Tag;
            }

            if (this.RadioButton_Click != null)
            {
                this.RadioButton_Click(sender, e);
            }
        }


        private void radio_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnRadioButton_MouseDown(sender, e);
        }
        #endregion
    }
}
