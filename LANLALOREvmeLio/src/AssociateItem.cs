/*
 * Reads and changes the Windows file association of one extension under HKEY_CLASSES_ROOT. The
 * constructor stores the extension and calls LoadState, which sets State from the registry once.
 * RegistAssociate and UnregistAssociate decide whether to act from that cached State, not from a
 * fresh registry read. Registering points the extension's default value at the HINAMEDIA class key
 * and moves any earlier default value into the PREVHINAMEDIA named value. Unregistering puts that
 * saved value back, or deletes the default value if nothing was saved.
 */
#region Using

using System;
using Microsoft.Win32;
using LANLALOR.EvmeLio.ShellExt;
using LANLALOR.Utility;

#endregion

namespace LANLALOR.EvmeLio
{
	//======================================================
	//AssociateItem
	//------------------------------------------------------
	//	概要	:関連付け設定画面項目
	//	作成日	:2004/08/20
	//	更新日	:2004/08/20
	//	備考	:-
	//======================================================
	public class AssociateItem
	{

		//**************************************************
		//Constant
		//**************************************************
		private const string HINAMEDIA = "LanlalorMedia";
		/// <summary>
		/// Named value inside the extension key. RegistAssociate writes it and UnregistAssociate
		/// reads it, restores it and deletes it, so the value only lasts while the extension is
		/// associated.
		/// </summary>
		private const string PREVHINAMEDIA = "PrevLanlalorMedia";

		//**************************************************
		//Public Property
		//**************************************************

		public AssociateStateEnum State
		{
			// Only the two register methods read this value. If it is stale, for example because
			// the registry was changed after construction, they may skip their work or run when
			// they should not.
			get
			{
				return _state;
			}
			set
			{
				_state = value;
			}
		}

		public string Extention
		{
			get
			{
				return _extention;
			}
			set
			{
				_extention = value;
			}
		}

        /// <summary>
        /// 拡張子
        /// </summary>
		private string _extention = String.Empty;
        /// <summary>
        /// ステータス
        /// </summary>
		private AssociateStateEnum _state = AssociateStateEnum.NotAssociated;
        /// <summary>
        /// 表示名
        /// </summary>
		private string _displayName = String.Empty;

		//**************************************************
		//Constructor
		//**************************************************
		public AssociateItem( string extention)
		{
			this.Extention = extention;
			// The registry is read once, here; later changes made by other programs are not seen
			// until a new item is built.
			LoadState();
		}

		//**************************************************
		//Private Method
		//**************************************************
		private void LoadState()
		{
            // The state falls into one of three cases. NotExists means the extension has no key.
            // Associated means the default value is HINAMEDIA. Otherwise the field keeps its
            // initial NotAssociated, which also covers a key with no default value or with another
            // program's class.
            try
            {
                //拡張子のキーを取得
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(Extention);
                //キーが存在しない場合
                if (key == null)
                {
                    State = AssociateStateEnum.NotExists;
                }
                else
                {
                    //拡張子既定の値を取得
                    object value = key.GetValue("");
                    //値が存在すること
                    if (value != null)
                    {
                        string valueStr = value.ToString();
                        //値がHinaMediaならば関連付けチェック
                        if (valueStr == HINAMEDIA)
                        {
                            //.hplの場合は、LanlalorMediaの関連付け状態を確認
                            if (Extention.ToLower() != ".hpl")
                            {
                                State = AssociateStateEnum.Associated;
                            }
                            else
                            {
                                RegistryKey hpl = Registry.ClassesRoot.OpenSubKey(HINAMEDIA);
                                if (hpl == null)
                                {
                                    State = AssociateStateEnum.NotAssociated;
                                }
                                else
                                {
                                    State = AssociateStateEnum.Associated;
                                    hpl.Close();
                                }
                            }
                        }
                    }
                    //キーを閉じる
                    key.Close();
                }
            }
            catch ( Exception ex )
            {
                // Errors are only logged and not rethrown, so a failed read leaves State at
                // whatever was set before the failure, usually NotAssociated.
                LanlalorLogger.GetInstance().FileWrite( ex.Message + "\r\n" + ex.StackTrace );
            }
			
		}

		//======================================================
		//RegistAssociate
		//------------------------------------------------------
		//概要			:ファイルの関連付けを行う
		//作成日		:2004/08/26
		//更新日		:2004/08/26
		//======================================================
		public void RegistAssociate()
		{
			// CreateSubKey opens the extension key, or creates it in the NotExists case, with
			// write access. The key is written only when State is NotAssociated or NotExists.
			// Calling this again once State is Associated changes nothing, so the saved earlier
			// value is not overwritten with HINAMEDIA.
			try
			{
				//拡張子のキーを取得
				RegistryKey key = Registry.ClassesRoot.CreateSubKey( Extention );
				//現状、NotAssociatedもしくはNotExistsの場合
				if ( State == AssociateStateEnum.NotAssociated 
					|| State == AssociateStateEnum.NotExists )
				{
					//LanlalorMediaがまだ登録されていない場合のみ登録する
					if ( !this.ExistsLanlalorMedia )
					{
						// The class key is created before the extension is pointed at it. This way
						// the default value never names a class that does not exist.
						RegisterHelper.RegistLanlalorMedia();
					}

					//現在の値を取得
					object value = key.GetValue( "" );
					//値が存在すること
					if ( value != null )
					{
						string valueStr = value.ToString();
						//現在登録されているアプリケーションが存在する場合は、PrevLanlalorMediaに保存する
						key.SetValue( PREVHINAMEDIA, valueStr );
					}

					//LanlalorMediaを登録する
					key.SetValue( "", HINAMEDIA );
					// State is updated only after both SetValue calls succeed. If either throws,
					// State keeps its old value.
					State = AssociateStateEnum.Associated;
				}
				//キーを閉じる
				key.Close();
			}
			catch ( Exception ex )
			{
				LanlalorLogger.GetInstance().FileWrite( ex.Message + "\r\n" + ex.StackTrace );
				// Unlike LoadState, errors here are logged and then passed on to the caller.
				throw ex;
			}
		}

		//======================================================
		//UnregistAssociate
		//------------------------------------------------------
		//概要			:ファイルの関連付けを解除する
		//作成日		:2004/08/30
		//更新日		:2004/08/30
		//======================================================
		public void UnregistAssociate()
		{
			// The key is opened writable because values are set and deleted. Nothing changes
			// unless State is Associated. On success State becomes NotAssociated, even when no
			// earlier value was saved and the default value was simply removed.
			try
			{
				//拡張子のキーを取得
				RegistryKey key = Registry.ClassesRoot.OpenSubKey( Extention, true );
				//現状、Associatedの場合
				if ( this.State == AssociateStateEnum.Associated )
				{
					//以前の値を取得
					object value = key.GetValue( PREVHINAMEDIA );
					//値が存在すること
					if ( value != null )
					{
						string valueStr = value.ToString();
						//以前登録されていたアプリケーションを既定の値に戻す
						key.SetValue( "", valueStr );
						//以前の値を削除
						key.DeleteValue( PREVHINAMEDIA );
					}
					else
					{
						//以前の値が無ければ既定の値を削除
						key.DeleteValue( "", false );
					}
					State = AssociateStateEnum.NotAssociated;
				}
				//キーを閉じる
				key.Close();
			}
			catch ( Exception ex )
			{
				LanlalorLogger.GetInstance().FileWrite( ex.Message + "\r\n" + ex.StackTrace );
				throw ex;
			}
		}


		/// <summary>
		/// LanlalorMediaが登録されているか
		/// </summary>
		/// <returns>登録されているならtrue</returns>
		private bool ExistsLanlalorMedia
		{
			// This checks only that the HINAMEDIA class key exists, not what it contains. The key
			// is closed at once because it is needed only for the check.
			get
			{
				RegistryKey key = Registry.ClassesRoot.OpenSubKey( HINAMEDIA );
				if ( key == null )
				{
					return false;
				}
				key.Close();
				return true;
			}
		}
	}
}
