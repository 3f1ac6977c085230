/*
 * Dialog that renames the file behind a playlist item through FileSvc.RenameMedia, pre-filled with
 * the current file name including its extension.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using LANLALOR.WCL;
	using WMPLib;

	/// <summary>
	/// プレイリストの項目のファイル名を変更するフォーム
	/// </summary>
	public class RenameForm : System.Windows.Forms.Form
	{
		private Label lblName;
		private LanlalorTextBox txtName;
		private LanlalorButton btnOk;
		private LanlalorButton btnCancel;
		private IWMPMedia _media;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="media">名前を変更するメディア</param>
		public RenameForm(IWMPMedia media)
		{
			this.InitializeComponent();
			ColorHelper.SetColor(this, MediaController.GetController().CurrentForeColor, MediaController.GetController().CurrentBackColor);
			_media = media;
			this.txtName.Text = Path.GetFileName(media.sourceURL);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string newName = this.txtName.Text.Trim();
			// An empty or unchanged name is not an error: the dialog still closes with OK, but
			// nothing is renamed.
			if (newName != string.Empty && newName != Path.GetFileName(_media.sourceURL))
			{
				MediaController.GetController().FileSvc.RenameMedia(_media, newName);
				// Runs after the rename so the selected playlist row is redrawn with the new name.
				MediaController.GetController().PlayListForm.UpdateSelectItemText();
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new LANLALOR.WCL.LanlalorTextBox();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.SuspendLayout();
			//
			// lblName
			//
			this.lblName.Location = new System.Drawing.Point(8, 12);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(80, 16);
			this.lblName.Text = "新しい名前";
			//
			// txtName
			//
			this.txtName.Location = new System.Drawing.Point(88, 10);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(256, 19);
			this.txtName.TabIndex = 0;
			//
			// btnOk
			//
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.Location = new System.Drawing.Point(184, 40);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.Location = new System.Drawing.Point(269, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル(&C)";
			//
			// RenameForm
			//
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 73);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "名前の変更";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
