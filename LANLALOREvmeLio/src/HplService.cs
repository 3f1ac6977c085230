/*
 * Converts playlists between Windows Media Player objects, in-memory lists and an XML playlist
 * file. One DataSet holding a Title, FileName and Duration table is reused as a scratch buffer.
 * Each read or write clears it, fills it, hands its rows to the file or to HplItem objects, and
 * clears it again, so it is empty between calls and calls must not overlap. GetPlayListTable
 * instead builds a separate table with Index and Artist columns.
 */
using System;
using System.IO;
using WMPLib;
using AxWMPLib;
using System.Data;

using LANLALOR.Utility;

namespace LANLALOR.EvmeLio
{
    /// <summary>
    /// LanlalorPlayList編集用のサービスクラスです。
    /// </summary>
    public class HplService
    {
        /// <summary>
        /// HMPL項目名
        /// </summary>
        private const string TITLE = "Title";

        /// <summary>
        /// HMPL項目名
        /// </summary>
        private const string FILENAME = "FileName";

        /// <summary>
        /// HMPL項目名
        /// </summary>
        private const string DURATION = "Duration";

        /// <summary>
        /// HMPL項目名
        /// </summary>
        private const string ARTIST = "Artist";

        /// <summary>
        /// HMPL項目名
        /// </summary>
        private const string INDEX = "Index";

        /// <summary>
        /// WMP属性
        /// </summary>
        private const string KEY_AUTHOR = "Author";

        /// <summary>
        ///  データセット
        /// </summary>
        private DataSet _dataSet;

        /// <summary>
        /// MediaControlerのオブジェクト
        /// </summary>
        private MediaController _controller;

        /// <summary>
        /// AxWindowsMediaPlayerのオブジェクト
        /// </summary>
        private AxWindowsMediaPlayer _mediaPlayer;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public HplService()
        {
            // The DataSet name becomes the root element of saved files and the table name the
            // element of each row, so Read expects files in this shape.
            this._dataSet = new DataSet("EvmeLio");

            // DataTableの作成
            DataTable dt = this.CreateDataTable();
            this._dataSet.Tables.Add(dt);

            // メディアコントローラの取得、WMPの取得
            this._controller = MediaController.GetController();
            // Write uses the controller to build display titles and to lock its current playlist.
            this._mediaPlayer = this._controller.MediaPlayer;
        }

        /// <summary>
        /// hmplファイルを読み込みます。
        /// ファイルがなければnullを返します。
        /// </summary>
        /// <param name="filename">hmplファイル絶対パス</param>
        /// <returns>HplItemクラスの配列</returns>
        public HplItem[] Read(string fileName)
        {
            // A missing file gives null rather than an empty array, so callers must handle both.
            if (!File.Exists(fileName))
                return null;

            this._dataSet.Clear();
            // Rows load into the table created in the constructor; clearing first keeps rows from
            // an earlier call out of the result.
            this._dataSet.ReadXml(fileName);

            DataTable table = this._dataSet.Tables["LanlalorMediaPlayList"];
            HplItem[] items = new HplItem[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                items[i] = new HplItem( table.Rows[i] );
            }

            this._dataSet.Clear();

            return items;
        }

        /// <summary>
        /// プレイリストをhmplファイルに保存します。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="playList">プレイリスト</param>
        public void Write(string fileName, IWMPPlaylist playList)
        {
            // An empty playlist returns before the file is opened, so an existing file keeps its
            // old contents; the other Write overloads do the same.
            if (playList.count <= 0)
                return;
            this._dataSet.Clear();

            DataTable table = this._dataSet.Tables["LanlalorMediaPlayList"];

            // Locks the playlist object itself, while the other overloads lock the controller's
            // current playlist.
            lock (playList)
            {
                for (int i = 0; i < playList.count; i++)
                {
                    IWMPMedia media = playList[i];

                    DataRow row = table.NewRow();
                    // The stored title is the display title built from the Author attribute and
                    // the media name, not the bare name that GetPlayListTable puts in its Title
                    // column.
                    row[TITLE] = this._controller.CreateDisplayTitle(media.getItemInfo(KEY_AUTHOR), media.name);
                    row[FILENAME] = media.sourceURL;
                    // IWMPMedia.duration is a double in seconds, matching the Duration column
                    // type.
                    row[DURATION] = media.duration;
                    table.Rows.Add(row);
                    DateTimeUtility.WaitTime(1);
                }
            }
            this._dataSet.WriteXml(fileName);
            this._dataSet.Clear();
        }

        /// <summary>
        /// プレイリストをhmplファイルに保存します。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="playList">プレイリスト</param>
        public void Write(string fileName, System.Collections.IList mediaInfoList)
        {
            if (mediaInfoList.Count <= 0)
                return;
            this._dataSet.Clear();

            DataTable table = this._dataSet.Tables["LanlalorMediaPlayList"];

            lock (this._controller.MediaPlayer.currentPlaylist)
            {
                // Every entry must be a MediaInfo; any other type makes the foreach cast throw
                // before the file is written.
                foreach (MediaInfo mediaInfo in mediaInfoList)
                {
                    DataRow row = table.NewRow();
                    row[TITLE] = this._controller.CreateDisplayTitle(mediaInfo.Artist, mediaInfo.Title);
                    row[FILENAME] = mediaInfo.Path;
                    row[DURATION] = mediaInfo.Duration;
                    table.Rows.Add(row);
                    DateTimeUtility.WaitTime(1);
                }
            }
            this._dataSet.WriteXml(fileName);
            this._dataSet.Clear();
        }

        /// <summary>
        /// プレイリストをhmplファイルに保存します。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="playList">プレイリスト</param>
        public void Write(string fileName, DataRow[] rows)
        {
            if (rows.Length <= 0)
                return;
            this._dataSet.Clear();

            DataTable table = this._dataSet.Tables["LanlalorMediaPlayList"];
            lock (this._controller.MediaPlayer.currentPlaylist)
            {
                // Source rows need Title, FileName and Duration columns, such as rows from
                // GetPlayListTable; their Index and Artist values are dropped.
                foreach (DataRow srcRow in rows)
                {
                    DataRow dstRow = table.NewRow();
                    dstRow[TITLE] = srcRow[TITLE];
                    dstRow[FILENAME] = srcRow[FILENAME];
                    dstRow[DURATION] = srcRow[DURATION];
                    table.Rows.Add(dstRow);
                    DateTimeUtility.WaitTime(1);
                }
            }
            this._dataSet.WriteXml(fileName);
            this._dataSet.Clear();
        }

        /// <summary>
        /// IWMPPlaylistからDataTableを作成します。
        /// </summary>
        /// <param name="playList">プレイリスト</param>
        /// <returns>プレイリストから作り出したDataTable</returns>
        public DataTable GetPlayListTable(IWMPPlaylist playList)
        {
            DataTable dtSource = this.CreateSearchTable();

            for (int i = 0; i < playList.count; i++)
            {
                // MediaInfo格納
                IWMPMedia media = playList[i];

                // DataTableへ行を作成
                DataRow row = dtSource.NewRow();
                // Index counts from 1, so a three-item playlist gives 1, 2 and 3.
                row[INDEX] = i + 1;
                row[TITLE] = media.name;
                row[FILENAME] = media.sourceURL;
                // Artist is kept in its own column here, while Write folds it into the title.
                row[ARTIST] = media.getItemInfo(KEY_AUTHOR);
                row[DURATION] = media.duration;
                dtSource.Rows.Add(row);
            }

            return dtSource;
        }

        /// <summary>
        /// 検索用のDataTableを作成します。
        /// </summary>
        /// <returns>DataTable</returns>
        private DataTable CreateSearchTable()
        {
            // Shares the table name with the scratch table but is a separate instance never added
            // to the DataSet, so filling it leaves the buffer untouched.
            DataTable dtResult = new DataTable("LanlalorMediaPlayList");

            dtResult.Columns.Add(INDEX, typeof(int));
            dtResult.Columns.Add(TITLE, typeof(string));
            dtResult.Columns.Add(FILENAME, typeof(string));
            dtResult.Columns.Add(ARTIST, typeof(string));
            dtResult.Columns.Add(DURATION, typeof(double));

            return dtResult;
        }

        /// <summary>
        /// DataTableを作成します。
        /// </summary>
        private DataTable CreateDataTable()
        {
            DataTable dtResult = new DataTable("LanlalorMediaPlayList");

            // Read and every Write overload use only these three columns.
            dtResult.Columns.Add(TITLE, typeof(string));
            dtResult.Columns.Add(FILENAME, typeof(string));
            dtResult.Columns.Add(DURATION, typeof(double));

            return dtResult;

        }
    }
}
