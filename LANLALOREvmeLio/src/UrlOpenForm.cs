/*
 * Dialog that takes a path or URL from an editable combo box and hands it to the player. A local
 * file ending in .HPL is loaded as a playlist, any other existing file is opened through the
 * control form after playback stops, and any other text goes straight to the player's URL. The
 * text then joins the shared history list, which the combo box shows and the clear button empties.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using LANLALOR.WCL;

	/// <summary>
	/// URLを開くフォームのクラスです。
	/// </summary>
	public class UrlOpenForm : System.Windows.Forms.Form
	{
		private LanlalorFlatComboBox cbUrl;
		private LanlalorButton btnOk;
		private LanlalorButton btnCancel;
		private LanlalorButton btnDelList;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private MediaController _controller = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UrlOpenForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			this.InitializeComponent();

            _controller = MediaController.GetController();
			ColorHelper.SetColor(this,MediaController.GetController().CurrentForeColor,MediaController.GetController().CurrentBackColor);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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
			this.cbUrl = new LANLALOR.WCL.LanlalorFlatComboBox();
			this.btnOk = new LANLALOR.WCL.LanlalorButton();
			this.btnCancel = new LANLALOR.WCL.LanlalorButton();
			this.btnDelList = new LANLALOR.WCL.LanlalorButton();
			this.SuspendLayout();
			// 
			// cbUrl
			// 
			this.cbUrl.BackColor = System.Drawing.Color.Pink;
			this.cbUrl.EnabledAutoComplete = true;
			this.cbUrl.ForeColor = System.Drawing.Color.Blue;
			this.cbUrl.ItemHeight = 12;
			this.cbUrl.Location = new System.Drawing.Point(8, 8);
			this.cbUrl.MaxDropDownItems = 10;
			this.cbUrl.Name = "cbUrl";
			this.cbUrl.Size = new System.Drawing.Size(336, 20);
			this.cbUrl.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Angle = 0F;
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
			this.btnCancel.Angle = 0F;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.EnabledOverColor = true;
			this.btnCancel.EndColor = System.Drawing.Color.HotPink;
			this.btnCancel.ForeColor = System.Drawing.Color.Blue;
			this.btnCancel.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnCancel.Location = new System.Drawing.Point(272, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.StartColor = System.Drawing.Color.Pink;
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnDelList
			// 
			this.btnDelList.Angle = 0F;
			this.btnDelList.EnabledOverColor = true;
			this.btnDelList.EndColor = System.Drawing.Color.HotPink;
			this.btnDelList.ForeColor = System.Drawing.Color.Blue;
			this.btnDelList.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			this.btnDelList.Location = new System.Drawing.Point(8, 40);
			this.btnDelList.Name = "btnDelList";
			this.btnDelList.Size = new System.Drawing.Size(88, 25);
			this.btnDelList.StartColor = System.Drawing.Color.Pink;
			this.btnDelList.TabIndex = 3;
			this.btnDelList.Text = "リストの消去(&L)";
			this.btnDelList.Click += new System.EventHandler(this.btnDelList_Click);
			// 
			// UrlOpenForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Pink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(354, 74);
			this.Controls.Add(this.btnDelList);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cbUrl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UrlOpenForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "URLを開く";
			this.Load += new System.EventHandler(this.UrlOpenForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void UrlOpenForm_Load(object sender, System.EventArgs e)
		{
            // This is the configuration's own list object, so binding it shows the live history;
            // an empty history leaves the combo box unbound.
            ArrayList urlList = _controller.Config.FileHistoryList;
            if (urlList.Count > 0)
            {
                cbUrl.DataSource = urlList;
            }

		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			string url = cbUrl.Text;
			if( url == null || url == string.Empty )
			{
				MessageBox.Show("URLが入力されておりません。","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.Cursor = Cursors.Default;
				return;
			}

			// File.Exists is false both for web addresses and for local paths that do not exist,
			// so both end up in the URL branch.
			if( System.IO.File.Exists(url) )
			{
				// URLがファイルの場合
				System.IO.FileInfo fi = new System.IO.FileInfo(url);
				if( fi.Extension.ToUpper() == ".HPL" )
				{
					MediaHelper.LoadLanlalorMediaPlaylist(url);
				}
				else
				{
                    _controller.ControlForm.Stop();
                    _controller.ControlForm.FileOpenWithSetDirectory(url);
				}
			}
			else
			{
				// Errors from setting the URL are discarded, so the history update below still
				// runs.
				try
				{
					// URLが直接指定した場合
					_controller.MediaPlayer.URL = url;
				}
				catch( Exception )
				{
				}
			}

            ArrayList aURL = _controller.Config.FileHistoryList;
			// A new entry goes to the front; text already in the history keeps its place.
			if( ! aURL.Contains(url) )
			{
				// 新しい履歴
				aURL.Insert(0,url);
			}
			// At most one entry is added per click, so removing the oldest item (index 10) brings
			// eleven entries back to ten.
			if( aURL.Count > 10 )
			{
				aURL.RemoveAt(10);
			}

			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        private void btnDelList_Click(object sender, EventArgs e)
        {
            // The binding is dropped first so the combo box no longer refers to the list that is
            // about to be emptied.
            cbUrl.DataSource = null;
            _controller.Config.FileHistoryList.Clear();
        }
	}
}
