/*
 * Turns a settings connection string of the form DS=<store>,<ADO.NET pairs> into a Preference
 * bound to SQL Server or DB2. It also sends an HTTP request to a configured URL to tell clients
 * that server data changed, and does nothing further when no one is listening there.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Net;
using FENDADEX.EV.Setup.Library;

namespace FENDADEX.EV.Config.Preferences
{
    /// <summary>
    /// 環境設定の入口
    /// </summary>
    public static class EVPreference
    {
        /// <summary>
        /// 環境設定の接続文字列から環境設定を作る
        /// </summary>
        /// <param name="conn">「DS=DB,driver={SQL Server};server=...;database=...;uid=...;pwd=...」
        /// または「DS=DB2,server=ホスト:ポート;database=...;uid=...;pwd=...」</param>
        /// <returns>環境設定</returns>
        public static Preference Create(string conn)
        {
            int comma = conn.IndexOf(',');
            // Only the text before the first comma selects the store, and it is trimmed and
            // compared case-insensitively; for example "ds=db2 ,server=h:50000;..." becomes DS=DB2
            // and selects DB2.
            string store = (comma < 0 ? conn : conn.Substring(0, comma)).Trim();
            DatabaseType type;
            switch (store.ToUpper())
            {
                case "DS=DB":
                    type = DatabaseType.SQLServer;
                    break;
                case "DS=DB2":
                    type = DatabaseType.DB2;
                    break;
                default:
                    throw new ArgumentException("環境設定の接続文字列が正しくありません。(" + store + ")");
            }

            //ODBC のドライバ名を除いた ADO.NET 形式の接続文字列
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            // Everything after the first comma is parsed as key=value pairs. Removing driver,
            // which only the SQL Server form carries, leaves the server, database, uid and pwd
            // pairs, and Remove does nothing when the key is absent.
            builder.ConnectionString = conn.Substring(comma + 1);
            builder.Remove("driver");
            return new Preference(type, builder.ConnectionString);
        }

        /// <summary>
        /// サーバ情報更新を各クライアントに通知する
        /// 通知先は設定 EVPreferenceNotifyUrl。通知先が待ち受けていなければ何もしない
        /// </summary>
        /// <param name="timeout">タイムアウト (ミリ秒)</param>
        public static void HttpNotify(int timeout)
        {
            WebRequest request = WebRequest.Create(ConfigurationManager.AppSettings["EVPreferenceNotifyUrl"] ?? "http://localhost/");
            request.Timeout = timeout;
            try
            {
                // A refused connection is swallowed; timeouts and HTTP error statuses still throw
                // to the caller.
                request.GetResponse().Close();
            }
            catch (WebException err) when (err.Status == WebExceptionStatus.ConnectFailure)
            {
            }
        }
    }
}
