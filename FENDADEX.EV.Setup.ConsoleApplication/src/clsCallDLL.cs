/*
 * Runs a client check with the given creation date, output path and server installer path, and
 * turns its integer code into a flag: -1 gives false, while 1, any other code or an exception
 * gives true.
 */
using System;
using System.Data.SqlClient;
using FENDADEX.EV.Setup.Library;
using FENDADEX.EV.Config;
using FENDADEX.EV.InstallInfo;
using FENDADEX.EV.Update.ClientChecker;
using FENDADEX.Foundation.Install;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
	/// <summary>
	/// clsCallDLL の概要の説明です。
	/// </summary>
	class clsCallDLL
	{
		#region メソッド
		/// <summary>
		/// DLL実行区分（不要なDLLの削除）
		/// </summary>
		/// <param name="clientMakeDate">クライアント作成日</param>
		/// <param name="strOutputPath">出力先パス</param>
		/// <param name="strServerInstallerPath">サーバインストールパス</param>
		/// <returns></returns>
		public bool CallDLL(DateTime clientMakeDate, string strOutputPath, string strServerInstallerPath)
		{
			// Starts true, so codes other than -1 and 1 leave the result true.
			bool exeDLLdivision = true;
			try
			{
				ClientCheck client_check = new ClientCheck();
				//「不要なDLLの削除」処理を実行
				int retcode = client_check.SetCheckData(clientMakeDate, strOutputPath, strServerInstallerPath);
				if(retcode == -1)
				{
					//不要なDLLが存在していれば(ここ)に入る
					exeDLLdivision = false;
				}
				else if(retcode == 1){
					exeDLLdivision = true;
				}
			}
			catch(Exception)
			{
				// The exception can only arise before any assignment, so this returns true.
				return exeDLLdivision;
			}

			return exeDLLdivision;
		}
		#endregion
	}
}
