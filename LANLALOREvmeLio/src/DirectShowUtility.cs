/*
 * Reads and writes the EmulationOnly number under the local machine DirectDraw registry key, with
 * 0 meaning enabled and 1 meaning disabled. Each method opens the key, does its work and closes it
 * in finally, so no registry handle outlives a call.
 */
using System;
using Microsoft.Win32;

namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// DirectShowユーティリティ
	/// </summary>
	public class DirectShowUtility
	{
		#region 定数

		/// <summary>
		/// レジストリキー
		/// </summary>
		private const string KEY = @"SOFTWARE\Microsoft\DirectDraw";

		/// <summary>
		/// 項目名
		/// </summary>
		private const string VALUE_NAME = "EmulationOnly";

		/// <summary>
		/// DirectShowエミュレーション有効の値
		/// </summary>
		private const int ENABLED = 0;

		/// <summary>
		/// DirectShowエミュレーション無効の値
		/// </summary>
		private const int DISABLED = 1;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 静的コンストラクタ
		/// </summary>
		static DirectShowUtility()
		{

		}

		#endregion

		#region メソッド

		/// <summary>
		/// DirectShowエミュレーションを設定する
		/// </summary>
		/// <param name="enabled">DirectShowエミュレーションを使用する場合はture</param>
		public static void ChangeDirectShowEmulation(bool enabled)
		{
			RegistryKey rKey = null;

			try
			{
				// If the key is absent, OpenSubKey returns null and the SetValue below throws;
				// that exception reaches the caller.
				rKey = Registry.LocalMachine.OpenSubKey(KEY,true);
				if (enabled)
				{
					rKey.SetValue(VALUE_NAME,ENABLED);
				}
				else
				{
					rKey.SetValue(VALUE_NAME,DISABLED);
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (rKey != null)
				{
					rKey.Close();
				}
				rKey = null;
			}
		}

		/// <summary>
		/// DirectShowエミュレーションが有効になっているかを取得する
		/// </summary>
		/// <returns>DirectShowエミュレーションが有効な場合はtrue
		/// </returns>
		public static bool EnabledDirectShowEmulation()
		{
			RegistryKey rKey = null;

			try
			{
				rKey = Registry.LocalMachine.OpenSubKey(KEY,false);
				// A missing key, a missing value or a non-int value throws here, and the catch
				// turns every such failure into true; only a stored non-zero int, such as 1, gives
				// false.
				int result = (int)rKey.GetValue(VALUE_NAME);

				return result == ENABLED;
			}
			catch(Exception)
			{
				return true;
			}
			finally
			{
				if (rKey != null)
				{
					rKey.Close();
				}
				rKey = null;
			}
		}
		#endregion
	}
}
