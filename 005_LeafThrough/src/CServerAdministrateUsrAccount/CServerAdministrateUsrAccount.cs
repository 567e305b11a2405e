using System;

namespace CServerAdministrateUsrAccount
{
    /// <summary>
    /// WebDAV サーバとそのユーザアカウントの登録・削除。
    /// </summary>
    public class CServerAdministrateUsrAccount
    {
        /// <summary>
        /// 登録内容が変わり、ツリービューの更新が必要か
        /// </summary>
        public bool UpdateFlag { get; set; }

        /// <summary>
        /// サーバ登録ウィザードを開始する。
        /// </summary>
        public void StartRegisterWizard()
        {
            throw new NotImplementedException("servers: CServerAdministrateUsrAccount.StartRegisterWizard");
        }

        /// <summary>
        /// サーバ登録ウィザードを指定の種類で開始する。
        /// </summary>
        public void StartRegisterWizard(int inMode)
        {
            throw new NotImplementedException("servers: CServerAdministrateUsrAccount.StartRegisterWizard");
        }

        /// <summary>
        /// 登録済みのサーバを削除する。
        /// </summary>
        /// <returns>true:削除した</returns>
        public bool DeleteRegisteredServer(string inServerName)
        {
            throw new NotImplementedException("servers: CServerAdministrateUsrAccount.DeleteRegisteredServer");
        }
    }
}
