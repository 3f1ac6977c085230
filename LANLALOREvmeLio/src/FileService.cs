/*
 * Renames, moves and deletes media files while keeping the player's current playlist and the
 * favourites in step. Rename removes the item, moves the file, inserts new media for the new path
 * at the same index, resumes a playing item at its old position and swaps the path in the
 * favourites. Move uses Rename when both paths share a root and otherwise runs MoveProcess on a
 * thread-pool thread, which copies, relinks and then deletes the source. Both hold a lock on the
 * player object; the text helpers use the system default encoding, and deletion asks for
 * confirmation.
 */
namespace LANLALOR.EvmeLio
{
	using System;
	using System.IO;
	using WMPLib;
	using System.Windows.Forms;
	using LANLALOR.Utility;
	using System.Collections;

	/// <summary>
	/// ファイルサービス
	/// </summary>
	public class FileService
	{
		/// <summary>
		/// Taken from MediaController.GetController at construction and used for the player, the
		/// forms and the favourites.
		/// </summary>
		private MediaController _controller;

		public FileService()
		{
			_controller = MediaController.GetController();
		}

        #region RenameMedia - メディア名変更
		/// <summary>
		/// メディア名変更
		/// </summary>
		/// <param name="targetMedia">変更対象メディア</param>
		/// <param name="newFileName">ファイル名(ファイル名のみ)</param>
		public IWMPMedia RenameMedia(IWMPMedia targetMedia, string newFileName)
		{
			// Only the file name changes: C:\m\a.mp3 with b.mp3 gives C:\m\b.mp3 in the same
			// folder.
			FileInfo fi = new FileInfo(targetMedia.sourceURL);
			string newFilePath = Path.Combine(fi.DirectoryName,newFileName);
			return Rename(targetMedia,newFilePath);
		}
        #endregion

        #region Rename - リネーム
		/// <summary>
		/// リネーム
		/// </summary>
		/// <param name="targetMedia"></param>
		/// <param name="newFilePath"></param>
		public IWMPMedia Rename(IWMPMedia targetMedia, string newFilePath)
		{
            IWMPMedia newMedia = null;

            // Locking the player object serialises this with MoveProcess, which takes the same
            // lock on a worker thread.
            lock (_controller.MediaPlayer)
            {
                // 今のターゲットアイテムの位置を保存
                int index = 0;
                // The item's playlist position is found with isIdentical so the new media can be
                // inserted at the same index.
                for (int i = 0; i < _controller.MediaPlayer.currentPlaylist.count; i++)
                {
                    IWMPMedia media = _controller.MediaPlayer.currentPlaylist[i];
                    if (targetMedia.isIdentical[media])
                    {
                        index = i;
                        break;
                    }
                }

                // 現在再生中か？
                bool isPlaying = false;
                // With no current media, isPlaying stays false; paused or stopped media is not
                // restarted later.
                if (_controller.MediaPlayer.currentMedia != null)
                {
                    isPlaying = (targetMedia.sourceURL == _controller.MediaPlayer.currentMedia.sourceURL)
                        && (_controller.MediaPlayer.playState == WMPPlayState.wmppsPlaying);
                }

                // The position is read before pausing and restored after the new media starts, so
                // playback resumes where it was.
                double pos = _controller.MediaPlayer.Ctlcontrols.currentPosition;
                if (isPlaying)
                {
                    _controller.ControlForm.Pause();
                }

                FileInfo fi = new FileInfo(targetMedia.sourceURL);
                string path = fi.FullName;

                // プレイリストから削除
                IWMPMedia tMedia = _controller.MediaPlayer.currentPlaylist[index];
                _controller.MediaPlayer.currentPlaylist.removeItem(tMedia);
                // On a move error the item goes back to its place and plays on, and the error is
                // rethrown as an IOException carrying the original message; the steps below do
                // not run.
                try
                {
                    // 移動処理
                    File.Move(path, newFilePath);
                }
                catch (Exception ex)
                {
                    _controller.MediaPlayer.currentPlaylist.insertItem(index, tMedia);
                    if (isPlaying)
                    {
                        _controller.MediaPlayer.Ctlcontrols.playItem(tMedia);
                        DateTimeUtility.WaitTime(200);
                        _controller.MediaPlayer.Ctlcontrols.currentPosition = pos;
                    }
                    throw new IOException("リネーム中にエラーが発生しました。\n\n" + ex.Message);
                }
                finally
                {
                    fi = null;
                }

                // プレイリストにファイルを追加
                newMedia = _controller.MediaPlayer.newMedia(newFilePath);
                _controller.MediaPlayer.currentPlaylist.insertItem(index, newMedia);

                if (isPlaying)
                {
                    _controller.MediaPlayer.Ctlcontrols.playItem(newMedia);
                    DateTimeUtility.WaitTime(200);
                    _controller.MediaPlayer.Ctlcontrols.currentPosition = pos;
                }

                // Favorites中に存在していたら置き換え
                ArrayList itemList = null;
                // Favourites are matched by the old full path; the replacement goes to the same
                // index so the list keeps its order, and an open favourites form is reloaded.
                if (_controller.FavoriteSvc.Contains(path, out itemList))
                {
                    int idx = itemList.IndexOf(path);
                    itemList.Remove(path);
                    itemList.Insert(idx, newFilePath);

                    // フォームが開いていたら更新
                    if (_controller.FavoritesForm != null && !_controller.FavoritesForm.IsDisposed)
                    {
                        _controller.FavoritesForm.ReloadNodes();
                    }
                }
            }
            // Returns the media object for the new path, which callers can use in place of
            // targetMedia.
            return newMedia;
		}
        #endregion

        #region Move - 移動
		/// <summary>
		/// 移動
		/// </summary>
		/// <param name="targetMedia"></param>
		/// <param name="newFilePath"></param>
		public void Move(IWMPMedia targetMedia,string newFilePath)
		{
			// Roots are compared case-insensitively: C:\a.mp3 and c:\x\b.mp3 both give C:\, so the
			// file is renamed; C:\ and D:\ differ, so it is copied in the background.
			string sourceRoot = Path.GetPathRoot(targetMedia.sourceURL).ToUpper();
			string targetRoot = Path.GetPathRoot(newFilePath).ToUpper();

			if( sourceRoot == targetRoot )
			{
				// 同じドライブであれば、リネーム処理
				this.Rename(targetMedia,newFilePath);
				return;
			}

			FileMoveHandler moveHandler = new FileMoveHandler(this.MoveProcess);
			// BeginInvoke runs MoveProcess on a thread-pool thread and Move returns at once; with
			// no callback, the outcome shows only in the playlist form's status and the log.
			moveHandler.BeginInvoke(targetMedia,newFilePath,null,null);
		}
		private delegate void FileMoveHandler(IWMPMedia media,string filePath);
        #endregion
        #region MoveProcess - 移動処理
		/// <summary>
		/// 移動処理
		/// </summary>
		/// <param name="targetMedia">移動対象のメディアオブジェクト</param>
		/// <param name="newFilePath">ファイル名(フルパス)</param>
		private void MoveProcess(IWMPMedia targetMedia,string newFilePath)
		{
			// SaveLock is matched by SaveUnLock in the finally block, so it is released on every
			// path out of this method.
			_controller.PlayListForm.SaveLock();
            _controller.PlayListForm.SetStatus("ファイル移動開始");

            IWMPMedia newMedia = null;
			try
			{
                lock (_controller.MediaPlayer)
                {
                    // 今のターゲットアイテムの位置を保存
                    int index = 0;
                    for (int i = 0; i < _controller.MediaPlayer.currentPlaylist.count; i++)
                    {
                        IWMPMedia media = _controller.MediaPlayer.currentPlaylist[i];
                        if (targetMedia.isIdentical[media])
                        {
                            index = i;
                            break;
                        }
                    }

                    FileInfo fi = new FileInfo(targetMedia.sourceURL);
                    string path = fi.FullName;

                    try
                    {
                        // 移動処理
                        File.Copy(path, newFilePath, true);
                    }
                    catch (Exception ex)
                    {
                        throw new IOException("移動中にエラーが発生しました。\n\n" + ex.Message);
                    }
                    // The playing state is checked and the playlist item swapped for the copy only
                    // after the copy has succeeded.
                    bool isPlaying = (_controller.MediaPlayer.currentMedia != null)
                        && (targetMedia.sourceURL == _controller.MediaPlayer.currentMedia.sourceURL)
                        && (_controller.MediaPlayer.playState == WMPPlayState.wmppsPlaying);
                    double pos = _controller.MediaPlayer.Ctlcontrols.currentPosition;
                    if (isPlaying)
                    {
                        _controller.ControlForm.Pause();
                    }

                    // プレイリストから削除
                    IWMPMedia tMedia = _controller.MediaPlayer.currentPlaylist[index];
                    _controller.MediaPlayer.currentPlaylist.removeItem(tMedia);

                    // プレイリストにファイルを追加
                    newMedia = _controller.MediaPlayer.newMedia(newFilePath);
                    _controller.MediaPlayer.currentPlaylist.insertItem(index, newMedia);

                    if (isPlaying)
                    {
                        _controller.MediaPlayer.Ctlcontrols.playItem(newMedia);
                        DateTimeUtility.WaitTime(200);
                        _controller.MediaPlayer.Ctlcontrols.currentPosition = pos;
                    }

                    // The source is deleted only after the playlist already points at the copy; a
                    // failure here leaves both files in place and is reported through the outer
                    // catch.
                    try
                    {
                        // オリジナルファイルを削除
                        fi.Delete();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("移動元ファイル削除中にエラーが発生しました。\n\n" + ex.Message);
                    }

                    // Favorites中に存在していたら置き換え
                    ArrayList itemList = null;
                    if (_controller.FavoriteSvc.Contains(path, out itemList))
                    {
                        int idx = itemList.IndexOf(path);
                        itemList.Remove(path);
                        itemList.Insert(idx, newFilePath);

                        // フォームが開いていたら更新
                        if (_controller.FavoritesForm != null && !_controller.FavoritesForm.IsDisposed)
                        {
                            // This method runs on a pool thread, so ReloadNodes is posted to the
                            // form's UI thread with BeginInvoke; waiting for it while holding the
                            // player lock would deadlock with a Rename on the UI thread.
                            MethodInvoker mi = new MethodInvoker(_controller.FavoritesForm.ReloadNodes);
                            _controller.FavoritesForm.BeginInvoke(mi);
                        }
                    }
                }
                _controller.PlayListForm.SetStatus("ファイル移動完了");
            }
			catch( Exception ex)
			{
                // Any exception in the move, including the ones thrown above, ends here: the
                // status shows an error and the message is logged.
                _controller.PlayListForm.SetStatus("ファイル移動でエラー発生");
                LanlalorLogger.GetInstance().FileWrite(ex.Message);
            }
			finally
			{
				_controller.PlayListForm.SaveUnLock();
			}
		}
        #endregion

        #region GetFileText - ファイルの中身を読み込ます
		/// <summary>
		/// ファイルの中身を読み込みます
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
        public string GetFileText(string path)
        {
            // A missing file returns an empty string, the same result as a read error, so callers
            // cannot tell an empty file from either case.
            if (!File.Exists(path))
            {
                return string.Empty;
            }

            FileStream fileStream = null;
            StreamReader reader = null;
            try
            {
                // FileShare.Read lets other readers open the file at the same time.
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                // Encoding.Default is the system ANSI code page, matching what WriteFileText
                // writes.
                reader = new StreamReader(fileStream, System.Text.Encoding.Default);
                return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                // エラーが発生しても継続する
                LanlalorLogger.GetInstance().FileWrite("FileService:読込エラー:" + ex.Message);
                return string.Empty;
            }
            finally
            {
                if (reader != null)
                {
                    // Closing the reader also closes the underlying FileStream.
                    reader.Close();
                }
                reader = null;
                fileStream = null;
            }
        }
        #endregion

        #region WriteFileText - ファイルに書き込む
        /// <summary>
        /// ファイルに書き込む
        /// </summary>
        /// <param name="path"></param>
        public void WriteFileText(string path, string text)
        {
            FileStream fileStream = null;
            StreamWriter writer = null;
            // Errors are logged and not rethrown, so the caller goes on as after a read error.
            try
            {
                // 上書きモードでオープン
                fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Write);
                writer = new StreamWriter(fileStream, System.Text.Encoding.Default);
                writer.Write(text);
            }
            catch (Exception ex)
            {
                // エラーが発生しても継続する
                LanlalorLogger.GetInstance().FileWrite("FileService:書込エラー:" + ex.Message);
            }
            finally
            {
                if (writer != null)
                {
                    // Close flushes buffered text to the stream and closes it; without it the text
                    // may never reach the file.
                    writer.Close();
                }
                writer = null;
                fileStream = null;
            }
        }
        #endregion

        #region DeleteMedia - メディアを削除する
        /// <summary>
        /// メディアを削除する
        /// </summary>
        /// <param name="filePath"></param>
        public bool DeleteFile(string filePath)
        {
            // Returns true only when the file existed, the user chose Yes and the delete
            // succeeded; every other path shows a message and returns false.
            if (File.Exists(filePath))
            {
                DialogResult result
                    = MsgBoxManager.ShowQuestionDefaultNo(Application.ProductName, filePath + "をハードディスクから削除します。\n" +
                        "この操作は元に戻すことができません。\n\n" +
                        "本当に削除してよろしいですか？");
                if(result == DialogResult.Yes)
                {
                    try
                    {
                        File.Delete(filePath);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        MsgBoxManager.ShowError(Application.ProductName, filePath + "を削除中にエラーが発生しました。\n" + ex.Message);
                    }
                }
            }
            else
            {
                MsgBoxManager.ShowWarning(Application.ProductName, "このメディアは削除することができません。");
            }
            return false;
        }
        #endregion
    }
}
