using System;
using System.IO;
using System.Text;

namespace LeafThrough.ConnectToLTServer
{
    /// <summary>
    /// ＬＴサーバへの接続／切断の要求ファイルです。
    /// Shift_JIS で **CLIENT_MACHINE_NAME:"…" / **REQUEST_CONNECT:"1|0" / **REQUEST_DISCONNECT:"1|0" / **END: を書きます。
    /// </summary>
    public class RequestFile
    {
        private const string CLIENT_MACHINE_NAME = "**CLIENT_MACHINE_NAME:";
        private const string REQUEST_CONNECT = "**REQUEST_CONNECT:";
        private const string REQUEST_DISCONNECT = "**REQUEST_DISCONNECT:";
        private const string END_MARK = "**END:";

        private string mRequestFilePath;

        /// <summary>
        /// 要求元のＬＴクライアントのマシン名
        /// </summary>
        public string ClientMachineName { get; set; }

        /// <summary>
        /// 接続を要求するか
        /// </summary>
        public bool IsWantToConnectToServer { get; set; }

        /// <summary>
        /// 切断を要求するか
        /// </summary>
        public bool IsWantToDisconnectToServer { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inRequestFilePath">要求ファイルのパス</param>
        public RequestFile(string inRequestFilePath)
        {
            mRequestFilePath = inRequestFilePath;
        }

        /// <summary>
        /// 要求ファイルを書きます。
        /// </summary>
        /// <returns>true:書込み完了／false:書込み失敗</returns>
        public bool writeRequestFile()
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(mRequestFilePath, false, Encoding.GetEncoding("Shift_JIS")))
                {
                    sw.WriteLine(CLIENT_MACHINE_NAME + "\"" + ClientMachineName + "\"");
                    sw.WriteLine(REQUEST_CONNECT + "\"" + (IsWantToConnectToServer ? "1" : "0") + "\"");
                    sw.WriteLine(REQUEST_DISCONNECT + "\"" + (IsWantToDisconnectToServer ? "1" : "0") + "\"");
                    sw.WriteLine(END_MARK);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
