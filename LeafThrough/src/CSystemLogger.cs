using System;
using System.Diagnostics;
using System.IO;

namespace LeafThrough
{
    /// <summary>
    /// システムログの出力
    /// </summary>
    public class CSystemLogger
    {
        /// <summary>
        /// ログの種別
        /// </summary>
        public enum loggingTag
        {
            SYSTEM,
            WARN,
            LOGGING_ERROR,
            ER_NT_ATTENTION
        }

        private static readonly object lockObj = new object();

        /// <summary>
        /// ログの書き先(設定 LOG_TYPE: File = テンポラリフォルダのログファイル、System = イベントログ)
        /// </summary>
        public static StartSetup.StartSetupParam.LogType LogType = StartSetup.StartSetupParam.LogType.File;

        /// <summary>イベントログのソース名</summary>
        private const string EVENT_SOURCE = "LeafThrough";

        /// <summary>
        /// ログを１行書き込む(LogType の書き先へ)
        /// </summary>
        /// <param name="tag">ログの種別</param>
        /// <param name="place">発生場所</param>
        /// <param name="message">メッセージ</param>
        public static void WriteLog(loggingTag tag, string place, string message)
        {
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + tag + "\t" + place + "\t" + message + Environment.NewLine;
            lock (lockObj)
            {
                try
                {
                    if (LogType == StartSetup.StartSetupParam.LogType.System)
                    {
                        EventLog.WriteEntry(EVENT_SOURCE, tag + "\t" + place + "\t" + message, tag == loggingTag.SYSTEM ? EventLogEntryType.Information : EventLogEntryType.Warning);
                        return;
                    }
                    File.AppendAllText(Path.Combine(Path.GetTempPath(), "LeafThroughSystemLog.txt"), line);
                }
                catch
                {
                }
            }
        }
    }
}
