/*
 * Runs as a Windows service that starts a preview creator on a background thread and stops it
 * again when the service stops or the system shuts down. The start thread stores the creator in
 * the static creatorMain field, and the stop thread reads it from there. If a stop arrives before
 * the start thread has assigned that field, nothing is stopped. A failure during start is logged
 * and the service stops itself.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using LeafThrough;

namespace LTService
{
    public class Service : ServiceBase
    {
        /// <summary>
        /// コンポーネント
        /// </summary>
        private IContainer components = null;
        private System.Diagnostics.EventLog eventLog;

        /// <summary>
        /// ファイル監視およびプレビュー作成メインプログラム
        /// </summary>
        private static PreviewCreator.PreviewCreatorMain creatorMain = null;

        /// <summary>
        /// アンマネージリソースの解放、またはリセットに関連付けられているアプリケーション定義のタスクを実行します。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true、それ以外の場合は false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.eventLog = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog)).BeginInit();
            this.AutoLog = true;
            this.CanShutdown = true;
            this.CanStop = true;
            this.ServiceName = "evDocumentBookview";
            ((System.ComponentModel.ISupportInitialize)(this.eventLog)).EndInit();

        }


        #endregion

        /// <summary>
        /// Relative paths used later resolve against the executable's folder, because the current
        /// directory is changed here before InitializeComponent runs. Without this, a service
        /// process starts in the system directory.
        /// </summary>
        public Service()
        {
            // カレントディレクトリを実行ファイルのあるディレクトリに変更
            Environment.CurrentDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

            InitializeComponent();
        }

        /// <summary>
        /// Returns at once, so the service control manager is not kept waiting while the watcher
        /// initializes. Being a background thread, it does not keep the process alive on exit.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // 監視開始
            Thread threadInstance
                = new Thread(ThreadStartWatchingTask);
            threadInstance.IsBackground = true;
            threadInstance.Start();

            // This entry marks that the thread was launched, not that watching has begun.
            EventLog.WriteEntry(string.Format("OnStart: {0}", DateTime.Now));
        }

        /// <summary>
        /// Join blocks until StopWatching returns, so any event in progress finishes before the
        /// stop is reported. The 2000 ms extra-time request is made only after that wait.
        /// </summary>
        protected override void OnStop()
        {
            // 監視停止
            // イベントが処理中であれば、その終了を待機する
            Thread threadInstance
                = new Thread(ThreadStopWatchingTask);
            threadInstance.IsBackground = true;
            threadInstance.Start();
            threadInstance.Join();
            RequestAdditionalTime(2000);

            EventLog.WriteEntry(string.Format
                ("OnStop: {0}"
                , DateTime.Now));

            // Reports a normal, error-free stop to the service control manager.
            this.ExitCode = 0;
        }

        /// <summary>
        /// Follows the same stop path as OnStop but requests no extra time and sets no exit code.
        /// </summary>
        protected override void OnShutdown()
        {
            // イベントが処理中であれば、その終了を待機する
            Thread threadInstance
                = new Thread(ThreadStopWatchingTask);
            threadInstance.IsBackground = true;
            threadInstance.Start();
            threadInstance.Join();

            EventLog.WriteEntry(String.Format
                ("OnShutdown: {0}"
                , DateTime.Now));
        }

        /// <summary>
        /// 監視開始処理
        /// </summary>
        private void ThreadStartWatchingTask()
        {
            try
            {
                // This call must come first, because it can set the flag that is tested next. That
                // flag decides whether the setup parameters receive the extra command-line
                // argument.
                PreviewCreator.PreviewCreatorMain.eValueNSInit();

                LeafThrough.FastMultiViewerControl fmv = new LeafThrough.FastMultiViewerControl();

                // StartSetupパラメータ
                StartSetup.StartSetupParam setupParam;

                // setupParam初期化
                if (LeafThrough.Preview.eValueNS_Flag == true)
                {
                    // eValueNS 起動
                    setupParam = new StartSetup.StartSetupParam(new string[] { "-eValueNS" });
                }
                else
                {
                    // PreviewTool 起動
                    setupParam = new StartSetup.StartSetupParam();
                }


                string previewPath = setupParam.getPreviewFolderPath();

                // プレビューフォルダ
                if (previewPath != null && 0 < previewPath.Length)
                {
                    fmv.SetPreviewFolder(previewPath);
                }

                // プログラムの起動
                creatorMain = new PreviewCreator.PreviewCreatorMain(
                    fmv,
                    setupParam
                    );

                // 監視開始
                creatorMain.StartWatching();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, without the stack trace.
                CSystemLogger.WriteLog(CSystemLogger.loggingTag.ER_NT_ATTENTION, "evDocumentBookview Service::ThreadStartWatchingTask", ex.Message);
                // 監視できないまま実行中と見せないよう、サービスを止める
                Stop();
            }

            return;
        }

        /// <summary>
        /// 監視停止処理
        /// </summary>
        private void ThreadStopWatchingTask()
        {
            // ファイル監視及びプレビュー作成処理を停止する
            try
            {
                // Null when the start thread has not yet assigned the creator, or when it failed
                // before assigning it.
                if (creatorMain != null)
                {
                    creatorMain.StopWatching();
                }
            }

            catch (Exception ex)
            {
                // The exception is swallowed, so OnStop and OnShutdown still write their log entry
                // and finish.
                CSystemLogger.WriteLog(CSystemLogger.loggingTag.ER_NT_ATTENTION, "evDocumentBookview Service::ThreadStopWatchingTask", ex.Message);
            }

            return;
        }

    }
}
