using System;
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
        /// ログファイル(テンポラリフォルダ)に１行書き込む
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
                    File.AppendAllText(Path.Combine(Path.GetTempPath(), "LeafThroughSystemLog.txt"), line);
                }
                catch
                {
                }
            }
        }
    }
}
