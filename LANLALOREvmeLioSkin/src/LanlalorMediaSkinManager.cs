/*
 * Finds skins as subfolders of a root folder that each hold a Skin.xml file. It loads or saves a
 * LanlalorMediaSkinItem in such a file through LanlalorSerializer. One shared instance is reached
 * through GetInstance; it keeps no state between calls, so the order of calls does not matter.
 */
using System;
using System.IO;
using System.Collections;

namespace LANLALOR.EvmeLio.Skin
{
	/// <summary>
	/// スキンマネージャクラス
	/// </summary>
	public class LanlalorMediaSkinManager
	{
		//　定数
		private const string FILE_SKIN = "Skin.xml";
		//　シングルトン
		private static LanlalorMediaSkinManager _manager = new LanlalorMediaSkinManager();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private LanlalorMediaSkinManager(){}

		/// <summary>
		/// インスタンスを取得
		/// </summary>
		/// <returns>インスタンス</returns>
		public static LanlalorMediaSkinManager GetInstance()
		{
			// Created once by the static field initializer; the private constructor keeps other
			// code from making more.
			return _manager;
		}

		/// <summary>
		/// スキン情報格納ファイルまでのパスから
		/// スキン名一覧を取得する
		/// </summary>
		/// <param name="skinRootDir">スキン情報格納ファイルまでのパス</param>
		/// <returns>スキン名一覧</returns>
		public string[] GetSkinNames(string skinRootDir)
		{
			// スキン格納フォルダのパスを取得
			DirectoryInfo dinfo = new DirectoryInfo(skinRootDir);
			// Only direct subfolders are checked; files in the root itself and folders deeper down
			// are not.
			DirectoryInfo[] dinfoSubArray = dinfo.GetDirectories();

			// スキン格納フォルダを一つずつチェックする
			ArrayList skinNames = new ArrayList();
			foreach(DirectoryInfo dinfoSub in dinfoSubArray)
			{
				string skinPath = Path.Combine(dinfoSub.FullName, FILE_SKIN);
				// A folder counts as a skin only when it holds Skin.xml. For a root with
				// Blue/Skin.xml and an empty Temp folder, the result is just Blue. The folder name
				// is returned, not the Name value inside the file.
				if(File.Exists(skinPath))
				{
					skinNames.Add(dinfoSub.Name);
				}
			}
			// With no matching subfolder this returns an empty array, not null.
			return (string[])skinNames.ToArray(typeof(string));
		}

		/// <summary>
		/// スキン格納フォルダからスキン情報を取得する
		/// </summary>
		/// <param name="skinDir">スキン情報格納フォルダ</param>
		/// <returns>スキン情報</returns>
		public LanlalorMediaSkinItem GetSkinItem(string skinDir)
		{
			try
			{
				// XMLファイルのパスを取得する
				string skinFile = Path.Combine(skinDir, FILE_SKIN);
				// デシリアライズを行う
				LanlalorSerializer serializer = new LanlalorSerializer(typeof(LanlalorMediaSkinItem));
				// A new serializer is made for each call because one instance keeps a single
				// XmlDocument. The result is a fresh item whose fields keep their defaults
				// wherever the file gives no value.
				return serializer.Deserialize(skinFile) as LanlalorMediaSkinItem;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// スキン格納フォルダにスキン情報を設定する
		/// </summary>
		/// <param name="skinDir">スキン情報格納フォルダ</param>
		public void WriteSkinItem(string skinDir, LanlalorMediaSkinItem skinItem)
		{
			try
			{
				// XMLファイルのパスを取得する
				string skinXmlFile = Path.Combine(skinDir, FILE_SKIN);
				// シリアライズを行う
				LanlalorSerializer serializer = new LanlalorSerializer(typeof(LanlalorMediaSkinItem));
				// A new serializer is also needed here: Serialize appends to the document's root,
				// so reusing one would write every property a second time.
				serializer.Serialize(skinXmlFile, skinItem);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	}
}
