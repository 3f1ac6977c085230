/*
 * Defines the player commands, each a small object with one Execute method, which the factories
 * build from keys or mouse gestures. The base constructor gets the controller from
 * MediaController.GetController() and copies its player and three forms into protected fields. The
 * references are therefore read when a command is created, not when Execute runs. Most subclasses
 * forward to one form method, click a playlist menu item, or show a modal dialog.
 */
using System ;
using System.Windows.Forms ;
using LANLALOR.Utility;

namespace LANLALOR.EvmeLio {

	/// <summary>
	/// キーコマンド インターフェース実装抽象規定クラス
	/// </summary>
	public abstract class KeyCommandBase : IKeyCommand{

		/// <summary>
		/// The controller from which the other fields are copied; commands that need MainForm or
		/// the controller's show methods use it directly.
		/// </summary>
		protected MediaController _controller;
		protected AxWMPLib.AxWindowsMediaPlayer _mediaPlayer;
		protected ControlForm _controlForm;
		protected PlayListForm _playListForm;
		protected DisplayForm _dispForm;

		public abstract void Execute();//コマンド実行メソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public KeyCommandBase(){
			this._controller = MediaController.GetController();
			this._mediaPlayer = _controller.MediaPlayer;
			this._controlForm = _controller.ControlForm;
			this._playListForm = _controller.PlayListForm;
			this._dispForm = _controller.DisplayForm;
		}
	}

	/// <summary>
	/// 何もしないコマンド
	/// </summary>
	public class IgnoreCommand : KeyCommandBase {
		/// <summary>
		/// The factories return this for unmapped keys and gestures, so callers can always call
		/// Execute without a null check.
		/// </summary>
		public override void Execute(){}
	}

	/// <summary>
	/// ファイルを開くコマンド
	/// </summary>
	public class FileOpenCommand : KeyCommandBase {
		public override void Execute(){
			this._controlForm.FileOpen();//ファイルを開く
		}
	}

	/// <summary>
	/// URLを開くコマンド
	/// </summary>
	public class UrlOpenCommand : KeyCommandBase {
		public override void Execute(){

			UrlOpenForm frm = new UrlOpenForm();//URLを開く

			// The dialog is an owned form of the main form only while it is shown, and is removed
			// from the main form before it is disposed.
			this._controller.MainForm.AddOwnedForm( frm );
			if(this._dispForm.IsFullScreen)
				frm.TopMost = true; //フルスクリーン時だとダイアログ開かないため

			// ShowDialog blocks until the dialog closes, so removing the owned form and Dispose
			// run only after the user is done.
			frm.ShowDialog();
			this._controller.MainForm.RemoveOwnedForm( frm );
			frm.Dispose();

		}
	}

	/// <summary>
	/// 再生コマンド
	/// </summary>
	public class PlayCommand : KeyCommandBase {
		public override void Execute(){
			this._controlForm.Play(); //再生
		}
	}

	/// <summary>
	/// 停止コマンド
	/// </summary>
	public class StopCommand : KeyCommandBase {
		public override void Execute(){
			this._controlForm.Stop(); //停止
		}
	}

	/// <summary>
	/// 一時停止コマンド
	/// </summary>
	public class PauseCommand : KeyCommandBase {
		public override void Execute(){
			this._controlForm.Pause(); //一時停止
		}
	}

	/// <summary>
	/// 次の曲コマンド
	/// </summary>
	public class NextCommand : KeyCommandBase {
		public override void Execute(){
			this._controlForm.Next();//次の曲
		}
	}

	/// <summary>
	/// 前の曲コマンド
	/// </summary>
	public class BackCommand : KeyCommandBase {
		public override void Execute(){
			this._controlForm.Previous();//前の曲
		}
	}

	/// <summary>
	/// 検索コマンド
	/// </summary>
	public class SearchCommand : KeyCommandBase {
		public override void Execute(){

			SearchForm frm = new SearchForm();//検索

			// Unlike the URL dialog, this tests the display's TopMost rather than IsFullScreen,
			// and the dialog is not made an owned form.
			if(this._dispForm.TopMost)
				frm.TopMost = true;//フルスクリーン時のプレイヤー検索だとダイアログ開かないため

			frm.ShowDialog();
			frm.Dispose();
		}
	}

	/// <summary>
	/// ファイルコピーコマンド
	/// </summary>
	public class FileClipCopyCommand : KeyCommandBase {
		public override void Execute(){
			// PerformClick raises the menu item's Click event, so this behaves exactly like
			// choosing that entry in the playlist menu; the other file commands below work the
			// same way.
			this._playListForm.mnFileCopyFile.PerformClick();//ファイルコピー
		}
	}

	/// <summary>
	/// ファイルコピー（追加）コマンド
	/// </summary>
	public class FileClipCopyAddCommand : KeyCommandBase {
		public override void Execute(){
			this._playListForm.mnFileCopyFileAdd.PerformClick();//ファイルコピー（追加）
		}
	}

	/// <summary>
	/// ファイルプロパティコマンド
	/// </summary>
	public class FilePropertyCommand : KeyCommandBase {
		public override void Execute(){
			this._playListForm.mnFileProperty.PerformClick();//ファイルプロパティ
		}
	}

	/// <summary>
	/// ファイル移動コマンド
	/// </summary>
	public class FileMoveCommand : KeyCommandBase {
		public override void Execute(){
			this._playListForm.mnFileMove.PerformClick();//移動
		}
	}

	/// <summary>
	/// ファイル名変更コマンド
	/// </summary>
	public class FileRenameCommand : KeyCommandBase {
		public override void Execute(){
			this._playListForm.mnFileRename.PerformClick();//ファイル名変更
		}
	}

	/// <summary>
	/// ファイル削除コマンド
	/// </summary>
	public class FileRemoveCommand : KeyCommandBase {
		public override void Execute(){
			this._playListForm.mnFileDelFile.PerformClick();//ファイル削除
		}
	}

	/// <summary>
	/// プレイリスト移動コマンド（上）
	/// </summary>
	public class PlayListMoveUpCommand : KeyCommandBase {
		public override void Execute(){
			this._playListForm.ItemMoveUp();//上に移動
		}
	}

	/// <summary>
	/// プレイリスト移動コマンド（下）
	/// </summary>
	public class PlayListMoveDownCommand : KeyCommandBase {
		public override void Execute(){
			this._playListForm.ItemMoveDown();//下に移動
		}
	}

	/// <summary>
	/// ヘルプ表示コマンド
	/// </summary>
	public class HelpCommand : KeyCommandBase {
		public override void Execute(){
			try {
				// Opens the help file through the shell; any failure, such as a missing file, is
				// swallowed without logging.
				System.Diagnostics.Process.Start(ViewConst.HELP_FILE);//ヘルプ表示
			} catch( Exception ) {}
		}
	}

	/// <summary>
	/// 早戻しコマンド
	/// </summary>
	public class FastPreviousCommand : KeyCommandBase {
		public override void Execute(){
			this._controlForm.FastPrevious();//早戻し
		}
	}

	/// <summary>
	/// 早送りコマンド
	/// </summary>
	public class FastForwardCommand : KeyCommandBase {
		public override void Execute(){
			this._controlForm.FastForward();//早送り
		}
	}

	/// <summary>
	/// プレイリスト更新コマンド
	/// </summary>
	public class RefreshPlaylistCommand : KeyCommandBase {
		public override void Execute(){
			// 非同期でリスト項目作成
			MethodInvoker mi = new MethodInvoker(this._controller.SetPlayList);
			// BeginInvoke runs SetPlayList on a thread-pool thread and returns at once, so the
			// list is rebuilt off the UI thread; EndInvoke is never called, so an exception thrown
			// there is not seen here.
			mi.BeginInvoke(null,null);
		}
	}

	/// <summary>
	/// フルスクリーンコマンド
	/// </summary>
	public class FullScreenCommand : KeyCommandBase {
		public override void Execute(){
			// The toggle applies only while the display form is shown; when the form is hidden,
			// the key does nothing.
			if(this._dispForm.IsShow)
				this._dispForm.IsFullScreen = !this._dispForm.IsFullScreen; //フルスクリーン切り替え
		}
	}


	/// <summary>
	/// 表示切替コマンド（ディスプレイ）
	/// </summary>
	public class ShowChangeDisplayCommand : KeyCommandBase {
		public override void Execute(){

			// Hiding goes through the form's own FormHide, while showing goes through the
			// controller's DisplayShow; the playlist toggle below follows the same pattern.
			if(this._controller.DisplayForm.IsShow)
				this._controller.DisplayForm.FormHide();
			else
				this._controller.DisplayShow();

		}

	}

	/// <summary>
	/// 表示切替コマンド（プレイリスト）
	/// </summary>
	public class ShowChangePlaylistCommand : KeyCommandBase {
		public override void Execute(){
		
			if(this._controller.PlayListForm.IsShow)
				this._controller.PlayListForm.FormHide();
			else
				this._controller.PlayListShow();

		}

	}

	/// <summary>
	/// フルスクリーン解除コマンド
	/// </summary>
	public class FullScreenExitCommand : KeyCommandBase {
		public override void Execute(){
			// This only leaves full screen and never enters it, unlike FullScreenCommand, which
			// toggles.
			if(this._dispForm.IsShow && this._dispForm.IsFullScreen)
				this._dispForm.IsFullScreen = false; //フルスクリーン解除	
		}
	}

	/// <summary>
	/// アプリケーション終了コマンド
	/// </summary>
	public class ExitCommand : KeyCommandBase {
		public override void Execute(){
			// The application exits by disposing the controller.
			this._controller.Dispose(); //アプリケーション終了
		}
	}
}
