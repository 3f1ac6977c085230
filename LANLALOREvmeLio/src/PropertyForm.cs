/*
 * Read-only dialog listing a media item's details as name/value rows. The constructor takes title,
 * artist and album from the media object and formats the duration. It adds size and last-write
 * time only when sourceURL names an existing file.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using LANLALOR.Utility;
	using LANLALOR.WCL;
	using WMPLib;

	/// <summary>
	/// メディアのプロパティ（タイトル、アーティスト、アルバム、再生時間、パス、ファイルのサイズと日時）を表示するフォーム
	/// </summary>
	public class PropertyForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Attribute names passed to getItemInfo for the artist and album rows.
		/// </summary>
		private const string KEY_AUTHOR = "Author";
		private const string KEY_ALBUM = "WM/AlbumTitle";

		private ListView lvProperty;
		private LanlalorButton btnOk;

		/// <summary>
		/// 再生中のメディアのプロパティを表示する
		/// </summary>
		public PropertyForm() : this(MediaController.GetController().MediaPlayer.currentMedia)
		{
		}

		/// <summary>
		/// 指定したメディアのプロパティを表示する
		/// </summary>
		/// <param name="media">メディア</param>
		public PropertyForm(IWMPMedia media)
		{
			this.InitializeComponent();
			ColorHelper.SetColor(this, MediaController.GetController().CurrentForeColor, MediaController.GetController().CurrentBackColor);
			this.Text = media.name + " のプロパティ";
			AddProperty("タイトル", media.name);
			AddProperty("アーティスト", media.getItemInfo(KEY_AUTHOR));
			AddProperty("アルバム", media.getItemInfo(KEY_ALBUM));
			// duration is in fractional seconds and the cast truncates; for example, 185.7 becomes
			// 185, shown as 0:03:05.
			AddProperty("再生時間", DateTimeUtility.GetTimeString((int)media.duration));
			AddProperty("パス", media.sourceURL);
			// Streams and missing files get no size or date rows, and a zero-byte file gets an
			// empty size value because GetTotalSizeString returns empty for 0.
			if (File.Exists(media.sourceURL))
			{
				FileInfo info = new FileInfo(media.sourceURL);
				AddProperty("サイズ", FileUtility.GetTotalSizeString(info.Length));
				AddProperty("更新日時", info.LastWriteTime.ToString("yyyy/MM/dd H:mm:ss"));
			}
		}

		private void AddProperty(string name, string value)
		{
			this.lvProperty.Items.Add(new ListViewItem(new string[] { name, value }));
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lvProperty = new System.Windows.Forms.ListView();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.SuspendLayout();
			//
			// lvProperty
			//
			this.lvProperty.Columns.Add("項目", 90, HorizontalAlignment.Left);
			this.lvProperty.Columns.Add("値", 260, HorizontalAlignment.Left);
			this.lvProperty.FullRowSelect = true;
			this.lvProperty.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvProperty.Location = new System.Drawing.Point(8, 8);
			this.lvProperty.Name = "lvProperty";
			this.lvProperty.Size = new System.Drawing.Size(360, 150);
			this.lvProperty.TabIndex = 0;
			this.lvProperty.View = System.Windows.Forms.View.Details;
			//
			// btnOk
			//
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.EnabledOverColor = true;
			this.btnOk.EndColor = System.Drawing.Color.HotPink;
			this.btnOk.ForeColor = System.Drawing.Color.Blue;
			this.btnOk.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnOk.Location = new System.Drawing.Point(293, 166);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.StartColor = System.Drawing.Color.Pink;
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			//
			// PropertyForm
			//
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(376, 199);
			this.Controls.Add(this.lvProperty);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertyForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
