/*
 * Deletes DLLs in the output folder that have no file of the same name in the server install
 * folder and were last written before the client build date, and reports through its return value
 * whether any were deleted.
 */
using System;
using System.IO;

namespace FENDADEX.EV.Update.ClientChecker
{
    /// <summary>
    /// クライアントの更新チェック
    /// </summary>
    public class ClientCheck
    {
        /// <summary>
        /// 不要なDLLの削除
        /// 出力先のDLLのうち、サーバインストールパスにないもので、クライアント作成日より前のものを削除する
        /// </summary>
        /// <param name="clientMakeDate">クライアント作成日</param>
        /// <param name="outputPath">出力先パス</param>
        /// <param name="serverInstallerPath">サーバインストールパス</param>
        /// <returns>-1:不要なDLLがあった (削除した) 1:なかった</returns>
        public int SetCheckData(DateTime clientMakeDate, string outputPath, string serverInstallerPath)
        {
            int ret = 1;
            foreach (string dll in Directory.GetFiles(outputPath, "*.dll"))
            {
                // Both conditions must hold, so two kinds of DLL are kept: one missing from the
                // server folder but newer than clientMakeDate, and an older one that the server
                // folder still has.
                if (!File.Exists(Path.Combine(serverInstallerPath, Path.GetFileName(dll)))
                    && File.GetLastWriteTime(dll) < clientMakeDate)
                {
                    File.Delete(dll);
                    ret = -1;
                }
            }
            return ret;
        }
    }
}
