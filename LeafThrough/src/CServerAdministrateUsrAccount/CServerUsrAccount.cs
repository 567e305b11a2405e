using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CServerAdministrateUsrAccount
{
    /// <summary>
    /// 登録済み WebDAV サーバのユーザアカウント (ツリーノードの Tag)。
    /// 1 サーバ 1 ファイルで、アプリケーションデータ (param.txt のフォルダ) の Server フォルダに Shift_JIS の **KEY:"値" 形式で保存する。
    /// </summary>
    public class CServerUsrAccount
    {
        private const string SERVER_NAME = "**SERVER_NAME:";
        private const string SERVER_URI = "**SERVER_URI:";
        private const string USER_NAME = "**USER_NAME:";
        private const string PASSWORD = "**PASSWORD:";

        /// <summary>サーバの表示名</summary>
        public string ServerName;
        /// <summary>サーバ (公開フォルダ) の URI</summary>
        public string ServerUri;
        /// <summary>ユーザ名</summary>
        public string UserName;
        /// <summary>パスワード</summary>
        public string Password;

        /// <summary>
        /// サーバの URI を取得する。
        /// </summary>
        public string getServerUri()
        {
            return ServerUri;
        }

        /// <summary>登録ファイルのフォルダ</summary>
        public static string StoreFolder
        {
            get { return Path.Combine(StartSetup.StartSetupParam.GetApplicationDataPath(), "Server"); }
        }

        private string storePath()
        {
            return Path.Combine(StoreFolder, String.Join("_", ServerName.Split(Path.GetInvalidFileNameChars())) + ".server");
        }

        /// <summary>登録を保存する</summary>
        public void Save()
        {
            Directory.CreateDirectory(StoreFolder);
            File.WriteAllLines(storePath(), new string[] {
                SERVER_NAME + "\"" + ServerName + "\"", SERVER_URI + "\"" + ServerUri + "\"",
                USER_NAME + "\"" + UserName + "\"", PASSWORD + "\"" + Password + "\"" }, Encoding.GetEncoding("Shift_JIS"));
        }

        /// <summary>登録を削除する</summary>
        public void Delete()
        {
            File.Delete(storePath());
        }

        /// <summary>
        /// 登録済みのサーバを名前順に読む。
        /// </summary>
        public static List<CServerUsrAccount> LoadAll()
        {
            List<CServerUsrAccount> list = new List<CServerUsrAccount>();
            if (!Directory.Exists(StoreFolder))
            {
                return list;
            }
            foreach (string file in Directory.GetFiles(StoreFolder, "*.server"))
            {
                CServerUsrAccount account = new CServerUsrAccount();
                foreach (string line in File.ReadAllLines(file, Encoding.GetEncoding("Shift_JIS")))
                {
                    string value = line.Substring(line.IndexOf(':') + 1).Trim('"');
                    if (line.StartsWith(SERVER_NAME)) account.ServerName = value;
                    else if (line.StartsWith(SERVER_URI)) account.ServerUri = value;
                    else if (line.StartsWith(USER_NAME)) account.UserName = value;
                    else if (line.StartsWith(PASSWORD)) account.Password = value;
                }
                if (account.ServerName != null && account.ServerUri != null)
                {
                    list.Add(account);
                }
            }
            list.Sort(delegate(CServerUsrAccount a, CServerUsrAccount b) { return String.Compare(a.ServerName, b.ServerName); });
            return list;
        }

        /// <summary>
        /// URI がどの登録済みサーバの下にあるかを探す (無ければ null)。
        /// </summary>
        public static CServerUsrAccount FindByUri(string inUri)
        {
            foreach (CServerUsrAccount account in LoadAll())
            {
                if (inUri.StartsWith(account.ServerUri.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                {
                    return account;
                }
            }
            return null;
        }
    }
}
