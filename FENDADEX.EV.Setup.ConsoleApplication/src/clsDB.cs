/*
 * Runs a SQL script file against SQL Server or DB2. It splits the script into batches on lines
 * that hold only GO and executes them in order over one open connection, reporting failure as a
 * message string instead of throwing.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using FENDADEX.EV.Setup.Library;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// データベース操作クラス
    /// </summary>
    public class clsDB
    {
        /// <summary>
        /// DBのスクリプトを実行する
        /// スクリプトは「GO」だけの行でバッチに分けて順に実行する
        /// </summary>
        /// <param name="server">サーバー (SQL Server: インスタンス、DB2: サーバー名:ポート番号)</param>
        /// <param name="dbName">データベース名</param>
        /// <param name="userName">ユーザー名</param>
        /// <param name="password">パスワード</param>
        /// <param name="scriptPath">スクリプトファイルのパス</param>
        /// <param name="type">データベースの種類</param>
        /// <returns>成功時は空文字、失敗時はエラー内容</returns>
        public string ExecuteQuerySQL(string server, string dbName, string userName, string password, string scriptPath, DatabaseType type)
        {
            try
            {
                string script = File.ReadAllText(scriptPath);
                DbAccess dbAccess = new DbAccess(type);
                using (DbConnection con = dbAccess.CreateConnection("server=" + server + ";database=" + dbName + ";uid=" + userName + ";pwd=" + password))
                {
                    con.Open();
                    // Multiline lets ^ and $ match at each line, \s* absorbs the CR of CRLF
                    // endings, and case is ignored, so "go" alone on a line also splits. For
                    // "A\r\nGO\r\nB\r\nGO\r\n" the pieces are A, B and a whitespace tail.
                    foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        // Whitespace-only pieces, such as the text after a final GO, are skipped.
                        if (batch.Trim() == "")
                            continue;
                        using (DbCommand cmd = con.CreateCommand())
                        {
                            cmd.CommandText = batch;
                            // Batches run without a transaction, so when one fails the earlier
                            // ones stay applied and the catch returns the error message.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                return "";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }
    }
}
