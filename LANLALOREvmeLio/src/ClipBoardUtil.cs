/*
 * Puts file lists on the clipboard and reads them back in the FileDrop format, optionally marking
 * them as cut through the "Preferred DropEffect" stream. A cut takes two steps. First SetFile or
 * AddFile places the files. Then SetCutInformation reads that list back and republishes it
 * together with the move flag, which IsMove later decodes. SetFile and AddFile replace the whole
 * clipboard object with one that holds only FileDrop, so calling them after SetCutInformation
 * drops the move flag.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Collections.Specialized;

namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// クリップボードユーティリティ
	/// </summary>
	public class ClipBoardUtil
	{
		#region フィールド

		/// <summary>
		/// 切り取り情報を格納するとき使用します。Explorerと互換性を持たせるための文字列
		/// </summary>
		public const string DROP_EFFECT = "Preferred DropEffect";

		/// <summary>
		/// 何もしない。ドラッグアンドドロップ操作は行われない。
		/// </summary>
		public const int DROPEFFECT_NONE = 0;

		/// <summary>
		/// データはドロップ先にコピーされる。MOVE と COPY が同時に指定された場合、COPY が優先される。
		/// </summary>
		public const int DROPEFFECT_COPY = 1;

		/// <summary>
		/// データはドロップ先に移動される。 MOVE と COPY が同時に指定された場合、COPY が優先される。
		/// </summary>
		public const int DROPEFFECT_MOVE = 2;

		/// <summary>
		/// ドロップ先アプリケーションでのドロップデータに対する操作で、ドラッグされたデータ内での参照への新しいリンクを作成する意味の動作をすることを示す。
		/// </summary>
		public const int DROPEFFECT_LINK = 4;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private ClipBoardUtil()
		{
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// クリップボードに格納されている情報がMove形式かを取得する
		/// </summary>
		public static bool IsMove
		{
			get
			{
				// Stays false unless the move bit is found. A null clipboard object or a stream
				// shorter than four bytes throws inside the try, is swallowed by the empty catch,
				// and leaves it false.
				bool ret = false;
				IDataObject idata = System.Windows.Forms.Clipboard.GetDataObject();

				try
				{
					object obj = idata.GetData(ClipBoardUtil.DROP_EFFECT);

					if (obj != null && obj.GetType() == typeof(System.IO.MemoryStream))
					{
						System.IO.MemoryStream mStream = (System.IO.MemoryStream)obj;
						// The first four bytes are read as a bit mask in machine byte order. For
						// example, bytes 02 00 00 00 give 2, whose MOVE bit is set, while a value
						// of 1 (copy only) leaves ret false.
						int i = BitConverter.ToInt32 (mStream.ToArray(),0);

						if ((i & ClipBoardUtil.DROPEFFECT_MOVE) != 0)
							ret = true;
					}
				}
				catch
				{
				}

				return ret;
			}
		}

		#endregion

		#region メソッド

		/// <summary>
		/// クリップボードに切り取り情報を格納する
		/// </summary>
		public static void SetCutInformation()
		{
			// 2:Move Drp対象の属性を用意する
			byte[] bytes = BitConverter.GetBytes (ClipBoardUtil.DROPEFFECT_MOVE);
			// The effect is stored as a stream holding the 4-byte integer, the same shape IsMove
			// decodes.
			MemoryStream mStream = new System.IO.MemoryStream(bytes);

			// The FileDrop list added next is read from the current clipboard before this object
			// replaces it, so the files must already be there. When none are, GetFilePathArray
			// returns null and that null is what gets passed to SetData.
			DataObject dobj = new DataObject(ClipBoardUtil.DROP_EFFECT, mStream);

			// 操作対象を用意
			dobj.SetData(DataFormats.FileDrop, GetFilePathArray());

			// クリップボードに設定する
			System.Windows.Forms.Clipboard.SetDataObject(dobj,true);
		}

		/// <summary>
		/// クリップボードからファイルパスを配列で取得する
		/// </summary>
		/// <returns>ファイルパスの配列</returns>
		public static string[] GetFilePathArray ()
		{
			// Returns null, not an empty array, when no FileDrop data is present, and AddFile
			// relies on that null to decide whether to start a new list.
			IDataObject idata = System.Windows.Forms.Clipboard.GetDataObject();

			if(idata.GetDataPresent(DataFormats.FileDrop))
				// ファイルパスを配列で取得
				return ((string[])idata.GetData(DataFormats.FileDrop));
			else
				return null;
		}

		/// <summary>
		/// クリップボードを空にする
		/// </summary>
		public static void Clear()
		{
			// Empties the clipboard by replacing its content with an empty string, which also
			// removes any file list and move flag.
			System.Windows.Forms.Clipboard.SetDataObject(string.Empty,true);
		}

		/// <summary>
		/// クリップボードにファイルを設定する
		/// </summary>
		/// <param name="path">ファイルパス</param>
		public static void SetFile(string path)
		{
			ClipBoardUtil.SetFile(new string[] {path});
		}

		/// <summary>
		/// クリップボードにファイルを設定する
		/// </summary>
		/// <param name="path">ファイルパス列</param>
		public static void SetFile(string[] pathArray)
		{
			// Passing true to SetDataObject keeps the data on the clipboard after the application
			// exits.
			DataObject dobj = new System.Windows.Forms.DataObject(DataFormats.FileDrop, pathArray);

			// クリップボードに設定する
			System.Windows.Forms.Clipboard.SetDataObject(dobj,true);
		}

		/// <summary>
		/// クリップボードに格納されているファイルリストにファイルを追加する
		/// クリップボードが使用中の場合コピーされないときがある
		/// </summary>
		/// <param name="path">ファイルパス</param>
		public static void AddFile(string path)
		{
			// With nothing on the clipboard it falls back to setting just this one path.
			string[] pathArray = ClipBoardUtil.GetFilePathArray();
			if (null == pathArray)
			{
				ClipBoardUtil.SetFile(path);
				return;
			}

			// Appends to the end without checking for duplicates; for example, a clipboard holding
			// [a, b] plus path b gives [a, b, b].
			StringCollection col = new StringCollection();
			col.AddRange(pathArray);
			col.Add(path);

			string[]newPathArray = new string[col.Count];
			col.CopyTo(newPathArray,0);

			ClipBoardUtil.SetFile(newPathArray);
		}
		#endregion
	}
}
