using System;
using FENDADEX.EV.Setup.Library;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// 仮想ディレクトリ操作クラス (IIS のメタベースに登録する)
    /// </summary>
    public class clsVirDir
    {
        /// <summary>
        /// 仮想ディレクトリを作成する (既にあれば設定を置き換える)
        /// </summary>
        /// <param name="dirName">仮想ディレクトリ名</param>
        /// <param name="physicalPath">物理パス</param>
        /// <param name="authType">認証方式 (VirtualDirAuthenticationType の値の和、または名前)</param>
        /// <param name="appPoolName">アプリケーションプール名</param>
        /// <param name="webSiteName">Webサイト名</param>
        /// <param name="webSiteID">WebサイトID</param>
        /// <param name="domainName">基本認証の既定のドメイン名</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool CreateVirDir(string dirName, string physicalPath, string authType, string appPoolName, string webSiteName, string webSiteID, string domainName)
        {
            try
            {
                VirtualDirAuthenticationType auth = (VirtualDirAuthenticationType)Enum.Parse(typeof(VirtualDirAuthenticationType), authType);
                new IIS.Metabase().SetVirtualDir(webSiteID, webSiteName, dirName, physicalPath, (int)auth, appPoolName, domainName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 仮想ディレクトリを削除する (なければ何もしない)
        /// </summary>
        /// <param name="dirName">仮想ディレクトリ名</param>
        public void DeleteVirtualDir(string dirName)
        {
            new IIS.Metabase().RemoveVirtualDir(dirName);
        }
    }
}
