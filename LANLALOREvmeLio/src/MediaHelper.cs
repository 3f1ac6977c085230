/*
 * Static helpers built on the shared MediaController. Loading a playlist file first clears both
 * the list rows and the player's current playlist, then appends the read items through
 * BindHplItems. A CD track is mapped from its source URL to a file on the matching CD drive. Files
 * on the clipboard are passed to the playlist form. The private constructor prevents instances.
 */
namespace LANLALOR.EvmeLio {
    using System;
    using System.IO;
    using System.Windows.Forms;
    using WMPLib;
    using LANLALOR.Utility;

    /// <summary>
    /// メディアヘルパクラスです。
    /// <remarks><para>
    /// ListBoxとWMPLibを内部で操作して各種処理を行います。
    /// </para></remarks>
    /// </summary>
    public class MediaHelper {

        #region privateコンストラクタ

        /// <summary>
        /// プライベートコンストラクタです。
        /// </summary>
        private MediaHelper() {
        }

        #endregion
        
        /// <summary>
        /// プレイリストをHplファイルから読み込みます。
        /// </summary>
        /// <param name="filePath">ファイルパスです。</param>
        public static void LoadLanlalorMediaPlaylist(string filePath) {

            // プレイリスト初期化
            ClearCurrentPlaylist();

            // The clear runs first, so BindHplItems appends to an empty list.
            MediaController controller = MediaController.GetController();

            //ファイルからリスト読み込み
            HplItem[] hplItems = controller.HplSvc.Read(filePath);

            // 取得されたHplItemをもとにプレイリストに再登録
            controller.BindHplItems(hplItems);
        }

        /// <summary>
        /// プレイリストをクリアします。(保存もしない)
        /// </summary>
        public static void ClearCurrentPlaylist() {
            MediaController controller = MediaController.GetController();

            // ビューアのアイテム削除
            controller.PlayListForm.PlayListControl.BeginUpdate();
            controller.PlayListForm.PlayListControl.Items.Clear();
            controller.PlayListForm.PlayListControl.EndUpdate();

            // プレイリストを削除
            IWMPPlaylist pls = controller.MediaPlayer.currentPlaylist;
            // If clear or remove fails, the remove is tried again and a new playlist becomes
            // current. On success the cleared playlist object stays current.
            try {
                pls.clear();
                controller.MediaPlayer.playlistCollection.remove(pls);
            } catch {
                // 削除そのものが失敗していても新しいプレイリストにする
                try {
                    controller.MediaPlayer.playlistCollection.remove(pls);
                } catch {
                }
                controller.MediaPlayer.currentPlaylist = controller.MediaPlayer.playlistCollection.newPlaylist("プレイリスト");
            }
        }

        /// <summary>
        /// CDROMメディアファイルのパスを取得します。
        /// </summary>
        /// <param name="media">対象のメディアです。</param>
        /// <returns>メディアファイルのパスです。</returns>
        public static string GetCdromFilePath(IWMPMedia media) {
            // The last two URL segments are read as a CD drive index into GetCdDrives and a
            // 1-based file number in that drive's root, e.g. ".../1/3" is the third file on the
            // second listed drive. Any parse or index failure gives an empty string.
            try {
                string sourceUrl = media.sourceURL;

                // ドライブワードとドライブ番号、ファイル番号取得
                string[] fileSplits = sourceUrl.Split('/');
                int cdromNo = int.Parse(fileSplits[fileSplits.Length - 2]);
                int fileNo = int.Parse(fileSplits[fileSplits.Length - 1]);

                // ドライブのルートを取得
                System.Collections.IList drives = FileUtility.GetCdDrives();
                string drive = (string)drives[cdromNo];
                drive = Directory.GetFiles(drive)[fileNo - 1];
                return drive;
            } catch {
                return string.Empty;
            }
        }

        /// <summary>
        /// クリップボードにあるメディアファイルを追加します。
        /// ファイル形式のみ対象です。
        /// </summary>
        public static void AddMediaFromClipBoard() {
            // Only a file-drop format is accepted; its paths go to FileAddRange, and anything else
            // throws.
            IDataObject data = Clipboard.GetDataObject();
            if (data != null && data.GetDataPresent(DataFormats.FileDrop)) {
                object dropData = data.GetData(DataFormats.FileDrop);
                string[] filePath = (string[])dropData;
                MediaController controller = MediaController.GetController();
                controller.PlayListForm.FileAddRange(filePath);
            } else {
                throw new Exception("クリップボードにファイル形式のものがないため、追加できません。");
            }
        }
    }
}
