using System;

namespace CServerAdministrateUsrAccount
{
    /// <summary>
    /// 登録済み WebDAV サーバのユーザアカウント (ツリーノードの Tag)。
    /// </summary>
    public class CServerUsrAccount
    {
        /// <summary>
        /// サーバの URI を取得する。
        /// </summary>
        public string getServerUri()
        {
            throw new NotImplementedException("servers: CServerUsrAccount.getServerUri");
        }
    }
}
