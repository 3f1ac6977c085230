/*
 * Maps a key event or a sequence of mouse-gesture directions to a new command object. Both
 * factories have private constructors and expose only a static Create method. Each call builds a
 * fresh command, whose constructor reads the controller's current state. Input that matches
 * nothing yields IgnoreCommand, so Create never returns null.
 */
using System.Collections;
using System.Windows.Forms;
using LANLALOR.Utility;

namespace LANLALOR.EvmeLio {
	/// <summary>
	/// キーコマンドを生成するのファクトリクラス
	/// </summary>
	public class KeyCommandFactory {
		private KeyCommandFactory() {}

		/// <summary>
		/// キーから
		/// 対応するコマンド生成
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public static IKeyCommand Create( KeyEventArgs e ){

			IKeyCommand cmd = null;


			// Checks run top to bottom and the first match wins. Control is tested but Shift and
			// Alt are not: for Ctrl+Shift+O, e.Control is true and KeyCode is O, so a
			// FileOpenCommand is created.
			if(e.Control && e.KeyCode == Keys.O ) {
				cmd = new FileOpenCommand(); //ファイルを開く
			} else if( e.Control && e.KeyCode == Keys.U ){
				cmd = new UrlOpenCommand(); //URLを開く
			} else if( e.Control && e.KeyCode == Keys.P ) {
				cmd = new PlayCommand(); //再生
			} else if( e.Control && e.KeyCode == Keys.S ) {
				cmd = new StopCommand(); //停止
			} else if( e.Control && e.KeyCode == Keys.A ) {
				cmd = new PauseCommand(); //一時停止
			} else if( e.Control && e.KeyCode == Keys.N ) {
				cmd = new NextCommand(); //次の曲
			} else if( e.Control && e.KeyCode == Keys.B ) {
				cmd = new BackCommand(); //前の曲
			} else if( e.Control && e.KeyCode == Keys.F ) {
				cmd = new SearchCommand(); //検索
			} else if( e.Control && e.KeyCode == Keys.C ) {
				cmd = new FileClipCopyCommand(); //ファイルコピー
			} else if( e.Control && e.KeyCode == Keys.D ) {
				cmd = new FileClipCopyAddCommand(); //ファイルコピー（複数）
			} else if( e.Control && e.KeyCode == Keys.R ) {
				cmd = new FileRenameCommand(); //ファイル名変更
			} else if( e.Alt && e.KeyCode == Keys.Enter ) {
				cmd = new FilePropertyCommand(); //プロパティ
			} else if( e.Control && e.KeyCode == Keys.M ) {
				cmd = new FileMoveCommand(); //ファイル移動
			} else if( e.Control && e.KeyCode == Keys.Delete ) {
				cmd = new FileRemoveCommand(); //ファイル削除
			} else if( e.Control && e.KeyCode == Keys.Up ) {
				cmd = new PlayListMoveUpCommand(); //プレイリスト移動
			} else if( e.Control && e.KeyCode == Keys.Down ) {
				cmd = new PlayListMoveDownCommand(); //プレイリスト移動
			} else if( e.KeyCode == Keys.F1 ) {
				cmd = new HelpCommand(); //ヘルプ
			} else if( e.KeyCode == Keys.F2 ) {
				cmd = new FastPreviousCommand(); //早戻し
			} else if( e.KeyCode == Keys.F3 ) {
				cmd = new FastForwardCommand(); //早送り
			} else if( e.KeyCode == Keys.F4 ) {
				cmd = new RefreshPlaylistCommand(); //プレイリスト更新
			} else if( e.KeyCode == Keys.F5 ) {
				cmd = new FullScreenCommand(); //フルスクリーン
			} else if( e.KeyCode == Keys.F6 ) {
				cmd = new ShowChangeDisplayCommand();
			} else if( e.KeyCode == Keys.F7 ) {
				cmd = new ShowChangePlaylistCommand();
			} else if( e.KeyCode == Keys.Escape ) {
				cmd = new FullScreenExitCommand();//全画面解除
			} else {
				//何もしない
				cmd = new IgnoreCommand();
			}

			return cmd;

		}
	}

	/// <summary>
	/// マウスジェスチャー用キーコマンド生成ファクトリクラス
	/// </summary>
	public class GesCommandFactory {
		private GesCommandFactory() {}

		/// <summary>
		/// 入力ジェスチャー情報から
		/// 対応するコマンド生成
		/// </summary>
		/// <param name="gestureList">入力ジェスチャー情報</param>
		/// <returns>キーコマンド</returns>
		public static IKeyCommand Create( IList gestureList ){

			// Starting with IgnoreCommand means that list lengths other than one to three, and
			// unmatched direction combinations, produce a command that does nothing.
			IKeyCommand cmd = new IgnoreCommand(); //はじめは何もしない

			//ジェスチャー一つの場合
			if( gestureList.Count == 1 ){

				//入力ジェスチャー
				MouseDirectType gesture = (MouseDirectType)gestureList[0];
				if( gesture == MouseDirectType.UL ){
					cmd = new PauseCommand(); //一時停止
				} else if( gesture == MouseDirectType.BR ){
					cmd = new StopCommand(); //停止
				} else if( gesture == MouseDirectType.BL ){
					cmd = new FastPreviousCommand(); //早戻し
				} else if( gesture == MouseDirectType.UR ){
					cmd = new FastForwardCommand();//早送り
				}
			} //ジェスチャー二つの場合
			else if( gestureList.Count == 2 ){

				//最初のジェスチャー
				MouseDirectType gest1 = (MouseDirectType)gestureList[0];
				
				//二つ目のジェスチャー
				MouseDirectType gest2 = (MouseDirectType)gestureList[1];
				// Two-stroke gestures that start with BR choose the command by their second
				// stroke, for example [BR, UR] gives NextCommand; UL followed by BR toggles full
				// screen.
				if( gest1 == MouseDirectType.BR &&
					gest2 == MouseDirectType.UL ){
					cmd = new FileOpenCommand(); //ファイルを開く
				} else if( gest1 == MouseDirectType.BR &&
						   gest2 == MouseDirectType.UR ){
					cmd = new NextCommand(); //次の曲
				} else if( gest1 == MouseDirectType.BR &&
						   gest2 == MouseDirectType.BL ){
					cmd = new BackCommand(); //前の曲
				} else if( gest1 == MouseDirectType.UL &&
						   gest2 == MouseDirectType.BR ){
					cmd = new FullScreenCommand(); //フルスクリーン
				}
			} //三つの場合
			else if( gestureList.Count == 3 ){
				//最初のジェスチャー
				MouseDirectType gest1 = (MouseDirectType)gestureList[0];
				//二つ目のジェスチャー
				MouseDirectType gest2 = (MouseDirectType)gestureList[1];
				//三つ目のジェスチャー
				MouseDirectType gest3 = (MouseDirectType)gestureList[2];

				// BR, UL, BR is the only three-stroke gesture, and it exits the application; its
				// first two strokes alone, [BR, UL], open a file instead, so the stroke count
				// decides.
				if( gest1 == MouseDirectType.BR &&
					gest2 == MouseDirectType.UL &&
					gest3 == MouseDirectType.BR ){
					cmd = new ExitCommand(); //アプリケーション終了
				}
			}

			return cmd;

		}


	}
}
