/*
 * Reads a string from a key under HKEY_LOCAL_MACHINE. It returns an empty string when the subkey
 * cannot be opened, and it strips dots from a value named version.
 */
using System;
using Microsoft.Win32;
using VFSetupTool;

namespace VFSetupTool
{
    /// <summary>
    /// 64bit対応でレジストリの参照先が変わるため専用のクラスを作成
    /// レジストリにアクセスする場合は本クラスを使用する
    /// </summary>
    public class clsRegistory
    {
        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public clsRegistory()
        {
        }

        #endregion コンストラクタ
        
		#region Publicメソッド

		/// <summary>
		/// 指定されたキーの値を取得する
		/// </summary>
		/// <param name="subKey">検索対象のキー</param>
		/// <param name="key">検索キー</param>
		/// <returns>取得した値</returns>
		public string GetValue(string subKey, string key)
		{
			try
			{
				RegistryKey rkey = Registry.LocalMachine.OpenSubKey(subKey);
				// Stays empty when the subkey is absent, so callers get "" rather than null.
				string ret = "";

				if (rkey != null)
				{
					ret = Convert.ToString(rkey.GetValue(key));
					//バージョン番号で「.」を削除
					if (key == "version")
					{
						// Only the exact name "version" is changed, so "1.2.3" becomes "123".
						ret = ret.Replace(".", "");
					}
					
					rkey.Close();
				}
				return ret;
			}
			catch
			{
				throw;
			}
		}

		#endregion Publicメソッド

	}
}
