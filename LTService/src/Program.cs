/*
 * Runs the executable as a Windows service when it gets no arguments; otherwise it acts as its own
 * installer, where "/u" uninstalls and any other first argument installs. Both paths check first
 * whether the service is already registered, so installing twice or removing an absent service
 * does nothing. A failure is logged and sets exit code 1.
 */
using System;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Windows.Forms;
using LeafThrough;

namespace LTService
{
    static class Program
    {
        /// <summary>
        /// This matches the name the installer registers, so the existence checks find the
        /// installed service.
        /// </summary>
        static string SERVICE_NAME = "evDocumentBookview";

        /// <summary>
        /// サービスを登録/解除する場合の各引数
        /// * 登録；/u 以外の引数
        /// * 解除；/u       (Service.exe /u)
        /// </summary>

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                // サービスとして動作
                ServiceBase[] ServicesToRun = new ServiceBase[] 
                { 
                    new Service() 
                };
                // Blocks while the service control manager runs the service, until it stops.
                ServiceBase.Run(ServicesToRun);
            }
            else if (string.Compare(args[0], @"/u") == 0)
            {
                // サービス削除コマンドラインの作成
                string[] commandLine = { @"/u", Application.ExecutablePath };

                // サービスのインストール解除
                try
                {
                    // Skips uninstalling when no such service is registered.
                    if (ServiceExists(SERVICE_NAME))
                    {
                        // The leading "/u" tells InstallHelper to uninstall the assembly at that
                        // path.
                        ManagedInstallerClass.InstallHelper(commandLine);
                    }
                }
                catch (Exception e)
                {
                    CSystemLogger.WriteLog(CSystemLogger.loggingTag.ER_NT_ATTENTION, "evDocumentBookview UnInstall", e.Message);
                    // A nonzero exit code lets the calling script detect the failure.
                    Environment.ExitCode = 1;
                }
            }
            else
            {
                // サービス登録コマンドラインの作成
                string[] commandLine = { Application.ExecutablePath };

                // サービスの登録
                try
                {
                    // Installs only when the name is absent, so a repeated install is a no-op.
                    if (!ServiceExists(SERVICE_NAME))
                    {
                        ManagedInstallerClass.InstallHelper(commandLine);
                    }
                }
                catch (Exception e)
                {
                    CSystemLogger.WriteLog(CSystemLogger.loggingTag.ER_NT_ATTENTION, "evDocumentBookview Install", e.Message);
                    Environment.ExitCode = 1;
                }

            }
        }

        public static bool ServiceExists(string serviceName)
        {
            bool exists = false;
            ServiceController[] services = ServiceController.GetServices();

            foreach (ServiceController s in services)
            {
                // The match ignores case, so "EVDOCUMENTBOOKVIEW" still counts as present.
                if (string.Compare(s.ServiceName, serviceName, true) == 0)
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

    }
}
