/*
 * Dialog showing a video file's path and the codec name reported by Codec.CodecAnalyzer, coloured
 * with the controller's current colours; an empty codec result is shown as 不明.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using LANLALOR.WCL;

	/// <summary>
	/// 動画ファイルのコーデック情報を表示するフォーム
	/// </summary>
	public class CodecInfoForm : System.Windows.Forms.Form
	{
		private Label lblFile;
		private Label lblCodec;
		private LanlalorButton btnOk;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="path">動画ファイルのパス</param>
		public CodecInfoForm(string path)
		{
			this.InitializeComponent();
			ColorHelper.SetColor(this, MediaController.GetController().CurrentForeColor, MediaController.GetController().CurrentBackColor);
			this.lblFile.Text = "ファイル：" + path;
			string codec = Codec.CodecAnalyzer.GetCodecInfo(path);
			this.lblCodec.Text = "コーデック：" + (codec == string.Empty ? "不明" : codec);
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lblFile = new System.Windows.Forms.Label();
			this.lblCodec = new System.Windows.Forms.Label();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.SuspendLayout();
			//
			// lblFile
			//
			this.lblFile.AutoEllipsis = true;
			this.lblFile.Location = new System.Drawing.Point(8, 8);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(336, 16);
			//
			// lblCodec
			//
			this.lblCodec.Location = new System.Drawing.Point(8, 32);
			this.lblCodec.Name = "lblCodec";
			this.lblCodec.Size = new System.Drawing.Size(336, 16);
			//
			// btnOk
			//
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.Location = new System.Drawing.Point(269, 56);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			//
			// CodecInfoForm
			//
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(352, 89);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.lblCodec);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CodecInfoForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "コーデック情報";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// OK is both the accept and the cancel button, so Enter and Esc both end up here, and
		/// Close also covers the form being shown modeless.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
