/*
 * Small borderless popup that picks either a skip interval in seconds or a playback rate and
 * writes it to _controller.Config. The public constructor fills the list for the chosen mode, and
 * Load places the popup next to the owner control inside ControlForm. A double-click or Enter
 * commits the selection. Losing activation closes the popup and hands focus and the context menu
 * back to ControlForm.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using LANLALOR.WCL;
using System.Drawing;

namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// 巻き戻し・早送りの秒数または倍速モードの速度を選択するフォーム
	/// </summary>
	public class ListBoxForm : System.Windows.Forms.Form
	{
		private readonly bool _isModeFast;
		private Control _ownerControl;
		private LANLALOR.WCL.LanlalorColorListBox listBox;
		private System.Windows.Forms.Label lblText;
		/// <summary>
		/// Also copies the caption into lblText, so LoadList's titles appear in the header.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				lblText.Text = value;
				base.Text = value;
			}
		}
		private System.ComponentModel.Container components = null;
		private MediaController _controller = MediaController.GetController();

		/// <summary>
		/// Private, so every instance goes through the public constructor and has its mode and
		/// owner set before LoadList.
		/// </summary>
		private ListBoxForm()
		{
			InitializeComponent();
			LANLALOR.WCL.ColorHelper.SetColor(this, MediaController.GetController().CurrentForeColor, MediaController.GetController().CurrentBackColor);
		}

		public ListBoxForm(bool isModeFast, Control ownerControl)
			: this()
		{
			_isModeFast = isModeFast;
			_ownerControl = ownerControl;
			LoadList();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox = new LANLALOR.WCL.LanlalorColorListBox();
			this.lblText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// listBox
			// 
			this.listBox.BackColor = System.Drawing.Color.Pink;
			this.listBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.listBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listBox.ForeColor = System.Drawing.Color.Blue;
			this.listBox.LineColor = System.Drawing.Color.DarkBlue;
			this.listBox.Location = new System.Drawing.Point(0, 16);
			this.listBox.Name = "listBox";
			this.listBox.ScrollAlwaysVisible = true;
			this.listBox.SelectBackColor = System.Drawing.Color.Red;
			this.listBox.SelectForeColor = System.Drawing.Color.Yellow;
			this.listBox.Size = new System.Drawing.Size(96, 80);
			this.listBox.StrongBackColor = System.Drawing.Color.HotPink;
			this.listBox.StrongItemColor = System.Drawing.Color.White;
			this.listBox.StrongItemIndex = -10;
			this.listBox.TabIndex = 0;
			this.listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox_KeyDown);
			this.listBox.DoubleClick += new System.EventHandler(this.listBox_DoubleClick);
			// 
			// lblText
			// 
			this.lblText.BackColor = System.Drawing.Color.HotPink;
			this.lblText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblText.Font = new System.Drawing.Font("MS UI Gothic", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblText.ForeColor = System.Drawing.Color.White;
			this.lblText.Location = new System.Drawing.Point(0, 0);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(96, 16);
			this.lblText.TabIndex = 1;
			this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ListBoxForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(96, 96);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.listBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ListBoxForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ListBoxForm";
			this.Load += new System.EventHandler(this.ListBoxForm_Load);
			this.Deactivate += new System.EventHandler(this.ListBoxForm_Deactivate);
			this.ResumeLayout(false);

		}
		#endregion

		private void LoadList()
		{
			ArrayList ctList = new ArrayList();
			object selectedValue = null;

			if (_isModeFast)
			{
				// Seconds mode lists the doubles 5 to 300 in steps of 5, 60 values. These are
				// boxed doubles, so the double-click handler casts them back.
				for (double i = 5; i <= 300; i+= 5)
				{
					ctList.Add(i);
				}
				this.Text = "巻き戻し・早送りの秒数";
				selectedValue = _controller.Config.ForwardTime;
			}
			else
			{
				// Rate items are strings. "f" gives two decimals and the last one is dropped, so
				// 0.1 becomes "0.10" and then "0.1". The current rate is formatted the same way so
				// the two can match as strings.
				for (double i = 0.1; i < 4.1; i += 0.1)
				{
					string rate = i.ToString("f");
					ctList.Add(rate.Remove(rate.Length - 1, 1));
				}
				this.Text = "倍速モードの速度";
				string selectedRate = _controller.Config.ForwardRate.ToString("f");
				selectedValue = selectedRate.Remove(selectedRate.Length - 1, 1);
			}

			listBox.DataSource = ctList;
			listBox.SelectedItem = selectedValue;
		}

		private void AssignLocation()
		{
			int scHeight = Screen.PrimaryScreen.WorkingArea.Height;
			// Example: ControlForm.Top 500, owner Top 20 and Height 30 give 550. With a form
			// height of 96 and a working area height of 600, 646 exceeds 600, so the popup opens
			// above at 424.
			int val = _controller.ControlForm.Top + _ownerControl.Top + _ownerControl.Height;
			if (val + this.Height > scHeight)
			{
				this.Top = _controller.ControlForm.Top + _ownerControl.Top - this.Height;
			}
			else
			{
				this.Top = val;
			}

			// Right-aligns the popup with ControlForm's right edge.
			this.Left = _controller.ControlForm.Left + _controller.ControlForm.Width - this.Width;

		}

		private void ListBoxForm_Deactivate(object sender, System.EventArgs e)
		{
			// Also the commit path after a selection. It restores MainForm's context menu on
			// ControlForm before closing.
			_controller.ControlForm.Activate();
			_controller.ControlForm.ContextMenu = _controller.MainForm.contextMenu;
			this.Close();
		}

		private void listBox_DoubleClick(object sender, System.EventArgs e)
		{
			if (_isModeFast)
			{
				_controller.Config.ForwardTime = (double)listBox.SelectedItem;
			}
			else
			{
				// Rate items are strings, so they are parsed back to double.
				_controller.Config.ForwardRate = double.Parse((string)listBox.SelectedItem);
			}
			ListBoxForm_Deactivate(sender, e);
		}

		private void listBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter reuses the double-click commit.
				listBox_DoubleClick(sender, EventArgs.Empty);
			}
		}

		private void ListBoxForm_Load(object sender, System.EventArgs e)
		{
			AssignLocation();
		}
	}
}
