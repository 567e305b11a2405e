/*
 * Reads the server's reply to a connect or disconnect request from a Shift_JIS text file and
 * exposes the permission flags and messages it holds. The path is fixed at construction.
 * readResponse fills the four properties line by line and reports whether the end mark was
 * reached, and deleteResponseFile removes the file afterwards.
 */
using System;
using System.IO;
using System.Text;

namespace LeafThrough.ConnectToLTServer
{
    /// <summary>
    /// ＬＴサーバからの接続／切断の応答ファイルです。
    /// Shift_JIS で **ENABLE_TO_CONNECT:"1|0" / **MESSAGE_ABOUT_CONNECT_REQUEST:"…" /
    /// **ENABLE_TO_DISCONNECT:"1|0" / **MESSAGE_ABOUT_DISCONNECT_REQUEST:"…" / **END: を読みます。
    /// </summary>
    public class ResponseFile
    {
        /// <summary>
        /// Each key is matched as a line prefix, and the value after it must be wrapped in double
        /// quotes, for example **ENABLE_TO_CONNECT:"1".
        /// </summary>
        private const string ENABLE_TO_CONNECT = "**ENABLE_TO_CONNECT:";
        private const string MESSAGE_ABOUT_CONNECT_REQUEST = "**MESSAGE_ABOUT_CONNECT_REQUEST:";
        private const string ENABLE_TO_DISCONNECT = "**ENABLE_TO_DISCONNECT:";
        private const string MESSAGE_ABOUT_DISCONNECT_REQUEST = "**MESSAGE_ABOUT_DISCONNECT_REQUEST:";
        private const string END_MARK = "**END:";

        private string mResponseFilePath;

        /// <summary>
        /// 接続が許可されたか
        /// </summary>
        public bool IsEnableToConnect { get; private set; }

        /// <summary>
        /// 接続要求に対するメッセージ
        /// </summary>
        public string MessageAboutConnectRequest { get; private set; }

        /// <summary>
        /// 切断が許可されたか
        /// </summary>
        public bool IsEnableToDsconnect { get; private set; }

        /// <summary>
        /// 切断要求に対するメッセージ
        /// </summary>
        public string MessageAboutDisconnectRequest { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inResponseFilePath">応答ファイルのパス</param>
        public ResponseFile(string inResponseFilePath)
        {
            mResponseFilePath = inResponseFilePath;
        }

        /// <summary>
        /// 応答ファイルを読みます。
        /// </summary>
        /// <returns>true:**END: まで読めた／false:読めなかった</returns>
        public bool readResponse()
        {
            try
            {
                // Values are assigned as their lines are met, so keys read before a read failure
                // or a missing end mark keep their new values even though false is returned.
                // Properties are never reset between calls.
                foreach (string line in File.ReadAllLines(mResponseFilePath, Encoding.GetEncoding("Shift_JIS")))
                {
                    // The end mark is tested first and returns at once, so lines after it are
                    // ignored.
                    if (line.StartsWith(END_MARK))
                    {
                        return true;
                    }
                    else if (line.StartsWith(ENABLE_TO_CONNECT))
                    {
                        // Only the exact value "1" grants permission; "0", any other text or an
                        // unquoted value gives false.
                        IsEnableToConnect = getKeyValue(ENABLE_TO_CONNECT, line) == "1";
                    }
                    else if (line.StartsWith(MESSAGE_ABOUT_CONNECT_REQUEST))
                    {
                        MessageAboutConnectRequest = getKeyValue(MESSAGE_ABOUT_CONNECT_REQUEST, line);
                    }
                    else if (line.StartsWith(ENABLE_TO_DISCONNECT))
                    {
                        IsEnableToDsconnect = getKeyValue(ENABLE_TO_DISCONNECT, line) == "1";
                    }
                    else if (line.StartsWith(MESSAGE_ABOUT_DISCONNECT_REQUEST))
                    {
                        MessageAboutDisconnectRequest = getKeyValue(MESSAGE_ABOUT_DISCONNECT_REQUEST, line);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when the file has no end mark or when reading throws, for example because
            // the file does not exist yet.
            return false;
        }

        /// <summary>
        /// 応答ファイルを削除します。
        /// </summary>
        public void deleteResponseFile()
        {
            try
            {
                // File.Delete does not throw for a missing file, and any other failure is ignored
                // here.
                File.Delete(mResponseFilePath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// **KEY:"値" の行から値を取り出します。
        /// </summary>
        private static string getKeyValue(string inKeyName, string inLine)
        {
            // Takes everything after the key and strips one surrounding pair of quotes, so "OK" in
            // quotes gives OK. A value without both quotes gives an empty string, and so does a
            // bare pair of quotes.
            string value = inLine.Substring(inKeyName.Length);
            if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\""))
            {
                return value.Substring(1, value.Length - 2);
            }
            return "";
        }
    }
}
