/*
 * Loads one association item per extension in ExtConst.ALL_EXT into a list held by the instance,
 * then applies a set of checked list positions to that list. UpdateAssociates registers checked
 * items that are not yet associated and unregisters unchecked ones that are. It then registers or
 * removes the shared media entry and notifies the shell. LoadAssociates must run first, because
 * the indexes refer to positions in the list it fills.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WMPLib;
using AxWMPLib;

using LANLALOR.Utility;
using LANLALOR.EvmeLio.ShellExt;


namespace LANLALOR.EvmeLio
{	
	/// <summary>
	/// 関連付け項目を管理
	/// </summary>
	public class AssociateManager
	{
		/// <summary>
		/// Filled by LoadAssociates; its positions are the indexes that UpdateAssociates receives.
		/// </summary>
		private ArrayList _associateList = new ArrayList();

		/// <summary>
		/// 既存関連付け項目を取得する
		/// </summary>
		/// <returns>関連付け項目リスト</returns>
		public IList LoadAssociates()
		{
			foreach(string extension in ExtConst.ALL_EXT)
			{
				try
				{
					AssociateItem item = new AssociateItem(extension);
					_associateList.Add(item);
				}
				catch
				{
					// An extension whose item cannot be built is logged and left out, so the later
					// list positions shift down and stop matching positions in ALL_EXT.
					LanlalorLogger.GetInstance().FileWrite( extension + "の読込失敗");
				}
			}

			return _associateList;
		}

		/// <summary>
		/// チェック項目を反映させる
		/// </summary>
		/// <param name="checkItemIndexArray">チェックの入る項目インデックス</param>
		public void UpdateAssociates(int[] checkItemIndexArray)
		{
			bool hasRegisteredAssociate = false;

			for(int i = 0; i < _associateList.Count; i++ )
			{
				AssociateItem associateItem = (AssociateItem)_associateList[i];

				//チェックの入る項目？
				if(ArrayUtility.Contains(checkItemIndexArray,i))
				{
					//変更あり？
					if(associateItem.State != AssociateStateEnum.Associated)
					{
						//登録
						associateItem.RegistAssociate();
					}

					// This is set for every checked item, including ones already associated, so
					// the shared media entry stays registered while any extension is checked.
					hasRegisteredAssociate = true;
				}
				else
				{
					//登録されている項目？
					if(associateItem.State == AssociateStateEnum.Associated)
					{
						//登録解除
						associateItem.UnregistAssociate();
					}
				}
			}


			if(hasRegisteredAssociate)
			{	
				RegisterHelper.RegistLanlalorMedia();
			}
			else
			{
				// With nothing checked, the shared entry is removed only when the shell extension
				// is not registered.
				if(!ShellExt.ShellExt.IsRegistration())
					RegisterHelper.UnregistLanlalorMedia();
			}

			//反映
			ShellExt.ShellExt.ShellNotifyAssociateIcon();

		}

	}
}
