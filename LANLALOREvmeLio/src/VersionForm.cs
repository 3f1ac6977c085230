/*
 * About dialog: on load it writes the product version into the bold label, the link label opens
 * its own text through the shell, and OK closes the form.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using LANLALOR.WCL;

	/// <summary>
	/// VersionForm の概要の説明です。
	/// </summary>
	public class VersionForm : System.Windows.Forms.Form
	{
		private LanlalorButton btnOk;
		private System.Windows.Forms.GroupBox gbCopyright;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.LinkLabel linkWeb;
		private System.Windows.Forms.GroupBox gbVersion;
		private System.Windows.Forms.Label lblVersion;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public VersionForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.gbCopyright = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.linkWeb = new System.Windows.Forms.LinkLabel();
			this.gbVersion = new System.Windows.Forms.GroupBox();
			this.lblVersion = new System.Windows.Forms.Label();
			this.gbCopyright.SuspendLayout();
			this.gbVersion.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Angle = 0F;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.Location = new System.Drawing.Point(240, 181);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 14;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbCopyright
			// 
			this.gbCopyright.Controls.Add(this.label8);
			this.gbCopyright.Controls.Add(this.label7);
			this.gbCopyright.Controls.Add(this.label6);
			this.gbCopyright.Controls.Add(this.linkWeb);
			this.gbCopyright.Location = new System.Drawing.Point(8, 64);
			this.gbCopyright.Name = "gbCopyright";
			this.gbCopyright.Size = new System.Drawing.Size(312, 104);
			this.gbCopyright.TabIndex = 16;
			this.gbCopyright.TabStop = false;
			this.gbCopyright.Text = "著作権";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 64);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 16);
			this.label8.TabIndex = 16;
			this.label8.Text = "HINAプロジェクトWeb";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(288, 16);
			this.label7.TabIndex = 15;
			this.label7.Text = "LANLALOR Project by Team Sample\'S. All rights reserved.";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label6.Location = new System.Drawing.Point(8, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(126, 15);
			this.label6.TabIndex = 14;
			this.label6.Text = "Copyright(C)2004-2007";
			// 
			// linkWeb
			// 
			this.linkWeb.Location = new System.Drawing.Point(8, 80);
			this.linkWeb.Name = "linkWeb";
			this.linkWeb.Size = new System.Drawing.Size(184, 16);
			this.linkWeb.TabIndex = 13;
			this.linkWeb.TabStop = true;
			this.linkWeb.Text = "http://www.player-project.example/";
			this.linkWeb.VisitedLinkColor = System.Drawing.Color.Blue;
			this.linkWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWeb_LinkClicked);
			// 
			// gbVersion
			// 
			this.gbVersion.Controls.Add(this.lblVersion);
			this.gbVersion.Location = new System.Drawing.Point(8, 8);
			this.gbVersion.Name = "gbVersion";
			this.gbVersion.Size = new System.Drawing.Size(312, 40);
			this.gbVersion.TabIndex = 15;
			this.gbVersion.TabStop = false;
			this.gbVersion.Text = "バージョン情報";
			// 
			// lblVersion
			// 
			this.lblVersion.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblVersion.Location = new System.Drawing.Point(8, 16);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(288, 16);
			this.lblVersion.TabIndex = 0;
			// 
			// VersionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.ClientSize = new System.Drawing.Size(330, 210);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.gbCopyright);
			this.Controls.Add(this.gbVersion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "VersionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.Load += new System.EventHandler(this.VersionForm_Load);
			this.gbCopyright.ResumeLayout(false);
			this.gbVersion.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void VersionForm_Load(object sender, System.EventArgs e)
		{
			// Application.ProductVersion is read from the entry assembly's version attributes, so
			// the label follows the build's version.
			lblVersion.Text = "EvmeLio " + Application.ProductVersion;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void linkWeb_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Process.Start on an address string lets the shell open it in the default browser;
			// the target is whatever text the label holds, so editing linkWeb.Text changes where
			// it goes.
			System.Diagnostics.Process.Start(linkWeb.Text);
		}
	}
}
