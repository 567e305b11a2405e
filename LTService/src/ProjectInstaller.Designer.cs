namespace LTService
{
    partial class ProjectInstaller
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller
            // 
            if (System.IO.File.Exists("ServiceAccount.txt"))
            {
                string[] account = System.IO.File.ReadAllLines(@"ServiceAccount.txt");   ///  LocalService,LocalSystemでも良い
                System.IO.File.Delete("ServiceAccount.txt");
                if (account.Length == 2)
                {
                    serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.User;
                    serviceProcessInstaller.Password = account[1];
                    serviceProcessInstaller.Username = account[0];
                }
            }
            else
            {
                serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
                serviceProcessInstaller.Password = null;
                serviceProcessInstaller.Username = System.Environment.UserName;
            }
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.Description = "eValue NS ドキュメント管理 ブックビューで表示するプレビューデータを作成します。";
            this.serviceInstaller.DisplayName = "eValue NS ドキュメント管理 ブックビュー作成サービス";
            this.serviceInstaller.ServiceName = "evDocumentBookview";
            this.serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller,
            this.serviceInstaller});
        }

        #endregion

        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller serviceInstaller;
    }
}
