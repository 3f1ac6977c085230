using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// メッセージボックス表示クラス
	/// </summary>
	public class MsgBoxManager
	{
		private MsgBoxManager(){}

		/// <summary>
		/// エラーメッセージを表示する
		/// </summary>
		/// <param name="caption">キャプション</param>
		/// <param name="text">メッセージ</param>
		public static void ShowError(string caption, string text)
		{
			MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// 警告メッセージを表示する
		/// </summary>
		/// <param name="caption">キャプション</param>
		/// <param name="text">メッセージ</param>
		public static void ShowWarning(string caption, string text)
		{
			MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// 確認メッセージ（はい/いいえ）を表示する
		/// </summary>
		/// <param name="caption">キャプション</param>
		/// <param name="text">メッセージ</param>
		/// <returns>選択結果</returns>
		public static DialogResult ShowQuestion(string caption, string text)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>
		/// 確認メッセージ（はい/いいえ、既定はいいえ）を表示する
		/// </summary>
		/// <param name="caption">キャプション</param>
		/// <param name="text">メッセージ</param>
		/// <returns>選択結果</returns>
		public static DialogResult ShowQuestionDefaultNo(string caption, string text)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
		}
	}
}
