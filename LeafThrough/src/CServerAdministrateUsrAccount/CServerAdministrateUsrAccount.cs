using System;
using System.Windows.Forms;
using CServerAdministrateUsrAccount.forms;

namespace CServerAdministrateUsrAccount
{
    /// <summary>
    /// WebDAV サーバとそのユーザアカウントの登録・削除。
    /// </summary>
    public class CServerAdministrateUsrAccount
    {
        /// <summary>ウィザードの種類: サーバの登録から始める</summary>
        public const int WIZARD_REGISTER_SERVER = 2;

        /// <summary>
        /// 登録内容が変わり、ツリービューの更新が必要か
        /// </summary>
        public bool UpdateFlag { get; set; }

        /// <summary>
        /// サーバ登録ウィザードを開始する (登録済みサーバの一覧から)。
        /// </summary>
        public void StartRegisterWizard()
        {
            StartRegisterWizard(0);
        }

        /// <summary>
        /// サーバ登録ウィザードを指定の種類で開始する。
        /// </summary>
        /// <param name="inMode">WIZARD_REGISTER_SERVER: サーバの登録から／それ以外: 登録済みサーバの一覧から</param>
        public void StartRegisterWizard(int inMode)
        {
            using (RegisterServerDialog dlg = new RegisterServerDialog(inMode == WIZARD_REGISTER_SERVER))
            {
                dlg.ShowDialog();
                if (dlg.IsChanged)
                {
                    UpdateFlag = true;
                }
            }
        }

        /// <summary>
        /// 登録済みのサーバを削除する。
        /// </summary>
        /// <returns>true:削除した</returns>
        public bool DeleteRegisteredServer(string inServerName)
        {
            foreach (CServerUsrAccount account in CServerUsrAccount.LoadAll())
            {
                if (account.ServerName == inServerName)
                {
                    account.Delete();
                    UpdateFlag = true;
                    return true;
                }
            }
            return false;
        }
    }
}
