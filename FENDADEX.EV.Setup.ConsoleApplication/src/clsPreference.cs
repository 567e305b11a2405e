/*
 * Keeps an installation record in a shared preference store in step with installing and
 * uninstalling one application. ReadPreference parses an install spec XML into the protected
 * fields: server name, guid and rollup, the install type, and an EVApplication with its
 * directories, databases, virtual directories, original settings and indexes. AddInstallInfo and
 * DeleteInstallInfo call it first. They then merge the app into, or remove it from, the XML held
 * under the key "ev_install_info", write or clear product-specific keys, and call
 * EVPreference.HttpNotify. Their store connection comes from the spec via GetPreferenceConn; the
 * other public methods take one directly.
 */
using System;
using FENDADEX.EV.Setup.Library;
using FENDADEX.EV.Config.Preferences;
using System.Xml;
using System.Data.SqlClient;
using FENDADEX.Foundation.Install.Utility;

namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// Only ReadPreference fills the protected fields, so an instance carries the values of the
    /// last spec file it read. The public lookup and update methods that take a connection string
    /// use none of these fields.
    /// </summary>
    public class clsPreference
    {
        /// <summary>
        /// True when the spec's setup element has type "1". It decides whether AddInstallInfo
        /// writes the "_enable" flags.
        /// </summary>
        protected bool IsFirstInstall;

        /// <summary>
        /// Read from the guid attribute of the spec's root preference element.
        /// </summary>
        protected string SystemGuid;
        /// <summary>
        /// The spec server's name attribute. IsAppInRemoteServer compares other servers against it,
        /// and AddInstallInfo stores it in the "_server" preference keys.
        /// </summary>
        protected string ServerName;
        /// <summary>
        /// The spec server's guid. AddInstallInfo and DeleteInstallInfo find this server's element
        /// in the stored install info by this value, not by name.
        /// </summary>
        protected string ServerGuid;
        /// <summary>
        /// Copied into the rollup attribute only when AddInstallInfo creates a new server element.
        /// </summary>
        protected string ServerRollup;
        /// <summary>
        /// Replaced by a new EVApplication on each ReadPreference call. Its Name is the key used
        /// for every app element that is added, counted or removed in the install info.
        /// </summary>
        protected EVApplication App;

        /// <summary>
        /// applicationの存在チェックを行う
        /// 外部メソッドより呼ばれる
        /// </summary>
        /// <param name="prefConn">環境設定の接続文字列</param>
        /// <param name="serverName">サーバ名</param>
        /// <param name="productName">アプリケーション名（","で区切られた場合はandで評価、"|"で区切られた場合はorで評価）</param>
        /// <returns>true:存在する、false:存在しない</returns>
        public bool CheckProductExistence(string prefConn, string serverName, string productName)
        {
            // The result stays false in three cases: the stored install info is empty, no server
            // element has the upper-cased name, or no product matches. Callers therefore cannot
            // tell "not installed" from "nothing recorded".
            bool ret = false;
            try
            {
                //プロダクト名区切り文字をまず調査する（2つ以上の場合は何もしない）
                clsConst.SEARCH_CONDITION div = clsConst.SEARCH_CONDITION.NONE;//区切り文字なし  0:","で区切られている　1:"|"で区切られている
                string[] product = null;

                // All three arguments are required. A null or empty one throws before the
                // preference store is opened.
                if (string.IsNullOrEmpty(prefConn)
                    || string.IsNullOrEmpty(serverName) || string.IsNullOrEmpty(productName))
                {
                    throw new Exception("設定されていない引数があります。");
                }

                // The AND delimiter is tested first. A name that holds both delimiters is split on
                // the AND delimiter only, so the OR delimiter stays inside the pieces, and those
                // pieces match no app unless an app name literally contains it.
                if (productName.IndexOf(clsConst.CONDITION_AND) > -1)
                {
                    div = clsConst.SEARCH_CONDITION.AND;
                }
                else if (productName.IndexOf(clsConst.CONDITION_OR) > -1)
                {
                    div = clsConst.SEARCH_CONDITION.OR;
                }

                //プロダクト名の配列作成
                switch (div)
                {
                    case clsConst.SEARCH_CONDITION.NONE://区切り文字なし
                        // Wrapping the single name in an array lets the loop below serve all three
                        // modes. With NONE neither break applies, and the one lookup alone decides
                        // the result.
                        product = new string[1] { productName };
                        break;
                    case clsConst.SEARCH_CONDITION.AND://","で区切られている
                        product = productName.Split(clsConst.CONDITION_AND);
                        break;
                    case clsConst.SEARCH_CONDITION.OR://"|"で区切られている
                        product = productName.Split(clsConst.CONDITION_OR);
                        break;
                }

                //環境設定ファイルよりインストール情報を読み込む
                Preference preference = EVPreference.Create(prefConn);
                // The install info is an XML document stored as one string value. A null or empty
                // value skips the search and leaves the result false.
                string installInfo = preference.GetPreference("ev_install_info");
                XmlDocument docInstallInfo = new XmlDocument();

                if (!string.IsNullOrEmpty(installInfo))
                {
                    docInstallInfo.LoadXml(installInfo);

                    // The server name is upper-cased before an exact, case-sensitive XPath
                    // comparison, so it matches only servers whose name attribute is stored in
                    // upper case.
                    XmlNode server = docInstallInfo.SelectSingleNode("preference/servers/server[@name=\"" + serverName.ToUpper() + "\"]");
                    if (server != null)
                    {
                        // AND and OR differ only in when the loop stops. With OR, the first found
                        // product sets true and breaks. With AND, each found product sets true,
                        // but the first missing one resets false and breaks, so true needs every
                        // piece. Example: AND over "A" and "B" where only A exists gives true
                        // after A, then false at B. OR over the same names sets true at A and ends
                        // the loop.
                        foreach (string tempProduct in product)
                        {
                            XmlNode tempApp = server.SelectSingleNode("./apps/app[@name=\"" + tempProduct + "\"]");
                            if (tempApp != null)
                            {
                                ret = true;
                                if (div == clsConst.SEARCH_CONDITION.OR)
                                {//"|"区切りの場合はいずれかが存在すれば終了する
                                    break;
                                }
                            }
                            else
                            {
                                if (div == clsConst.SEARCH_CONDITION.AND)
                                {
                                    ret = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }

        /// <summary>
        /// 共通の環境設定テーブルから指定したキーの値を取得する
        /// </summary>
        /// <param name="prefConn">環境設定の接続文字列</param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetPreference(string prefConn, string key)
        {
            // Starts as an empty string, so a key absent from the store (GetPreference returning
            // null) comes back as "" rather than null.
            string value = "";
            try
            {
                // A new Preference is created from the connection string on every call; nothing is
                // cached between calls.
                Preference preference = EVPreference.Create(prefConn);
                string temp = preference.GetPreference(key);
                if (temp != null)
                {
                    value = temp;
                }
            }
            catch
            {
                throw;
            }

            return value;
        }

        /// <summary>
        /// 共通テーブルを更新する
        /// </summary>
        /// <param name="prefConn">環境設定の接続文字列</param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="encrypt"></param>
        public void UpdatePreference(string prefConn, string key, string value, bool encrypt)
        {
            try
            {
                Preference preference = EVPreference.Create(prefConn);
                preference.SetPreference(key, value, encrypt);

                // Clients are notified only after the write returns, so a throwing SetPreference
                // sends no notification. The argument matches the one used at the end of
                // AddInstallInfo and DeleteInstallInfo.
                EVPreference.HttpNotify(30000);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Registers the application described by the spec file at prefXmlPath in the stored
        /// install info, then writes that product's system preference keys. When install info
        /// already exists, the app is merged into it. Otherwise the spec document itself, minus its
        /// setup element, becomes the install info. In both branches installXmlPath is recorded as
        /// the app's xmlpath attribute. The stored XML is written before the product keys, and
        /// clients are notified last.
        /// </summary>
        public void AddInstallInfo(string prefXmlPath, string installXmlPath)
        {
            try
            {
                // The preference connection comes from the spec's database element named "共通" via
                // GetPreferenceConn, not from a caller-supplied string, so the spec file must hold
                // that element.
                Preference preference = EVPreference.Create(this.GetPreferenceConn(prefXmlPath));
                string installInfo = preference.GetPreference("ev_install_info");
                XmlDocument docInstallInfo = new XmlDocument();
                if (!string.IsNullOrEmpty(installInfo))
                {
                    // CB_PREFERENCE テーブルにインストール情報が存在する場合，
                    // エレメント，サブエレメントの追加を実施
                    // 既存エレメントが「既設」サーバ情報、追加エレメントが「新設」。

                    //既設サーバ情報のロード
                    docInstallInfo.LoadXml(installInfo);
                    // ReadPreference must run before the code below, which reads ServerGuid,
                    // ServerName, ServerRollup and App. Passing installXmlPath makes it, rather
                    // than the spec's xmlpath, the App's InstallXmlPath.
                    ReadPreference(prefXmlPath, installXmlPath);

                    XmlNode xnServers = docInstallInfo.SelectSingleNode("/preference/servers");
                    // The existing server is found by guid, so a spec server whose name differs
                    // but whose guid matches is treated as the same server. The
                    // /preference/servers node must exist in the stored XML, or this line throws.
                    XmlNode xnExistingServer =
                        xnServers.SelectSingleNode("./server[@guid=\"" + this.ServerGuid + "\"]");
                    if (xnExistingServer != null)
                    {// 既にサーバ情報がインストール情報に存在する
                        // The existing server must have an apps node. No name check guards this
                        // append, so calling AddInstallInfo twice for the same app on the same
                        // server leaves two app elements with that name.
                        XmlElement xeApp = (XmlElement)xnExistingServer.SelectSingleNode("./apps").AppendChild(docInstallInfo.CreateElement("app"));
                        xeApp.SetAttribute("name", this.App.Name);
                        xeApp.SetAttribute("guid", this.App.AppGuid);
                        xeApp.SetAttribute("version", string.Format("{0:F2}", this.App.Version));
                        xeApp.SetAttribute("xmlpath", installXmlPath);
                        xeApp.SetAttribute("parentapp", this.App.ParentApp);
                        // bool.ToString gives "True" or "False", which Convert.ToBoolean in
                        // ReadPreference parses back.
                        xeApp.SetAttribute("customize", this.App.IsCustomized.ToString());
                        xeApp.SetAttribute("code", this.App.Code);

                        XmlNode xnDirectories = xnExistingServer.SelectSingleNode("./directories");
                        foreach (AppDirectory appDir in this.App.Directories)
                        {
                            XmlElement xeDir;
                            // Directories are shared between apps on one server and matched by
                            // name. A directory already present keeps its stored path even if the
                            // spec gives a different one; it only gains another app child naming
                            // this app.
                            xeDir = (XmlElement)xnDirectories.SelectSingleNode("./directory[@name=\"" + appDir.Name + "\"]");
                            if (xeDir == null)
                            {
                                xeDir = (XmlElement)xnDirectories.AppendChild(docInstallInfo.CreateElement("directory"));
                                xeDir.SetAttribute("name", appDir.Name);
                                xeDir.SetAttribute("path", appDir.Path);
                            }

                            // This app child is the reference DeleteInstallInfo counts: a
                            // directory whose only app child belongs to the app being uninstalled
                            // is removed as a whole.
                            XmlElement xeDirApp = (XmlElement)xeDir.AppendChild(docInstallInfo.CreateElement("app"));
                            xeDirApp.SetAttribute("name", this.App.Name);
                        }
                    }
                    else
                    {// サーバ情報がインストール情報に存在しない
                        // No element carries this server's guid, so a complete server element is
                        // built. This app is its only app, and every spec directory is listed,
                        // each referencing this app.
                        XmlElement xeServer = (XmlElement)xnServers.AppendChild(docInstallInfo.CreateElement("server"));
                        xeServer.SetAttribute("name", this.ServerName);
                        xeServer.SetAttribute("guid", this.ServerGuid);
                        xeServer.SetAttribute("rollup", this.ServerRollup);
                        XmlElement xeApps = (XmlElement)xeServer.AppendChild(docInstallInfo.CreateElement("apps"));
                        XmlElement xeApp = (XmlElement)xeApps.AppendChild(docInstallInfo.CreateElement("app"));
                        xeApp.SetAttribute("name", this.App.Name);
                        xeApp.SetAttribute("guid", this.App.AppGuid);
                        xeApp.SetAttribute("version", string.Format("{0:F2}", this.App.Version));
                        xeApp.SetAttribute("xmlpath", installXmlPath);
                        xeApp.SetAttribute("parentapp", this.App.ParentApp);
                        xeApp.SetAttribute("customize", this.App.IsCustomized.ToString());
                        xeApp.SetAttribute("code", this.App.Code);
                        XmlElement xeDirs = (XmlElement)xeServer.AppendChild(docInstallInfo.CreateElement("directories"));
                        foreach (AppDirectory appDir in this.App.Directories)
                        {
                            XmlElement xeDir = (XmlElement)xeDirs.AppendChild(docInstallInfo.CreateElement("directory"));
                            xeDir.SetAttribute("name", appDir.Name);
                            xeDir.SetAttribute("path", appDir.Path);

                            XmlElement xeDirApp = (XmlElement)xeDir.AppendChild(docInstallInfo.CreateElement("app"));
                            xeDirApp.SetAttribute("name", this.App.Name);
                        }
                    }

                    //すでに登録されているデータベースが新規追加のデータベースか判定
                    XmlNode xnDbs = docInstallInfo.SelectSingleNode("/preference/databases");
                    // Database entries live at document level, are shared by all servers and are
                    // keyed by name. A new entry is built from the setting's first AppDatabase
                    // only; an existing entry keeps its stored connection details.
                    // /preference/databases must already exist in the stored XML.
                    foreach (AppDatabaseSetting dbSetting in this.App.DatabaseSettings)
                    {
                        XmlElement xeDatabase;
                        xeDatabase = (XmlElement)xnDbs.SelectSingleNode("./database[@name=\"" + dbSetting.Name + "\"]");
                        if (xeDatabase == null)
                        {// データベースがインストール情報に存在しない
                            xeDatabase = (XmlElement)xnDbs.AppendChild(docInstallInfo.CreateElement("database"));
                            xeDatabase.SetAttribute("name", dbSetting.Name);
                            // The type is stored as the enum's integer value. Enum.Parse in
                            // ReadPreference and GetPreferenceConn accepts that numeric text as
                            // well as member names.
                            xeDatabase.SetAttribute("type", ((int)dbSetting.Databases[0].Type).ToString());
                            // SQL Server entries record the instance; any other type records
                            // servername and portno. ReadPreference and GetPreferenceConn use the
                            // same split when reading.
                            if (dbSetting.Databases[0].Type == DatabaseType.SQLServer)
                            {
                                xeDatabase.SetAttribute("instance", dbSetting.Databases[0].Instance);
                            }
                            else
                            {
                                xeDatabase.SetAttribute("servername", dbSetting.Databases[0].ServerName);
                                xeDatabase.SetAttribute("portno", dbSetting.Databases[0].PortNo);
                            }
                            xeDatabase.SetAttribute("dbname", dbSetting.Databases[0].Name);
                            xeDatabase.SetAttribute("username", dbSetting.Databases[0].UserName);
                            xeDatabase.SetAttribute("userpass", dbSetting.Databases[0].UserPassword);
                        }
                        // The app reference is added only when missing, so repeated installs of
                        // the same app, even from different servers, leave one reference per app
                        // name. This is why DeleteInstallInfo removes these shared entries only
                        // once no other server lists the app.
                        if (xeDatabase.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]") == null)
                        {
                            XmlElement xeDbApp = (XmlElement)xeDatabase.AppendChild(docInstallInfo.CreateElement("app"));
                            xeDbApp.SetAttribute("name", this.App.Name);
                        }
                    }

                    //既に存在する仮想ディレクトリでなければ、インストール情報へ登録する。
                    XmlNode xnVirDirs = docInstallInfo.SelectSingleNode("/preference/virdirs");
                    foreach (AppVirtualDir virDir in this.App.VirtualDirs)
                    {
                        XmlElement xeVirtualDir;
                        // Virtual directories follow the same shared, name-keyed pattern as
                        // databases. Each is created with its dirname only when absent, then
                        // referenced once per app name. /preference/virdirs must already exist,
                        // since it is not created here.
                        xeVirtualDir = (XmlElement)xnVirDirs.SelectSingleNode("./virdir[@name=\"" + virDir.Name + "\"]");
                        if (xeVirtualDir == null)
                        {
                            xeVirtualDir = (XmlElement)xnVirDirs.AppendChild(docInstallInfo.CreateElement("virdir"));
                            xeVirtualDir.SetAttribute("name", virDir.Name);
                            xeVirtualDir.SetAttribute("dirname", virDir.DirectoryName);
                        }
                        if (xeVirtualDir.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]") == null)
                        {
                            XmlElement xeVirtualDirApp = (XmlElement)xeVirtualDir.AppendChild(docInstallInfo.CreateElement("app"));
                            xeVirtualDirApp.SetAttribute("name", this.App.Name);
                        }
                    }

                    //アプリケーションのオリジナル情報を設定
                    XmlNode xnOrgSettings = docInstallInfo.SelectSingleNode("/preference/originalsettings");
                    // Unlike databases and virdirs, the originalsettings container is created when
                    // the stored XML lacks it, so the loop below always has a parent.
                    if (xnOrgSettings == null)
                    {
                        XmlNode xnPref = docInstallInfo.SelectSingleNode("/preference");
                        XmlElement xeTemp;
                        xeTemp = (XmlElement)xnPref.AppendChild(docInstallInfo.CreateElement("originalsettings"));
                        // Selecting again after the append yields the element just added, the only
                        // originalsettings child of the root.
                        xnOrgSettings = docInstallInfo.SelectSingleNode("/preference/originalsettings");
                    }

                    foreach (AppOriginalSetting orgSetting in this.App.OriginalSettings)
                    {
                        XmlElement xeOrgSetting;
                        xeOrgSetting = (XmlElement)xnOrgSettings.SelectSingleNode("./originalsetting[@name=\"" + orgSetting.Name + "\"]");
                        // Items are written only when the named setting is new. For an existing
                        // setting the stored items are kept and the spec's item values are
                        // ignored, though the app reference is still added.
                        if (xeOrgSetting == null)
                        {
                            xeOrgSetting = (XmlElement)xnOrgSettings.AppendChild(docInstallInfo.CreateElement("originalsetting"));
                            xeOrgSetting.SetAttribute("name", orgSetting.Name);

                            XmlElement xeItems = (XmlElement)xeOrgSetting.AppendChild(docInstallInfo.CreateElement("items"));

                            foreach (AppOrgSettingItem item in orgSetting.Items)
                            {
                                XmlElement xeItem = (XmlElement)xeItems.AppendChild(docInstallInfo.CreateElement("item"));
                                xeItem.SetAttribute("name", item.Name);
                                xeItem.SetAttribute("value", item.Value.ToString());
                            }
                        }
                        if (xeOrgSetting.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]") == null)
                        {
                            XmlElement xeOrgSettingApp = (XmlElement)xeOrgSetting.AppendChild(docInstallInfo.CreateElement("app"));
                            xeOrgSettingApp.SetAttribute("name", this.App.Name);
                        }
                    }

                    //アプリケーションの検索用インデックスの情報を設定
                    XmlNode xnCbesIndexes = docInstallInfo.SelectSingleNode("/preference/cbesindexes");
                    // The cbesindexes container is created on demand like originalsettings. Each
                    // index entry is shared by name and carries an app reference list.
                    if (xnCbesIndexes == null)
                    {
                        XmlNode xnPref = docInstallInfo.SelectSingleNode("/preference");
                        XmlElement xeTemp;
                        xeTemp = (XmlElement)xnPref.AppendChild(docInstallInfo.CreateElement("cbesindexes"));
                        xnCbesIndexes = docInstallInfo.SelectSingleNode("/preference/cbesindexes");
                    }

                    foreach (AppCBIndex cbIndex in this.App.AppIndexes)
                    {
                        XmlElement xeCbesIndex;
                        xeCbesIndex = (XmlElement)xnCbesIndexes.SelectSingleNode("./cbesindex[@name=\"" + cbIndex.Name + "\"]");
                        if (xeCbesIndex == null)
                        {
                            xeCbesIndex = (XmlElement)xnCbesIndexes.AppendChild(docInstallInfo.CreateElement("cbesindex"));
                            xeCbesIndex.SetAttribute("name", cbIndex.Name);
                            xeCbesIndex.SetAttribute("indexname", cbIndex.IndexName);
                        }
                        if (xeCbesIndex.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]") == null)
                        {
                            XmlElement xeCbesIndexApp = (XmlElement)xeCbesIndex.AppendChild(docInstallInfo.CreateElement("app"));
                            xeCbesIndexApp.SetAttribute("name", this.App.Name);
                        }
                    }
                }
                else
                {// CB_PREFERENCE テーブルにインストール情報が存在しない場合
                    // 仕様書の内容をそのままインストール情報とする

                    //指定されたインストールファイルパスを適用する
                    docInstallInfo.Load(prefXmlPath);
                    XmlNode xnApp;
                    // SelectSingleNode returns the first match, so only the first app of the first
                    // server gets the caller's installXmlPath. That app element must already carry
                    // an xmlpath attribute, or the indexer returns null and the assignment throws.
                    xnApp = docInstallInfo.SelectSingleNode("/preference/servers/server/apps/app");
                    xnApp.Attributes["xmlpath"].Value = installXmlPath;
                    XmlNode xnPref;
                    xnPref = docInstallInfo.SelectSingleNode("/preference");
                    // The setup element, which holds the install type, is dropped before storing.
                    // ReadPreference below loads the file from disk again, so IsFirstInstall is
                    // still read from it.
                    xnPref.RemoveChild(docInstallInfo.SelectSingleNode("/preference/setup"));

                    //仕様書より設定項目を読み込む
                    ReadPreference(prefXmlPath, installXmlPath);
                }


                // 環境設定テーブル の ev_install_info へ XMLを登録
                preference.SetPreference("ev_install_info", docInstallInfo.InnerXml);

                //アプリケーションの製品のみ、システムの設定情報が存在するので、他のサーバに当該アプリケーションの
                //記載がある場合、設定を行わない。
                if (!IsAppInRemoteServer(docInstallInfo))
                {//他のサーバにアプリケーションがない場合のみシステム情報を登録
                    // The switch compares App.Name with exact literal names. An app whose name
                    // matches none of these cases records only the install info.
                    switch (this.App.Name)
                    {
                        // When a "ポータル" database setting exists, the portal, notification-mail and
                        // common-log keys each come from their own settings. The "通知メール" and
                        // "共通ログ" settings must then exist, since Find returns null otherwise and
                        // the dereference throws. Without a portal setting, all seven keys come
                        // from the "共通" setting.
                        case "共通コンポーネント":
                            //接続文字列・プロダクトクラスを環境設定ファイルに書き込む
                            //ポータル
                            AppDatabaseSetting dbInstanceSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "ポータル"; });
                            if (dbInstanceSetting != null)
                            {
                                preference.SetPreference("ev_portal_store", GetStore(dbInstanceSetting.Databases[0]));
                                preference.SetPreference("ev_portal_provider_name", GetProviderName(dbInstanceSetting.Databases[0]));
                                preference.SetPreference("ev_portal_connection_string", GetConnectionString(dbInstanceSetting.Databases[0]));

                                //通知メール
                                AppDatabaseSetting dbMailSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "通知メール"; });
                                preference.SetPreference("ev_mailsmtp_provider_name", GetProviderName(dbMailSetting.Databases[0]));
                                preference.SetPreference("ev_mailsmtp_connection_string", GetConnectionString(dbMailSetting.Databases[0]));

                                //共通ログ
                                AppDatabaseSetting dbCLSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "共通ログ"; });
                                // The common-log keys use their own helpers. For DB2 the provider
                                // is "OLEDB" and the connection string is the OLE DB form from
                                // GetConnectionStringForWFAndCL; for SQL Server both match the
                                // portal keys.
                                preference.SetPreference("cl_provider_name", GetProviderNameForCommonLog(dbCLSetting.Databases[0]));
                                preference.SetPreference("cl_connection_string", GetConnectionStringForWFAndCL(dbCLSetting.Databases[0]));
                            }
                            else
                            {
                                AppDatabaseSetting dbSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "共通"; });
                                preference.SetPreference("ev_portal_store", GetStore(dbSetting.Databases[0]));
                                preference.SetPreference("ev_portal_provider_name", GetProviderName(dbSetting.Databases[0]));
                                preference.SetPreference("ev_portal_connection_string", GetConnectionString(dbSetting.Databases[0]));
                                preference.SetPreference("ev_mailsmtp_provider_name", GetProviderName(dbSetting.Databases[0]));
                                preference.SetPreference("ev_mailsmtp_connection_string", GetConnectionString(dbSetting.Databases[0]));
                                preference.SetPreference("cl_provider_name", GetProviderNameForCommonLog(dbSetting.Databases[0]));
                                preference.SetPreference("cl_connection_string", GetConnectionStringForWFAndCL(dbSetting.Databases[0]));

                            }

                            //ポータルまでの仮想ディレクトリパスをセットする
                            AppVirtualDir vdPortal = this.App.VirtualDirs.Find(delegate(AppVirtualDir virFind) { return virFind.Name == "ポータル"; });
                            // The spec must contain both the "ポータル" and "統合管理ツール" virtual
                            // directories. A missing one makes Find return null and the
                            // DirectoryName access throw.
                            preference.SetPreference("ev_portal_dirname", vdPortal.DirectoryName);

                            //統合管理ツールのインストールパスを設定する
                            AppVirtualDir vdAdmin = this.App.VirtualDirs.Find(delegate(AppVirtualDir virFind) { return virFind.Name == "統合管理ツール"; });
                            preference.SetPreference("ev_admin_dirname", vdAdmin.DirectoryName);

                            //共通コンポーネントのインストール日付を設定する
                            preference.SetPreference("ev_commoncomponent_install_date", DateTime.Today.Date.ToString(), true);
                            break;
                        // The document-management database setting is used when present, otherwise
                        // "共通", so single-database installs fill the dm_ keys from the common
                        // database.
                        case "ドキュメント管理":
                            //サーバ名をセットする
                            preference.SetPreference("ev_document_server", this.ServerName);

                            //接続文字列・プロダクトクラスを環境設定ファイルに書き込む
                            AppDatabaseSetting dbInstanceSettingDoc = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "ドキュメント管理"; });
                            if (dbInstanceSettingDoc != null)
                            {
                                preference.SetPreference("dm_provider_name", GetProviderName(dbInstanceSettingDoc.Databases[0]));
                                preference.SetPreference("dm_connection_string", GetConnectionString(dbInstanceSettingDoc.Databases[0]));
                            }
                            else
                            {
                                AppDatabaseSetting dbSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "共通"; });
                                preference.SetPreference("dm_provider_name", GetProviderName(dbSetting.Databases[0]));
                                preference.SetPreference("dm_connection_string", GetConnectionString(dbSetting.Databases[0]));
                            }
                            
                            // The enable flag is written only on a first install; later installs
                            // leave whatever value is stored.
                            if (this.IsFirstInstall)
                            {//システム新規インストールの場合は、EVアプリケーションが動作可能になるようにフラグ設定する
                                preference.SetPreference("ev_dm_enable", "1");
                            }

                            //コンポーネントをはじめてインストールする時のみ、インストール日付を設定する
                            if (string.IsNullOrEmpty(preference.GetPreference("dm_install_date")))
                            {
                                preference.SetPreference("dm_install_date", DateTime.Today.Date.ToString(), true);
                            }
                            break;
                        case "ワークフロー":
                            //サーバ名をセットする
                            preference.SetPreference("ev_workflow_server", this.ServerName);

                            //通常DB
                            AppDatabaseSetting dbInstanceSettingWf = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "ワークフロー"; });
                            if (dbInstanceSettingWf != null)
                            {
                                // The "_jinji" keys receive exactly the same provider and
                                // connection string as the main workflow keys. Both use the
                                // workflow-specific provider tokens and, for DB2, the OLE DB
                                // connection form.
                                preference.SetPreference("wf_provider_name", GetProviderNameForWorkflow(dbInstanceSettingWf.Databases[0]));
                                preference.SetPreference("wf_connection_string", GetConnectionStringForWFAndCL(dbInstanceSettingWf.Databases[0]));
                                preference.SetPreference("wf_provider_name_jinji", GetProviderNameForWorkflow(dbInstanceSettingWf.Databases[0]));
                                preference.SetPreference("wf_connection_string_jinji", GetConnectionStringForWFAndCL(dbInstanceSettingWf.Databases[0]));
                            }
                            else
                            {
                                AppDatabaseSetting dbSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "共通"; });
                                preference.SetPreference("wf_provider_name", GetProviderNameForWorkflow(dbSetting.Databases[0]));
                                preference.SetPreference("wf_connection_string", GetConnectionStringForWFAndCL(dbSetting.Databases[0]));
                                preference.SetPreference("wf_provider_name_jinji", GetProviderNameForWorkflow(dbSetting.Databases[0]));
                                preference.SetPreference("wf_connection_string_jinji", GetConnectionStringForWFAndCL(dbSetting.Databases[0]));
                            }

                            if (this.IsFirstInstall)
                            {//システム新規インストールの場合は、EVアプリケーションが動作可能になるようにフラグ設定する
                                preference.SetPreference("ev_wf_enable", "1");
                            }

                            //コンポーネントをはじめてインストールする時のみ、インストール日付を設定する
                            if (string.IsNullOrEmpty(preference.GetPreference("wf_install_date")))
                            {
                                preference.SetPreference("wf_install_date", DateTime.Today.Date.ToString(), true);
                            }
                            break;
                        case "コミュニケーション":
                            //サーバ名をセットする
                            preference.SetPreference("ev_communication_server", this.ServerName);

                            //接続文字列・プロダクトクラスを環境設定ファイルに書き込む
                            AppDatabaseSetting dbMsgDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "社内メッセージ"; });
                            // The "社内メッセージ", "ラーニング", "アンケート" and operation-log settings must
                            // exist in the spec; only "Webメール" and "掲示板" are optional.
                            preference.SetPreference("sc_message_connection_string", this.GetConnectionString(dbMsgDBSetting.Databases[0]));
                            AppDatabaseSetting dbWebmailDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "Webメール"; });
                            if (dbWebmailDBSetting != null)
                            {//エレメントが定義されている場合のみ接続文字列を環境設定ファイルに書き込む
                                preference.SetPreference("sc_webmail_connection_string", this.GetConnectionString(dbWebmailDBSetting.Databases[0]));
                            }
                            AppDatabaseSetting dbNoticeDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "掲示板"; });
                            if (dbNoticeDBSetting != null)
                            {//エレメントが定義されている場合のみ接続文字列を環境設定ファイルに書き込む
                                preference.SetPreference("sc_board_connection_string", this.GetConnectionString(dbNoticeDBSetting.Databases[0]));
                            }
                            AppDatabaseSetting dbLearningDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "ラーニング"; });
                            preference.SetPreference("sc_learning_connection_string", this.GetConnectionString(dbLearningDBSetting.Databases[0]));
                            AppDatabaseSetting dbQuestionDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "アンケート"; });
                            preference.SetPreference("sc_question_connection_string", this.GetConnectionString(dbQuestionDBSetting.Databases[0]));
                            // Both this case and the scheduler case write
                            // sc_log_connection_string, so the product installed last decides its
                            // value. Neither case in DeleteInstallInfo clears it.
                            AppDatabaseSetting dbLogDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "コミュニケーション／スケジューラ操作ログ"; });
                            preference.SetPreference("sc_log_connection_string", this.GetConnectionString(dbLogDBSetting.Databases[0]));

                            if (this.IsFirstInstall)
                            {//システム新規インストールの場合は、EVアプリケーションが動作可能になるようにフラグ設定する
                                preference.SetPreference("ev_cm_enable", "1");
                            }

                            //コンポーネントをはじめてインストールする時のみ、インストール日付を設定する
                            if (string.IsNullOrEmpty(preference.GetPreference("sc_communication_install_date")))
                            {
                                preference.SetPreference("sc_communication_install_date", DateTime.Today.Date.ToString(), true);
                            }
                            break;
                        case "スケジューラ":
                            //サーバ名をセットする
                            preference.SetPreference("ev_schedule_server", this.ServerName);

                            //接続文字列・プロダクトクラスを環境設定ファイルに書き込む
                            AppDatabaseSetting dbScheduleDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "スケジューラ"; });
                            if (dbScheduleDBSetting != null)
                            {//エレメントが定義されている場合のみ接続文字列を環境設定ファイルに書き込む
                                preference.SetPreference("sc_schedule_connection_string", this.GetConnectionString(dbScheduleDBSetting.Databases[0]));
                            }
                            AppDatabaseSetting dbMeetingDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "ミーティングコーディネイト"; });
                            preference.SetPreference("sc_meeting_connection_string", this.GetConnectionString(dbMeetingDBSetting.Databases[0]));
                            AppDatabaseSetting dbDailyReportDBSetting = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "簡易日報"; });
                            preference.SetPreference("sc_dailyreport_connection_string", this.GetConnectionString(dbDailyReportDBSetting.Databases[0]));
                            AppDatabaseSetting dbLogDBSetting2 = this.App.DatabaseSettings.Find(delegate(AppDatabaseSetting dbSettingFind) { return dbSettingFind.Name == "コミュニケーション／スケジューラ操作ログ"; });
                            preference.SetPreference("sc_log_connection_string", this.GetConnectionString(dbLogDBSetting2.Databases[0]));

                            if (this.IsFirstInstall)
                            {//システム新規インストールの場合は、EVアプリケーションが動作可能になるようにフラグ設定する
                                preference.SetPreference("ev_sc_enable", "1");
                            }

                            //コンポーネントをはじめてインストールする時のみ、インストール日付を設定する
                            if (string.IsNullOrEmpty(preference.GetPreference("sc_scheduler_install_date")))
                            {
                                preference.SetPreference("sc_scheduler_install_date", DateTime.Today.Date.ToString(), true);
                            }

                            break;
                        case "Exchange メールボックス アクセス プログラム":
                            {

                            //仮想ディレクトリ名をセットする
                            AppVirtualDir virDir = this.App.VirtualDirs.Find(delegate(AppVirtualDir virDirFind) { return virDirFind.Name == "Exchange メールボックス アクセス プログラム"; });
                            preference.SetPreference("sc_exch_vdir", virDir.DirectoryName);
                            break;
                            }
                        case "ドキュメント管理 構成管理オプション":
                            //サーバ名をセットする
                            preference.SetPreference("ev_documentcomp_server", this.ServerName);

                            //コンポーネントをはじめてインストールする時のみ、インストール日付を設定する
                            if (string.IsNullOrEmpty(preference.GetPreference("dm_commonmanagement_install_date")))
                            {
                                preference.SetPreference("dm_commonmanagement_install_date", DateTime.Today.Date.ToString(), true);
                            }
                            break;
                        case "ドキュメント管理 CADビューワオプション":
                            //コンポーネントをはじめてインストールする時のみ、インストール日付を設定する
                            if (string.IsNullOrEmpty(preference.GetPreference("dm_cadviewer_install_date")))
                            {
                                preference.SetPreference("dm_cadviewer_install_date", DateTime.Today.Date.ToString(), true);
                            }
                            break;
                        case "ドキュメント管理 GISオプション":
                            //コンポーネントをはじめてインストールする時のみ、インストール日付を設定する
                            if (string.IsNullOrEmpty(preference.GetPreference("dm_gis_install_date")))
                            {
                                preference.SetPreference("dm_gis_install_date", DateTime.Today.Date.ToString(), true);
                            }
                            break;
                        case "ドキュメント管理 オートスキャンオプション":
                            //サーバ名をセットする
                            preference.SetPreference("ev_documentautoscan_server", this.ServerName);

                            break;
                    }
                }

                //サーバ情報更新を各クライアントに通知
                EVPreference.HttpNotify(30000);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the app described by the spec at prefXmlPath from the stored install info and
        /// rolls back its product keys. Server-local entries, the app and its directories, are
        /// removed at once. Shared entries (databases, virtual directories, original settings,
        /// indexes) and the product keys are removed only when no other server lists the app. If
        /// the app is the last one anywhere, the whole install info is blanked instead.
        /// </summary>
        public void DeleteInstallInfo(string prefXmlPath)
        {
            try
            {
                // インストール情報を取得し
                Preference preference = EVPreference.Create(this.GetPreferenceConn(prefXmlPath));
                // The stored install info must hold an XML document. A null or empty value makes
                // LoadXml throw before anything is changed.
                string installInfo = preference.GetPreference("ev_install_info");
                XmlDocument docInstallInfo = new XmlDocument();
                docInstallInfo.LoadXml(installInfo);
                // The one-argument overload leaves InstallXmlPath as the spec's own xmlpath. The
                // fields it fills, chiefly ServerGuid, ServerName and App.Name, drive every lookup
                // below.
                this.ReadPreference(prefXmlPath);
                // IsLastApp only counts nodes: one server holding one app. It does not compare
                // that app's name with App.Name, so the stored value is cleared whichever app that
                // is.
                if (this.IsLastApp(docInstallInfo))
                {// アプリケーションが全て未設定の状態
                    // After this, the next AddInstallInfo takes the branch that copies the spec.
                    // docInstallInfo itself is left unchanged. If its single server's name equals
                    // ServerName, the later IsAppInRemoteServer check returns false and the
                    // product keys are rolled back.
                    preference.SetPreference("ev_install_info", "");
                }
                else
                {
                    // The server is found by guid. A guid absent from the stored XML leaves
                    // xnServer null, and IsLastAppInServer then throws.
                    XmlNode xnServer =
                        docInstallInfo.SelectSingleNode("/preference/servers/server[@guid=\"" + this.ServerGuid + "\"]");
                    // When this app is the server's only app, the whole server element is removed
                    // along with its directories, so no directory references need counting.
                    if (this.IsLastAppInServer(xnServer))
                    {//サーバに残っているアプリケーションがアンインストール対象のみの場合はサーバ情報を削除
                        XmlNode xnServers = docInstallInfo.SelectSingleNode("/preference/servers");
                        xnServers.RemoveChild(xnServer);
                    }
                    else
                    {

                        XmlNode xnApps = xnServer.SelectSingleNode("./apps");
                        XmlNode xnApp = xnApps.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]");
                        xnApps.RemoveChild(xnApp);

                        XmlNode xnDirs = xnServer.SelectSingleNode("./directories");
                        foreach (AppDirectory appDir in this.App.Directories)
                        {
                            XmlNode xnDir = xnDirs.SelectSingleNode("./directory[@name=\"" + appDir.Name + "\"]");
                            XmlNodeList xnlDirApps = xnDir.SelectNodes("./app");
                            // Directory entries are reference-counted by their app children. A
                            // count of 1 removes the whole directory, taking that sole child to be
                            // this app. Example: a directory with apps A and B loses only A's
                            // child when A is uninstalled, and is removed entirely when B is
                            // uninstalled later.
                            if (xnlDirApps.Count == 1)
                            {//アプリケーションが1つしか所有していない物理ディレクトリの場合、物理ディレクトリを削除
                                xnDirs.RemoveChild(xnDir);
                            }
                            else
                            {//そうでない場合、アプリケーション情報だけ削除
                                xnDir.RemoveChild(xnDir.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]"));
                            }
                        }
                    }

                    //他のサーバに同じアプリケーションがインストールされているかどうかで分岐する

                    if (!this.IsAppInRemoteServer(docInstallInfo))
                    {//他のサーバにアプリケーションがない場合のみ共通情報を取り除く

                        XmlNode xnDbs = docInstallInfo.SelectSingleNode("/preference/databases");
                        foreach (AppDatabaseSetting dbSetting in this.App.DatabaseSettings)
                        {
                            XmlNode xnDb = xnDbs.SelectSingleNode("./database[@name=\"" + dbSetting.Name + "\"]");
                            XmlNodeList xnlDbApps = xnDb.SelectNodes("./app");
                            // Databases use the same count-of-one rule as directories. Every
                            // database the spec lists must exist in the stored XML, or SelectNodes
                            // on the null node throws.
                            if (xnlDbApps.Count == 1)
                            {//アプリケーションが1つしか使用していないデータベースの場合、データベース情報を削除
                                xnDbs.RemoveChild(xnDb);
                            }
                            else
                            {//そうでない場合、アプリ情報のみ削除
                                xnDb.RemoveChild(xnDb.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]"));
                            }
                        }

                        XmlNode xnVirDirs = docInstallInfo.SelectSingleNode("/preference/virdirs");
                        foreach (AppVirtualDir virDir in this.App.VirtualDirs)
                        {
                            XmlNode xnVirDir = xnVirDirs.SelectSingleNode("./virdir[@name=\"" + virDir.Name + "\"]");
                            XmlNodeList xnlVirDirApps = xnVirDir.SelectNodes("./app");
                            if (xnlVirDirApps.Count == 1)
                            {//アプリケーションが1つしか使用していない仮想ディレクトリの場合、仮想ディレクトリ情報を削除
                                xnVirDirs.RemoveChild(xnVirDir);
                            }
                            else
                            {//そうでない場合、アプリ情報のみ削除
                                xnVirDir.RemoveChild(xnVirDir.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]"));
                            }
                        }

                        // Original settings and indexes use the same count-of-one rule. Both
                        // containers must exist here, because removal does not create them as
                        // AddInstallInfo does.
                        XmlNode xnOrgSettings = docInstallInfo.SelectSingleNode("/preference/originalsettings");
                        foreach (AppOriginalSetting orgSetting in this.App.OriginalSettings)
                        {
                            XmlNode xnOrgSetting = xnOrgSettings.SelectSingleNode("./originalsetting[@name=\"" + orgSetting.Name + "\"]");
                            XmlNodeList xnlOrgSetting = xnOrgSetting.SelectNodes("./app");
                            if (xnlOrgSetting.Count == 1)
                            {//アプリケーションが1つしか使用していないオリジナル情報の場合、オリジナル情報を削除
                                xnOrgSettings.RemoveChild(xnOrgSetting);
                            }
                            else
                            {//そうでない場合、アプリ情報のみ削除
                                xnOrgSetting.RemoveChild(xnOrgSetting.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]"));
                            }
                        }

                        XmlNode xnCbesIndexes = docInstallInfo.SelectSingleNode("/preference/cbesindexes");
                        foreach (AppCBIndex cbIndex in this.App.AppIndexes)
                        {
                            XmlNode xnCbesIndex = xnCbesIndexes.SelectSingleNode("./cbesindex[@name=\"" + cbIndex.Name + "\"]");
                            XmlNodeList xnlCbesIndex = xnCbesIndex.SelectNodes("./app");
                            if (xnlCbesIndex.Count == 1)
                            {//アプリケーションが1つしか使用していないCBESインデックスの場合、CBESインデックス情報を削除
                                xnCbesIndexes.RemoveChild(xnCbesIndex);
                            }
                            else
                            {//そうでない場合、アプリ情報のみ削除
                                xnCbesIndex.RemoveChild(xnCbesIndex.SelectSingleNode("./app[@name=\"" + this.App.Name + "\"]"));
                            }
                        }
                    }


                    //修正済みのインストール情報を登録する。
                    preference.SetPreference("ev_install_info", docInstallInfo.InnerXml);
                }

                // Evaluated again on the modified document. The rollback runs in both branches
                // whenever no server with another name lists the app.
                if (!this.IsAppInRemoteServer(docInstallInfo))
                {//共通環境設定のロールバック
                    // Only products with a case here are rolled back. "共通コンポーネント" and the CAD
                    // viewer and GIS options have no case, so their keys stay. Activation code and
                    // start date keys are also cleared, although AddInstallInfo does not write
                    // them.
                    switch (this.App.Name)
                    {
                        case "ドキュメント管理":
                            preference.SetPreference("ev_document_server", "");
                            preference.SetPreference("dm_provider_name", "");
                            preference.SetPreference("dm_connection_string", "");
                            // Enable flags are reset to "0" rather than emptied, while the other
                            // keys become "".
                            preference.SetPreference("ev_dm_enable", "0");
                            preference.SetPreference("dm_install_date", "");
                            preference.SetPreference("dm_activation_code", "");
                            preference.SetPreference("dm_activation_start_date", "");
                            break;
                        case "ワークフロー":

                            preference.SetPreference("ev_workflow_server", "");
                            preference.SetPreference("wf_provider_name", "");
                            preference.SetPreference("wf_connection_string", "");
                            preference.SetPreference("wf_provider_name_jinji", "");
                            preference.SetPreference("wf_connection_string_jinji", "");
                            preference.SetPreference("ev_wf_enable", "0");
                            preference.SetPreference("wf_install_date", "");
                            preference.SetPreference("wf_activation_code", "");
                            preference.SetPreference("wf_activation_start_date", "");
                            break;
                        case "コミュニケーション":
                            preference.SetPreference("ev_communication_server", "");
                            preference.SetPreference("sc_message_connection_string", "");
                            preference.SetPreference("sc_webmail_connection_string", "");
                            preference.SetPreference("sc_board_connection_string", "");
                            preference.SetPreference("sc_learning_connection_string", "");
                            preference.SetPreference("sc_question_connection_string", "");
                            preference.SetPreference("ev_cm_enable", "0");
                            preference.SetPreference("sc_communication_install_date", "");
                            preference.SetPreference("sc_communication_activation_code", "");
                            preference.SetPreference("sc_communication_activation_start_date", "");
                            break;
                        case "スケジューラ":
                            preference.SetPreference("ev_schedule_server", "");
                            preference.SetPreference("sc_schedule_connection_string", "");
                            preference.SetPreference("sc_meeting_connection_string", "");
                            preference.SetPreference("sc_dailyreport_connection_string", "");
                            preference.SetPreference("ev_sc_enable", "0");
                            preference.SetPreference("sc_scheduler_install_date", "");
                            preference.SetPreference("sc_scheduler_activation_code", "");
                            preference.SetPreference("sc_scheduler_activation_start_date", "");
                            break;
                        case "Exchange メールボックス アクセス プログラム":
                            preference.SetPreference("sc_exch_vdir", "");
                            break;
                        case "ドキュメント管理 構成管理オプション":
                            preference.SetPreference("ev_documentcomp_server", "");
                            
                            break;
                        case "ドキュメント管理 オートスキャンオプション":
                            preference.SetPreference("ev_documentautoscan_server", "");
                            break;
                    }
                }

                //サーバ情報更新を各クライアントに通知
                EVPreference.HttpNotify(30000);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns "0" for both SQL Server and DB2, and "" for any other type. AddInstallInfo
        /// stores the value as ev_portal_store.
        /// </summary>
        protected string GetStore(AppDatabase db)
        {
            string ret = "";

            try
            {
                switch (db.Type)
                {
                    case DatabaseType.SQLServer:
                    case DatabaseType.DB2:
                        ret = "0";
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }

        /// <summary>
        /// Maps the type to a provider name string, used for the ev_portal, ev_mailsmtp and dm
        /// provider keys; other types give "".
        /// </summary>
        protected string GetProviderName(AppDatabase db)
        {
            string ret = "";

            try
            {
                switch (db.Type)
                {
                    case DatabaseType.SQLServer:
                        ret = "System.Data.SqlClient";
                        break;
                    case DatabaseType.DB2:
                        ret = "IBM.Data.DB2";
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }

        /// <summary>
        /// Same as GetProviderName except that DB2 maps to "OLEDB", matching the OLE DB connection
        /// string GetConnectionStringForWFAndCL builds for DB2.
        /// </summary>
        protected string GetProviderNameForCommonLog(AppDatabase db)
        {
            string ret = "";

            try
            {
                switch (db.Type)
                {
                    case DatabaseType.SQLServer:
                        ret = "System.Data.SqlClient";
                        break;
                    case DatabaseType.DB2:
                        ret = "OLEDB";
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }

        /// <summary>
        /// Returns the lower-case tokens "sqlserver" and "db2" written to the wf_provider keys;
        /// other types give "".
        /// </summary>
        protected string GetProviderNameForWorkflow(AppDatabase db)
        {
            string ret = "";

            try
            {
                switch (db.Type)
                {
                    case DatabaseType.SQLServer:
                        ret = "sqlserver";
                        break;
                    case DatabaseType.DB2:
                        ret = "db2";
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }
        
        /// <summary>
        /// Builds a key=value string by plain concatenation. Example: SQL Server with Instance
        /// "SRV\INST", Name "evdb", UserName "u" and UserPassword "p" gives
        /// "server=SRV\INST;database=evdb;uid=u;pwd=p". For DB2 the server field joins ServerName
        /// and PortNo with ':', e.g. "server=dbhost:1234;database=evdb;uid=u;pwd=p". Other types
        /// give "".
        /// </summary>
        protected string GetConnectionString(AppDatabase db)
        {
            string ret = "";

            try
            {
                switch (db.Type)
                {
                    case DatabaseType.SQLServer:
                        // ADO.NET2.0 形式で記述。
                        ret = "server=" + db.Instance + ";database=" + db.Name + ";uid=" + db.UserName + ";pwd=" + db.UserPassword;
                        break;
                    case DatabaseType.DB2:
                        // ADO.NET2.0 形式で記述。
                        ret = "server=" + db.ServerName + ":" + db.PortNo + ";database=" + db.Name
                                + ";uid=" + db.UserName + ";pwd=" + db.UserPassword;
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }


        /*****SQLServerまたはDB2の接続文字列を組み立てて返す*****/
        protected string GetConnectionStringForWFAndCL(AppDatabase db)
        {
            // For SQL Server the result equals GetConnectionString's. For DB2 it is an OLE DB form
            // that names the provider, puts the database in Data Source and host:port in Location,
            // e.g. "Provider=IBMDADB2;Data Source=evdb;Location=dbhost:1234;uid=u;pwd=p".
            // AddInstallInfo uses it for the workflow and common-log keys.
            string ret = "";

            try
            {
                switch (db.Type)
                {
                    case DatabaseType.SQLServer:
                        ret = "server=" + db.Instance + ";database=" + db.Name + ";uid=" + db.UserName + ";pwd=" + db.UserPassword;
                        break;
                    case DatabaseType.DB2:
                        ret = "Provider=IBMDADB2;Data Source=" + db.Name + ";Location=" + db.ServerName + ":" + db.PortNo + ";uid=" + db.UserName + ";pwd=" + db.UserPassword;
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }



        /// <summary>
        /// 他のサーバに同じアプリケーションがインストールされているか
        /// </summary>
        /// <returns></returns>
        protected bool IsAppInRemoteServer(XmlDocument xml)
        {
            try
            {
                // Other servers are those whose name attribute differs from ServerName by exact,
                // case-sensitive comparison. A server element without a name attribute is not
                // selected, because an XPath 1.0 != test over an empty node-set is false. The
                // method returns true at the first such server that lists an app named App.Name.
                XmlNodeList xnlServers = xml.SelectNodes("/preference/servers/server[@name!=\"" + this.ServerName + "\"]");
                foreach (XmlNode xnServer in xnlServers)
                {
                    XmlNode xnApp = xnServer.SelectSingleNode("./apps/app[@name=\"" + this.App.Name + "\"]");
                    if (xnApp != null)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                throw;
            }

            return false;
        }

        protected bool IsLastApp(XmlDocument xml)
        {
            // True only for exactly one server element holding exactly one app. Example: one
            // server with apps A and B gives false, and two servers with one app each also give
            // false. server[1] is XPath's 1-based position, here the only server.
            bool ret = false;

            try
            {
                //サーバ数のチェック
                XmlNodeList xnlServers = xml.SelectNodes("/preference/servers/server");
                if (xnlServers.Count == 1)
                {//インストール先が1サーバであるとき
                    //アプリケーション数のチェック
                    XmlNodeList xnlApps = xml.SelectNodes("/preference/servers/server[1]/apps/app");
                    if (xnlApps.Count == 1)
                    {//アプリケーション数が1のとき
                        ret = true;
                    }
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }

        protected bool IsLastAppInServer(XmlNode xnServer)
        {
            bool ret = false;

            try
            {
                // Counts app elements under the server's apps node, so a null server throws here.
                // Returns true for exactly one app and false for zero or more than one.
                XmlNodeList xnlApps = xnServer.SelectNodes("./apps/app");
                if (xnlApps.Count == 1)
                {//アプリケーション数が1つの場合
                    ret = true;
                }
            }
            catch
            {
                throw;
            }

            return ret;
        }

        protected string GetPreferenceConn(string xmlPath)
        {
            // Builds the preference store connection string from the spec's database element named
            // "共通": ConvertDBType's prefix followed by server, database, uid and pwd fields. For a
            // type other than SQL Server, Instance holds "servername:portno", so one server field
            // serves both. Example: SQL Server with instance "SRV", dbname "evdb", user "u" and
            // pass "p" gives "DS=DB,driver={SQL Server};server=SRV;database=evdb;uid=u;pwd=p".
            string conn = "";

            try
            {
                XmlDocument xdPref = new XmlDocument();
                xdPref.Load(xmlPath);

                // The element must exist with type, dbname, username and userpass attributes, plus
                // either instance or servername and portno. Any missing one throws.
                XmlNode xnDB = xdPref.SelectSingleNode("/preference/databases/database[@name=\"共通\"]");

                //接続文字列を生成する
                AppDatabase prefDB = new AppDatabase();
                // Enum.Parse accepts either a member name or its numeric text, which is the form
                // AddInstallInfo writes.
                prefDB.Type = (DatabaseType)Enum.Parse(typeof(DatabaseType), xnDB.Attributes["type"].Value);
                if (prefDB.Type == DatabaseType.SQLServer)
                {
                    prefDB.Instance = xnDB.Attributes["instance"].Value;
                }
                else
                {
                    prefDB.Instance = xnDB.Attributes["servername"].Value + ":" + xnDB.Attributes["portno"].Value;
                }
                prefDB.Name = xnDB.Attributes["dbname"].Value;
                prefDB.UserName = xnDB.Attributes["username"].Value;
                prefDB.UserPassword = xnDB.Attributes["userpass"].Value;

                conn = ConvertDBType(prefDB.Type)
                        + "server=" + prefDB.Instance + ";database=" + prefDB.Name
                        + ";uid=" + prefDB.UserName + ";pwd=" + prefDB.UserPassword;
            }
            catch
            {
                throw;
            }

            return conn;
        }

        /// <summary>
        /// 仕様書から設定項目を全て読み込む
        /// </summary>
        /// <param name="prefXmlPath"></param>
        protected void ReadPreference(string prefXmlPath)
        {
            try
            {
                // An empty installXmlPath makes the two-argument overload take InstallXmlPath from
                // the spec's xmlpath attribute.
                ReadPreference(prefXmlPath, "");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 仕様書から設定項目を全て読み込む
        /// </summary>
        /// <param name="prefXmlPath"></param>
        protected void ReadPreference(string prefXmlPath, string installXmlPath)
        {
            try
            {
                //仕様書データを読み込む
                XmlDocument xd = new XmlDocument();
                // Parses the spec into the fields. Only the first server and its first app are
                // read, since SelectSingleNode returns the first match. Directories come from that
                // server; databases, virtual directories, original settings and indexes come from
                // the document root. Every attribute read here is required: a missing one makes
                // the indexer return null and the .Value access throw.
                xd.Load(prefXmlPath);

                //システム情報の設定
                XmlNode xn = xd.SelectSingleNode("/preference");
                this.SystemGuid = xn.Attributes["guid"].Value;
                XmlNode xnSetup = xn.SelectSingleNode("./setup");
                // Only type "1" counts as a first install. Any other value, including different
                // case or added spaces, gives false.
                this.IsFirstInstall = xnSetup.Attributes["type"].Value == "1";

                //サーバ情報の設定
                XmlNode xnServer;
                xnServer = xn.SelectSingleNode("./servers/server");
                this.ServerName = xnServer.Attributes["name"].Value;
                this.ServerGuid = xnServer.Attributes["guid"].Value;
                this.ServerRollup = xnServer.Attributes["rollup"].Value;

                XmlNode xnApp;
                xnApp = xnServer.SelectSingleNode("./apps/app");
                this.App = new EVApplication("", xnApp.Attributes["name"].Value, Convert.ToDouble(xnApp.Attributes["version"].Value));
                this.App.AppGuid = xnApp.Attributes["guid"].Value;

                // With an empty installXmlPath, InstallXmlPath falls back to the spec's xmlpath
                // attribute, which is then required.
                if (installXmlPath != "")
                {
                    this.App.InstallXmlPath = installXmlPath;
                }
                else
                {
                    this.App.InstallXmlPath = xnApp.Attributes["xmlpath"].Value;
                }
                this.App.ParentApp = xnApp.Attributes["parentapp"].Value;
                this.App.IsCustomized = Convert.ToBoolean(xnApp.Attributes["customize"].Value);

                //物理ディレクトリの設定
                XmlNode xnDirs = xnServer.SelectSingleNode("./directories");
                if (xnDirs != null)
                {
                    // Every child node is treated as an element with attributes. A comment node
                    // inside directories, databases, virdirs, originalsettings or cbesindexes has
                    // null Attributes and makes the read throw.
                    foreach (XmlNode xn1 in xnDirs.ChildNodes)
                    {
                        AppDirectory dir = new AppDirectory();
                        dir.Name = xn1.Attributes["name"].Value;
                        dir.Path = xn1.Attributes["path"].Value;
                        this.App.Directories.Add(dir);
                    }
                }

                //データベース情報の設定
                XmlNode xnDatabases = xn.SelectSingleNode("./databases");
                if (xnDatabases != null)
                {
                    foreach (XmlNode xn1 in xnDatabases.ChildNodes)
                    {
                        AppDatabaseSetting dbSetting = new AppDatabaseSetting();
                        dbSetting.Name = xn1.Attributes["name"].Value;
                        AppDatabase db = new AppDatabase();
                        db.Type = (DatabaseType)Enum.Parse(typeof(DatabaseType), xn1.Attributes["type"].Value);
                        // Uses the same type split as AddInstallInfo: SQL Server reads instance,
                        // every other type reads servername and portno. Each spec database becomes
                        // one AppDatabaseSetting holding exactly one AppDatabase, which is why
                        // other methods read Databases[0].
                        if (db.Type == DatabaseType.SQLServer)
                        {
                            db.Instance = xn1.Attributes["instance"].Value;
                        }
                        else
                        {
                            db.ServerName = xn1.Attributes["servername"].Value;
                            db.PortNo = xn1.Attributes["portno"].Value;
                        }
                        db.Name = xn1.Attributes["dbname"].Value;
                        db.UserName = xn1.Attributes["username"].Value;
                        db.UserPassword = xn1.Attributes["userpass"].Value;
                        dbSetting.Databases.Add(db);

                        this.App.DatabaseSettings.Add(dbSetting);
                    }
                }

                //仮想ディレクトリ情報の設定
                XmlNode xnVirDirs = xn.SelectSingleNode("./virdirs");
                if (xnVirDirs != null)
                {
                    foreach (XmlNode xn1 in xnVirDirs.ChildNodes)
                    {
                        AppVirtualDir vd = new AppVirtualDir();
                        vd.Name = xn1.Attributes["name"].Value;
                        vd.DirectoryName = xn1.Attributes["dirname"].Value;
                        this.App.VirtualDirs.Add(vd);
                    }
                }

                //オリジナル設定値の設定
                XmlNode xnOrgSettings = xn.SelectSingleNode("./originalsettings");
                if (xnOrgSettings != null)
                {
                    foreach (XmlNode xn1 in xnOrgSettings.ChildNodes)
                    {
                        AppOriginalSetting setting = new AppOriginalSetting();
                        setting.Name = xn1.Attributes["name"].Value;

                        // Every original setting must have an items child, whose item children
                        // supply the name and value pairs.
                        foreach (XmlNode xn2 in xn1.SelectSingleNode("./items").ChildNodes)
                        {
                            AppOrgSettingItem item = new AppOrgSettingItem();
                            item.Name = xn2.Attributes["name"].Value;
                            item.Value = xn2.Attributes["value"].Value;
                            setting.Items.Add(item);
                        }

                        this.App.OriginalSettings.Add(setting);
                    }
                }

                //CBESインデックスの設定
                XmlNode xnCbesIndexes = xn.SelectSingleNode("./cbesindexes");
                if (xnCbesIndexes != null)
                {
                    foreach (XmlNode xn1 in xnCbesIndexes.ChildNodes)
                    {
                        // Name and indexname come from each child; AddInstallInfo stores these as
                        // the cbesindex attributes.
                        AppCBIndex cbIndex = new AppCBIndex(xn1.Attributes["name"].Value, xn1.Attributes["indexname"].Value, true);
                        this.App.AppIndexes.Add(cbIndex);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        protected string ConvertDBType(DatabaseType dbType)
        {
            try
            {
                 // Supplies the prefix for the GetPreferenceConn string. SQL Server and DB2 return
                 // fixed prefixes, SQL Server's ending with ';' and DB2's with ','. Either is
                 // followed directly by "server=". Any other type returns the enum member's name
                 // with no separator.
                 switch (dbType)
                {
                    case DatabaseType.SQLServer:
                        return "DS=DB,driver={SQL Server};";
                    case DatabaseType.DB2:
                        return "DS=DB2,";
                    default:
                        return dbType.ToString();
                 }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The constructor sets nothing, so fields stay at their defaults until AddInstallInfo or
        /// DeleteInstallInfo calls ReadPreference. The methods that take a connection string need
        /// no setup.
        /// </summary>
        public clsPreference()
        {

        }
    }
}
