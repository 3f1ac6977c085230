using System;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	/// パスを入力するテキストボックス。
	/// ダブルクリックすると有効なダイアログ（ファイルまたはフォルダ）を開き、選んだパスをTextに書き込む。
	/// </summary>
	public class LanlalorFileSystemTextBox : LanlalorTextBox
	{
		private bool _enabledOpenFileDialog = false;
		private bool _enabledOpenFolderDialog = false;
		private OpenFileDialog _openFileDialog = null;
		private FolderBrowserDialog _folderBrowserDialog = null;

		public bool EnabledOpenFileDialog
		{
			get { return _enabledOpenFileDialog; }
			set { _enabledOpenFileDialog = value; }
		}

		public bool EnabledOpenFolderDialog
		{
			get { return _enabledOpenFolderDialog; }
			set { _enabledOpenFolderDialog = value; }
		}

		public OpenFileDialog OpenFileDialog
		{
			get { return _openFileDialog; }
			set { _openFileDialog = value; }
		}

		public FolderBrowserDialog FolderBrowserDialog
		{
			get { return _folderBrowserDialog; }
			set { _folderBrowserDialog = value; }
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (_enabledOpenFolderDialog && _folderBrowserDialog != null)
			{
				_folderBrowserDialog.SelectedPath = this.Text;
				if (_folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				{
					this.Text = _folderBrowserDialog.SelectedPath;
				}
			}
			else if (_enabledOpenFileDialog && _openFileDialog != null)
			{
				_openFileDialog.FileName = this.Text;
				if (_openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					this.Text = _openFileDialog.FileName;
				}
			}
		}
	}
}
