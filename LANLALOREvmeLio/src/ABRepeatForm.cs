/*
 * A dialog for choosing an A–B range of 1-based playlist item numbers, previewing those items and
 * saving them as the repeat range in the controller's config. Load reads the saved "from:to" text
 * into the two up-down boxes, and Preview copies the matching items from the main playlist into
 * the local list box. OK stores the range and switches the config and the player from loop and
 * shuffle to A-B repeat. The A and B buttons open one shared menu, and its items write into
 * whichever box the button recorded in _selectNud. The handlers use _controller, which is first
 * assigned in Load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using WMPLib;
using LANLALOR.WCL;
using LANLALOR.Utility;
using LANLALOR.EvmeLio.Skin;

namespace LANLALOR.EvmeLio
{
	public class ABRepeatForm : Form
	{
        /// <summary>
        /// A and B item numbers, limited by the designer to 1 through 999999; setting Value outside
        /// that range throws.
        /// </summary>
        private NumericUpDown nudFrom;
        private Label label1;
        private NumericUpDown nudTo;
        private Label label2;
        private Label label3;
        private GroupBox groupBox1;
        private LanlalorColorListBox lsPlayList;
        private LanlalorButton btnCancel;
        private LanlalorButton btnOk;
        private LanlalorButton btnPreview;
        private LanlalorButton btnHelpFrom;
        private LanlalorButton btnHelpTo;
        /// <summary>
        /// One menu shared by both help buttons; each button sets _selectNud before showing it,
        /// which decides the box a menu item writes into.
        /// </summary>
        private ContextMenu contextHelp;
        private LanlalorImageMenuItem mnHelpFirst;
        private LanlalorImageMenuItem mnHelpLast;
        private LanlalorImageMenuItem menuItem3;
        private LanlalorImageMenuItem mnHelpPlay;
        private LanlalorImageMenuItem mnHelpSelect;

		private System.ComponentModel.Container components = null;

        // MediaController
        private MediaController _controller = null;

        // UpDown参照渡し用
        private NumericUpDown _selectNud = null;
  
		public ABRepeatForm()
		{
			// Runs before the colors are applied so the controls being colored already exist.
			InitializeComponent();
            // Color
            ColorHelper.SetColor(this, MediaController.GetController().CurrentForeColor, MediaController.GetController().CurrentBackColor);
		}
 
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.nudFrom = new System.Windows.Forms.NumericUpDown();
			this.nudTo = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lsPlayList = new LANLALOR.WCL.LanlalorColorListBox();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnPreview = new LANLALOR.WCL.LanlalorButton();
			this.btnHelpFrom = new LANLALOR.WCL.LanlalorButton();
			this.btnHelpTo = new LANLALOR.WCL.LanlalorButton();
			this.contextHelp = new System.Windows.Forms.ContextMenu();
			this.mnHelpFirst = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelpLast = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.menuItem3 = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelpPlay = new LANLALOR.WCL.LanlalorImageMenuItem();
			this.mnHelpSelect = new LANLALOR.WCL.LanlalorImageMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.nudFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTo)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// nudFrom
			// 
			this.nudFrom.BackColor = System.Drawing.Color.Pink;
			this.nudFrom.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.nudFrom.ForeColor = System.Drawing.Color.Blue;
			this.nudFrom.Location = new System.Drawing.Point(32, 8);
			this.nudFrom.Maximum = new System.Decimal(new int[] {
																   999999,
																   0,
																   0,
																   0});
			this.nudFrom.Minimum = new System.Decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.nudFrom.Name = "nudFrom";
			this.nudFrom.Size = new System.Drawing.Size(88, 22);
			this.nudFrom.TabIndex = 0;
			this.nudFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudFrom.ThousandsSeparator = true;
			this.nudFrom.Value = new System.Decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			// 
			// nudTo
			// 
			this.nudTo.BackColor = System.Drawing.Color.Pink;
			this.nudTo.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.nudTo.ForeColor = System.Drawing.Color.Blue;
			this.nudTo.Location = new System.Drawing.Point(32, 48);
			this.nudTo.Maximum = new System.Decimal(new int[] {
																  999999,
																  0,
																  0,
																  0});
			this.nudTo.Minimum = new System.Decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			this.nudTo.Name = "nudTo";
			this.nudTo.Size = new System.Drawing.Size(88, 22);
			this.nudTo.TabIndex = 1;
			this.nudTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudTo.ThousandsSeparator = true;
			this.nudTo.Value = new System.Decimal(new int[] {
																2,
																0,
																0,
																0});
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(0, 243);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(392, 2);
			this.label1.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.label2.Location = new System.Drawing.Point(120, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "番目から";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.label3.Location = new System.Drawing.Point(120, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(116, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "番目までを再生する";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lsPlayList);
			this.groupBox1.Location = new System.Drawing.Point(5, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 144);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "プレビュー";
			// 
			// lsPlayList
			// 
			this.lsPlayList.BackColor = System.Drawing.Color.Pink;
			this.lsPlayList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lsPlayList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lsPlayList.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.lsPlayList.ForeColor = System.Drawing.Color.Blue;
			this.lsPlayList.ImageList = null;
			this.lsPlayList.IsDrawFocus = false;
			this.lsPlayList.ItemHeight = 12;
			this.lsPlayList.LabelEdit = false;
			this.lsPlayList.LineColor = System.Drawing.Color.DarkBlue;
			this.lsPlayList.Location = new System.Drawing.Point(8, 16);
			this.lsPlayList.Name = "lsPlayList";
			this.lsPlayList.ScrollAlwaysVisible = true;
			this.lsPlayList.SelectBackColor = System.Drawing.Color.DarkRed;
			this.lsPlayList.SelectForeColor = System.Drawing.Color.Yellow;
			this.lsPlayList.Size = new System.Drawing.Size(333, 120);
			this.lsPlayList.StrongBackColor = System.Drawing.Color.HotPink;
			this.lsPlayList.StrongItemColor = System.Drawing.Color.White;
			this.lsPlayList.StrongItemIndex = -10;
			this.lsPlayList.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Angle = 0F;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.Location = new System.Drawing.Point(264, 253);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Angle = 0F;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.Location = new System.Drawing.Point(168, 253);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(88, 24);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnPreview
			// 
			this.btnPreview.Angle = 0F;
			this.btnPreview.EnabledOverColor = true;
			this.btnPreview.EndColor = System.Drawing.Color.HotPink;
			this.btnPreview.ForeColor = System.Drawing.Color.Blue;
			this.btnPreview.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnPreview.Location = new System.Drawing.Point(56, 253);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(88, 24);
			this.btnPreview.StartColor = System.Drawing.Color.Pink;
			this.btnPreview.TabIndex = 8;
			this.btnPreview.Text = "プレビュー(&P)";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// btnHelpFrom
			// 
			this.btnHelpFrom.Angle = 0F;
			this.btnHelpFrom.EnabledOverColor = true;
			this.btnHelpFrom.EndColor = System.Drawing.Color.HotPink;
			this.btnHelpFrom.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.btnHelpFrom.ForeColor = System.Drawing.Color.Blue;
			this.btnHelpFrom.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnHelpFrom.Location = new System.Drawing.Point(8, 8);
			this.btnHelpFrom.Name = "btnHelpFrom";
			this.btnHelpFrom.Size = new System.Drawing.Size(24, 23);
			this.btnHelpFrom.StartColor = System.Drawing.Color.Pink;
			this.btnHelpFrom.TabIndex = 9;
			this.btnHelpFrom.Text = "A";
			this.btnHelpFrom.Click += new System.EventHandler(this.btnHelpFrom_Click);
			// 
			// btnHelpTo
			// 
			this.btnHelpTo.Angle = 0F;
			this.btnHelpTo.EnabledOverColor = true;
			this.btnHelpTo.EndColor = System.Drawing.Color.HotPink;
			this.btnHelpTo.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(128)));
			this.btnHelpTo.ForeColor = System.Drawing.Color.Blue;
			this.btnHelpTo.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnHelpTo.Location = new System.Drawing.Point(8, 48);
			this.btnHelpTo.Name = "btnHelpTo";
			this.btnHelpTo.Size = new System.Drawing.Size(24, 23);
			this.btnHelpTo.StartColor = System.Drawing.Color.Pink;
			this.btnHelpTo.TabIndex = 10;
			this.btnHelpTo.Text = "B";
			this.btnHelpTo.Click += new System.EventHandler(this.btnHelpTo_Click);
			// 
			// contextHelp
			// 
			this.contextHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnHelpFirst,
																						this.mnHelpLast,
																						this.menuItem3,
																						this.mnHelpPlay,
																						this.mnHelpSelect});
			// 
			// mnHelpFirst
			// 
			this.mnHelpFirst.Icon = null;
			this.mnHelpFirst.Image = null;
			this.mnHelpFirst.Index = 0;
			this.mnHelpFirst.OwnerDraw = true;
			this.mnHelpFirst.ShortCutKey = "";
			this.mnHelpFirst.Tag = null;
			this.mnHelpFirst.Text = "プレイリストの最初の項目(&F)";
			this.mnHelpFirst.TopLevel = false;
			this.mnHelpFirst.Click += new System.EventHandler(this.mnHelpFirst_Click);
			// 
			// mnHelpLast
			// 
			this.mnHelpLast.Icon = null;
			this.mnHelpLast.Image = null;
			this.mnHelpLast.Index = 1;
			this.mnHelpLast.OwnerDraw = true;
			this.mnHelpLast.ShortCutKey = "";
			this.mnHelpLast.Tag = null;
			this.mnHelpLast.Text = "プレイリストの最後の項目(&L)";
			this.mnHelpLast.TopLevel = false;
			this.mnHelpLast.Click += new System.EventHandler(this.mnHelpLast_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Icon = null;
			this.menuItem3.Image = null;
			this.menuItem3.Index = 2;
			this.menuItem3.OwnerDraw = true;
			this.menuItem3.ShortCutKey = "";
			this.menuItem3.Tag = null;
			this.menuItem3.Text = "-";
			this.menuItem3.TopLevel = false;
			// 
			// mnHelpPlay
			// 
			this.mnHelpPlay.Icon = null;
			this.mnHelpPlay.Image = null;
			this.mnHelpPlay.Index = 3;
			this.mnHelpPlay.OwnerDraw = true;
			this.mnHelpPlay.ShortCutKey = "";
			this.mnHelpPlay.Tag = null;
			this.mnHelpPlay.Text = "現在再生中の項目(&P)";
			this.mnHelpPlay.TopLevel = false;
			this.mnHelpPlay.Click += new System.EventHandler(this.mnHelpPlay_Click);
			// 
			// mnHelpSelect
			// 
			this.mnHelpSelect.Icon = null;
			this.mnHelpSelect.Image = null;
			this.mnHelpSelect.Index = 4;
			this.mnHelpSelect.OwnerDraw = true;
			this.mnHelpSelect.ShortCutKey = "";
			this.mnHelpSelect.Tag = null;
			this.mnHelpSelect.Text = "現在選択中の項目(&S)";
			this.mnHelpSelect.TopLevel = false;
			this.mnHelpSelect.Click += new System.EventHandler(this.mnHelpSelect_Click);
			// 
			// ABRepeatForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(362, 282);
			this.Controls.Add(this.btnHelpTo);
			this.Controls.Add(this.btnHelpFrom);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nudTo);
			this.Controls.Add(this.nudFrom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ABRepeatForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "A-B間リピート再生設定";
			this.Load += new System.EventHandler(this.ABRepeatForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTo)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// ABRepeatForm_Load
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ABRepeatForm_Load(object sender, EventArgs e)
        {
            // 初期化
            _controller = MediaController.GetController();

            // 初期値
            string repeatRange = _controller.Config.RepeatRange;
            // The saved range has the form written by btnOk_Click, so "3:7" gives A=3 and B=7.
            if (repeatRange != string.Empty)
            {
                // A missing colon, non-numeric text or a value outside 1..999999 throws here, and
                // the catch resets both boxes to 1 even if A was already set.
                try
                {
                    decimal from = Convert.ToDecimal(repeatRange.Split(':')[0]);
                    decimal to = Convert.ToDecimal(repeatRange.Split(':')[1]);

                    nudFrom.Value = from;
                    nudTo.Value = to;
                }
                catch
                {
                    nudFrom.Value = new decimal(1);
                    nudTo.Value = new decimal(1);
                }
            }
            else
            {
                // With no saved range both boxes start at 1, replacing the designer default of 2
                // for B.
                nudFrom.Value = new decimal(1);
                nudTo.Value = new decimal(1);
            }
        }

        /// <summary>
        /// プレビューボタンクリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            // A-B間指定チェック
            int from = Convert.ToInt32(nudFrom.Value);
            int to = Convert.ToInt32(nudTo.Value);
            // Equal values pass, so A=5 and B=5 previews a single item.
            if (from > to)
            {
                MsgBoxManager.ShowWarning(Application.ProductName, "項目番号の指定が不正です。\n\nAに指定する項目番号はBに指定する項目番号よりも小さくなければなりません。");
                return;
            }

            // リストボックスの項目数チェック
            LanlalorColorListBox lb = _controller.PlayListForm.PlayListControl;
            // Only A must exist in the playlist; B may run past its end.
            if (lb.Items.Count < from)
            {
                MsgBoxManager.ShowWarning(Application.ProductName, "現在のプレイリストでは、" + from + "番目の項目がないため、プレビューできません。");
                return;
            }

            // プレビュー表示
            this.Cursor = Cursors.WaitCursor;

            // Shift to 0-based list indices.
            from--;
            to--;
            lsPlayList.BeginUpdate();
            lsPlayList.Items.Clear();
            for (int i = from; i <= to; i++)
            {
                // Stops at the end of the playlist, so with 10 items and A=8, B=12 the preview
                // shows items 8 to 10.
                if (lb.Items.Count <= i) break;

                object item = lb.Items[i];
                lsPlayList.Items.Add(item);
            }
            lsPlayList.EndUpdate();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // A-B間指定チェック
            int from = Convert.ToInt32(nudFrom.Value);
            int to = Convert.ToInt32(nudTo.Value);
            // Unlike Preview, OK checks only the order, so a range beyond the current playlist is
            // saved unchanged.
            if (from > to)
            {
                MsgBoxManager.ShowWarning(Application.ProductName, "項目番号の指定が不正です。\n\nAに指定する項目番号はBに指定する項目番号よりも小さくなければなりません。");
                return;
            }

            // A-B間指定を保存
            _controller.Config.RepeatRange = from.ToString() + ":" + to.ToString();

            // 設定をA-B間リピート再生にする
            _controller.Config.Enabled_AB_Repeat = true;
            // Turn off the other play modes so A-B repeat is the only one active.
            _controller.Config.EnabledLoop = false;
            _controller.Config.EnabledLoopOne = false;
            _controller.Config.EnabledShuffle = false;
            // The player's own loop and shuffle modes are switched off as well, in addition to the
            // config flags.
            _controller.MediaPlayer.settings.setMode("loop", false);
            _controller.MediaPlayer.settings.setMode("shuffle", false);
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Nothing is saved; the button is also the form's CancelButton, so Escape takes this
            // path.
            this.Close();
        }

        /// <summary>
        /// A指定ヘルプボタンクリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnHelpFrom_Click(object sender, System.EventArgs e)
        {
            _selectNud = nudFrom;
            // The menu is attached only for the Show call, placed just below the button, and
            // removed afterwards so the button has no right-click menu otherwise.
            btnHelpFrom.ContextMenu = contextHelp;
            contextHelp.Show(btnHelpFrom, new Point(0, btnHelpFrom.Height));
            btnHelpFrom.ContextMenu = null;
        }

        /// <summary>
        /// B指定ヘルプボタンクリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnHelpTo_Click(object sender, System.EventArgs e)
        {
            // Same as the A button, but the menu writes into B.
            _selectNud = nudTo;
            btnHelpTo.ContextMenu = contextHelp;
            contextHelp.Show(btnHelpTo, new Point(0, btnHelpTo.Height));
            btnHelpTo.ContextMenu = null;
        }

        /// <summary>
        /// プレイリストの最初の項目クリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void mnHelpFirst_Click(object sender, System.EventArgs e)
        {
            _selectNud.Value = new decimal(1);
        }

        /// <summary>
        /// プレイリストの最後の項目クリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void mnHelpLast_Click(object sender, System.EventArgs e)
        {
            LanlalorColorListBox lb = _controller.PlayListForm.PlayListControl;
            // An empty playlist falls back to 1, the boxes' minimum; with 25 items the box gets
            // 25.
            if (lb.Items.Count > 0)
            {
                _selectNud.Value = Convert.ToDecimal(lb.Items.Count);
            }
            else
            {
                _selectNud.Value = new decimal(1);
            }
        }

        /// <summary>
        /// 現在再生されている項目クリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void mnHelpPlay_Click(object sender, System.EventArgs e)
        {
            LanlalorColorListBox lb = _controller.PlayListForm.PlayListControl;
            // A negative StrongItemIndex counts as no current item and gives 1; otherwise the
            // 0-based index is made 1-based, so index 4 gives 5.
            if (lb.StrongItemIndex >= 0)
            {
                _selectNud.Value = Convert.ToDecimal(lb.StrongItemIndex + 1);
            }
            else
            {
                _selectNud.Value = new decimal(1);
            }
        }

        /// <summary>
        /// 現在選択されている項目クリック
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void mnHelpSelect_Click(object sender, System.EventArgs e)
        {
            LanlalorColorListBox lb = _controller.PlayListForm.PlayListControl;
            // SelectedIndex is -1 when nothing is selected, which gives 1; otherwise index 0 gives
            // item 1.
            if (lb.SelectedIndex >= 0)
            {
                _selectNud.Value = Convert.ToDecimal(lb.SelectedIndex + 1);
            }
            else
            {
                _selectNud.Value = new decimal(1);
            }
        }

    }
}
