/*
 * Asks a named server for permission to connect or disconnect by exchanging files over its
 * administrative share. requestToConnectToLTServer first checks the server version; at or below
 * the cut-off it reports success at once and skips the exchange. Otherwise it prepares a local
 * work folder, writes a request file there, and calls RequestToLTServer. That method moves the
 * file into the server's Request folder and polls the Response folder for a reply for about five
 * seconds. A reply is moved back beside the request and read, and its allow flag becomes the
 * result. setWorkFolder must run before makeRequestFilePath, because the path is built from the
 * static mWorkDi.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LeafThrough.ConnectToLTServer
{
    /// <summary>
    /// ＬＴサーバとの接続／切断を行うクラスです。
    /// </summary>
    public class ConnectToLTServer
    {

        #region "定数定義"

        /// <summary>
        /// Hidden share name on the server; RequestToLTServer builds the UNC root as
        /// \\&lt;server&gt;\LTService$ and expects the Request and Response folders below it.
        /// </summary>
        private const string CONNECT_TO_SERVER_SHARE = "LTService$";  // 接続先ＬＴサーバとの共有フォルダ名
        private const string CONNECT_TO_SERVER_REQUEST = "Request";   // 要求フォルダ名
        private const string CONNECT_TO_SERVER_RESPONSE = "Response"; // 応答フォルダ名
        /// <summary>
        /// The expected reply name is this prefix plus the request file name: a request named
        /// PC01_X is answered by Re_PC01_X.
        /// </summary>
        private const string RESPONSE_FILE_MARK = "Re_";   // 応答ファイル名先頭文字
        /// <summary>
        /// This is a relative name, so DirectoryInfo resolves it against the process's current
        /// directory at the moment of the first call.
        /// </summary>
        private const string WORK_DIR_NAME = ".ConnectWork"; // 作業用フォルダ名
        /// <summary>
        /// Counts one-second polls of the Response folder, so a reply is waited for about five
        /// seconds in total.
        /// </summary>
        private const int WAIT_UPPER_LIMIT_TIME = 5;  // 最大待制時間
        /// <summary>
        /// Parsed as an integer and compared with the server's version string; a server version of
        /// 124 or lower skips the file exchange entirely.
        /// </summary>
        private const string CONNECT_CHECK_NO_SUPPORT_SERVER_VERSION = "124"; // 当バージョンに対応していないサーバのバージョン

        #endregion

        #region メンバ変数

        /// <summary>
        /// Static, so all instances share one work folder; it stays null until setWorkFolder
        /// succeeds once and is never reset afterwards.
        /// </summary>
        private static DirectoryInfo mWorkDi = null; // 作業用フォルダのディレクトリ
        
        #endregion

        #region メソッド

        /// <summary>
        /// 該当するＬＴサーバに対して接続中止許可を要求します。
        /// </summary>
        /// <param name="inLTServerName">接続中止許可を要求するＬＴサーバ名</param>
        /// <param name="outMessage">発生したエラー内容</param>
        /// <returns>true:要求ＯＫ（接続中止許可が得られた）／false:要求ＮＧ（接続中止許可が得られなかった）</returns>
        public Boolean requestToConnectToLTServer(string inLTServerName,Boolean isWantToConnect, ref string outMessage)
        {
            // 戻り値
            Boolean retVal = false;

            // Check current server backup version and decide which LIC should be used
            if (isLTServerLICCheckVersion(inLTServerName) == false)
            {
                // For servers at or below the unsupported version, no request is sent, outMessage
                // is left untouched and the caller is told the request succeeded.
                retVal = true;
                return retVal;
            }

            // 作業用フォルダの設定
            if (! setWorkFolder())
                outMessage = "LTサーバへ接続用の作業フォルダが設定出来ません。LeafTrhough を再起動してください。";

            // 要求ファイルパスの作成
            string requestFilePath = makeRequestFilePath();

            // 要求ファイルオブジェクトの設定
            RequestFile reqFile = new RequestFile(requestFilePath);
            // The request file name also begins with this machine name; see makeRequestFilePath.
            reqFile.ClientMachineName = System.Environment.MachineName;

            // Only one of the two flags is set per request, chosen by isWantToConnect.
            if( isWantToConnect)reqFile.IsWantToConnectToServer= true;
            else reqFile.IsWantToDisconnectToServer = true;

            // 要求ファイル作成
            if (reqFile.writeRequestFile())
            {
                // 応答ファイルパスの作成
                string responseFilePath = makeResponseFilePath(requestFilePath);

                // ＬＴサーバへ接続中止要求を発行する
                string wOutMessage;
                // Blocks the calling thread for up to about five seconds while polling for the
                // reply.
                retVal = RequestToLTServer(inLTServerName,requestFilePath, responseFilePath, out wOutMessage);

                // ＬＴサーバからの応答があった場合
                if (retVal)
                {
                    // 応答ファイルオブジェクトの設定
                    ResponseFile resFile = new ResponseFile(responseFilePath);
                    // A reply that arrived but cannot be read counts as a refusal, and in that
                    // case outMessage is not changed.
                    if (resFile.readResponse())
                    {
                        // The same reply file carries both connect and disconnect answers; the
                        // requested direction selects which flag and message are used.
                        if( isWantToConnect)
                        {
                            retVal = resFile.IsEnableToConnect;
                            outMessage = resFile.MessageAboutConnectRequest;
                        }
                        else 
                        {
                            retVal = resFile.IsEnableToDsconnect;
                            outMessage = resFile.MessageAboutDisconnectRequest;
                        }
                    }
                    else
                    {
                        // 応答ファイルが読めなければ許可されていない
                        retVal = false;
                    }
                    // コネクス応答ファイルを削除する
                    resFile.deleteResponseFile();
                }
                else if (wOutMessage != null)
                {
                    // wOutMessage is null when the server's share folders were not found, so in
                    // that case outMessage keeps whatever value it had before.
                    outMessage = wOutMessage;
                }
            }

            // 戻り値を返す
            return retVal;
        }

        /// <summary>
        /// 作業用フォルダを設定します。
        /// </summary>
        /// <returns>true:設定完了／false:設定失敗</returns>
        private Boolean setWorkFolder()
        {
            // 戻り値
            Boolean retVal = true;
            // The folder is prepared only on the first call; later calls reuse the cached
            // DirectoryInfo and return true without touching the disk.
            try
            {
                // 作業用フォルダが無い場合
                if (mWorkDi == null)
                {
                    // If the folder already exists, the files left in it are deleted rather than
                    // the folder being recreated.
                    mWorkDi = new DirectoryInfo(WORK_DIR_NAME);

                    // 作業用フォルダがない場合
                    if (!mWorkDi.Exists)
                    {
                        // 作業用フォルダを生成する
                        mWorkDi.Create();
                    }
                    else
                    {
                        // 既存作業用フォルダがある場合

                        // 中に残っているファイルを削除する
                        this.cleanFolder(mWorkDi);
                    }
                }
            }
            catch (Exception)
            {
                // 作業用フォルダの設定失敗
                retVal = false;
            }
            // 戻り値を返す
            return retVal;
        }

        /// <summary>
        /// 指定フォルダ配下のファイルを削除します。
        /// </summary>
        /// <param name="inDi">対象とするフォルダのディレクトリ</param>
        private void cleanFolder(DirectoryInfo inDi)
        {
            // Deletes only files directly inside the folder; subfolders and their contents stay in
            // place.
            FileInfo[] fis = null;
            try
            {
                fis = inDi.GetFiles();
                if (fis != null && fis.Length > 0)
                {
                    foreach (FileInfo fi in fis)
                    {
                        // Each delete has its own try, so one locked file does not stop the
                        // remaining files from being removed.
                        try
                        {
                            fi.Delete();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }
        

        /// <summary>
        /// 要求ファイルのパスを生成します。
        /// </summary>
        /// <returns>要求ファイルのパス</returns>
        /// <remarks>ＬＴクライアントのマシン名＋接続年月日時で要求ファイルのパスを作製する
        /// ＬＴクライアントのマシン名を使用する為、連番は使わない</remarks>
        private string makeRequestFilePath()
        {
        
            // 戻り値用
            string retVal = null;

            // 現在日付＋時刻
            DateTime curDateTime = DateTime.Now;

            // 日付＋時刻
            string curDateTimeStr = null;
            // The date and time text comes from the current culture and is joined with no
            // separator. Only "/" and ":" are stripped, so a date of the form y/M/d and a time of
            // H:mm:ss become yMdHmmss. Names repeat if the same machine makes two requests within
            // one second. If mWorkDi is null the exception is swallowed and null is returned.
            try
            {
                // 現在日付＋時刻をストリング化
                curDateTimeStr = curDateTime.ToShortDateString() + curDateTime.ToLongTimeString();

                // "/"削除
                curDateTimeStr = curDateTimeStr.Replace("/", "");
                // ":"削除
                curDateTimeStr = curDateTimeStr.Replace(":", "");
                
                // Gives a name with no extension: machine name, an underscore, then the timestamp
                // digits.
                string requestFileName = System.Environment.MachineName.ToString() + "_" + curDateTimeStr;


                // 要求ファイルのフルパス生成
                retVal = mWorkDi.FullName + "\\" + requestFileName;
            }
            catch (Exception)
            {
            }

            // 戻り値を返す
            return retVal;
        }

        /// <summary>
        /// 応答ファイルのパスを生成します。
        /// </summary>
        /// <param name="inRequestFilePath">要求ファイルパス</param>
        /// <returns>応答ファイルパス（変換失敗の場合はNull）</returns>
        private string makeResponseFilePath(string inRequestFilePath)
        {
            // 要求ファイル情報オブジェクト
            FileInfo fi = null;

            // 戻り値
            string retVal = null;

            // A null or malformed request path makes FileInfo throw; the exception is swallowed
            // and null is returned.
            try
            {
                // ファイル情報を取得
                fi = new FileInfo(inRequestFilePath);

                // 応答ファイルのパスを生成
                retVal = fi.DirectoryName + "\\" + RESPONSE_FILE_MARK + fi.Name;

            }
            catch
            {
            }

            // 戻り値を返す
            return retVal;
        }

        /// <summary>
        /// 該当するＬＴサーバに対して操作要求（要求ファイル指定で）を発行します。
        /// </summary>
        /// <param name="inLTServer">操作要求を行うＬＴサーバ</param>
        /// <param name="inRequestFilePath">要求ファイルパス</param>
        /// <param name="inResponseFilePath">応答ファイルパス</param>
        /// <param name="outErrMessage">発生したエラー内容</param>
        /// <returns>true:要求ＯＫ／false:要求ＮＧ</returns>
        private Boolean RequestToLTServer(string inLTServer, string inRequestFilePath, string inResponseFilePath , out string outErrMessage)
        {
            // 共有フォルダ名
            string shareFolder = null;

            // 要求フォルダ名
            string requestFolder = null;

            // 応答フォルダ名
            string responseFolder = null;

            // 戻り値
            Boolean retVal = false;

            // エラーメッセージ
            outErrMessage = null;

            // 経過時間カウント用
            int elapseTime = 0;


            // Any exception, such as a failed move of the request file, ends here with false and a
            // connection-failure message.
            try
            {
                // 引数指定チェック
                if (inRequestFilePath != null && inRequestFilePath != null)
                {
                    // 共有フォルダ名を作製する
                    shareFolder = "\\\\" + inLTServer + "\\" + CONNECT_TO_SERVER_SHARE;
                    // The share and both of its subfolders must exist; otherwise nothing is sent
                    // and the method returns false with outErrMessage still null.
                    requestFolder = shareFolder + "\\" + CONNECT_TO_SERVER_REQUEST;
                    responseFolder = shareFolder + "\\" + CONNECT_TO_SERVER_RESPONSE;

                    // 相手先ＬＴサーバの共有フォルダがある場合
                    if (Directory.Exists(shareFolder) && Directory.Exists(requestFolder) && Directory.Exists(responseFolder))
                    {
                        // 要求ファイルを共有内のＬＴサーバに供給する
                        FileInfo reqFileInfo = new FileInfo(inRequestFilePath);
                        // The request keeps its local file name, which the reply name is derived
                        // from.
                        string reqFileName = reqFileInfo.Name;
                        string reqioFi = requestFolder + "\\" + reqFileName;
                        // Moving rather than copying removes the local request, so only the
                        // server's copy remains.
                        File.Move(inRequestFilePath, reqioFi);

                        // 経過時間を初期化
                        elapseTime = 0;

                        // 応答ファイル移動用ファイル情報オブジェクト
                        FileInfo resFileInfo = new FileInfo(inResponseFilePath);
                        string resFileName = resFileInfo.Name;
                        // The reply is expected in the server's Response folder, under the
                        // prefixed name from makeResponseFilePath.
                        string resoFi = responseFolder + "\\" + resFileName;
                        // The folder is checked at roughly 0, 1, 2, 3 and 4 seconds, with a
                        // one-second sleep after each check, so there are five checks in all.
                        while (elapseTime < WAIT_UPPER_LIMIT_TIME)
                        {
                            // ＬＴサーバからの応答ファイルが存在する場合
                            if (File.Exists(resoFi))
                            {
                                // The move can fail while the server is still writing the reply;
                                // the failure is ignored and the move is retried on the next poll.
                                try
                                {
                                    // ＬＴサーバらの応答ファイルをローカルへ持ってくる
                                    File.Move(resoFi, inResponseFilePath);
                                    // At this point the reply sits at the local response path,
                                    // ready for ResponseFile to read.
                                    retVal = true;
                                    break;
                                }
                                catch (Exception)
                                {
                                    // 処理なし
                                }
                            }
                            // １秒の間、処理を中断する
                            System.Threading.Thread.Sleep(1000);

                            // 経過時間カウント
                            elapseTime++;

                            // 最大待機時間に達した場合
                            if (elapseTime == WAIT_UPPER_LIMIT_TIME)
                            {
                                // Set only after the fifth check also finds no reply, just before
                                // the loop ends.
                                outErrMessage = inLTServer + " から応答がありません。";
                            }

                        }

                    }

                }

            }
            catch (Exception)
            {
                // エラー情報を設定
                outErrMessage = inLTServer + " への接続要求に失敗しました。";

            }
            // 戻り値を返す
            return retVal;
        }

        #endregion



        /// <summary>
        /// int.Parse throws on a null or non-numeric version string, and that exception is not
        /// caught here or by requestToConnectToLTServer. For example, "124" returns false and "125"
        /// returns true.
        /// </summary>
        private Boolean isLTServerLICCheckVersion(string inServerNmae)
        {
            Boolean outVal = true;
            string serverVersionInfo = ConvertPreviewData.getLTServerVersionInfo(inServerNmae);
            // 当バージョンに対応していないサーババージョンの場合
            if( int.Parse(serverVersionInfo) <= int.Parse(CONNECT_CHECK_NO_SUPPORT_SERVER_VERSION))
            {
                outVal = false;
            }
            return outVal;        
        }
    }


}
