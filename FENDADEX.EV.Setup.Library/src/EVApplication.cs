/*
 * Models one installable application with its identity, version, install state and the lists of
 * directories, databases, virtual directories, settings and checks it needs. Its Name drives three
 * lookup tables: GetProductID gives an English identifier, GetProductCode, also read through Code,
 * gives a software code, and GetIsParentAppRequisite tells whether the parent application is
 * required. Names are matched exactly, and any unmatched name, including null, yields an empty
 * string or false rather than an exception.
 */
using System;
using System.Collections.Generic;

namespace FENDADEX.EV.Setup.Library
{
    public class EVApplication
    {
        public string ID { get; set; }
        public string AppGuid { get; set; }
        public string Name { get; set; }
        public string InstallXmlPath { get; set; }
        public bool IsInstalledInLocal { get; set; }
        public bool IsInstalledInRemote { get; set; }
        public bool IsInstalling { get; set; }
        public bool IsUninstalling { get; set; }
        /// <summary>
        /// All list properties are created empty in the constructor, so they are non-null unless a
        /// caller replaces them.
        /// </summary>
        public List<AppFunction> Functions { get; set; }
        public List<AppRequisite> Requisites { get; set; }
        public List<AppEnvironmentCheck> EnvironmentChecks { get; set; }
        public List<AppDirectory> Directories { get; set; }
        public List<AppDatabaseSetting> DatabaseSettings { get; set; }
        public List<AppVirtualDir> VirtualDirs { get; set; }
        public List<AppOriginalSetting> OriginalSettings { get; set; }
        public List<AppAutoSetting> AutoSettings { get; set; }
        public List<AppCBIndex> AppIndexes { get; set; }
        public string ParentApp { get; set; }
        public bool IsParentAppRequisite { get; set; }
        public double Version { get; set; }
        public bool IsOptionInstalled { get; set; }
        public bool IsCustomized { get; set; }
        /// <summary>
        /// Recomputed from Name on every read; the private setter stores nothing, so Code always
        /// follows the current Name.
        /// </summary>
        public string Code { 
            get { 
                return GetProductCode(); 
            }
            private set { }
        }
        /// <summary>
        /// Defaults to 5.1 and is not derived from Version.
        /// </summary>
        public double SupportedVersion { get; set; }

        /// <summary>
        /// Sets the state flags false and SupportedVersion to 5.1; ID, AppGuid and Name stay null
        /// and Version stays 0.
        /// </summary>
        public EVApplication()
        {
            IsInstalledInLocal = false;
            IsInstalledInRemote = false;
            IsInstalling = false;
            IsUninstalling = false;
            Functions = new List<AppFunction>();
            Requisites = new List<AppRequisite>();
            EnvironmentChecks = new List<AppEnvironmentCheck>();
            Directories = new List<AppDirectory>();
            DatabaseSettings = new List<AppDatabaseSetting>();
            VirtualDirs = new List<AppVirtualDir>();
            OriginalSettings = new List<AppOriginalSetting>();
            AutoSettings = new List<AppAutoSetting>();
            AppIndexes = new List<AppCBIndex>();
            IsParentAppRequisite = false;
            IsOptionInstalled = false;
            IsCustomized = false;
            SupportedVersion = 5.1;
        }

        /// <summary>
        /// Runs this() first, then gives the instance a new random AppGuid, so two objects built
        /// with the same id still differ in AppGuid.
        /// </summary>
        public EVApplication(string id, string appName, double version)
            : this()
        {
            AppGuid = Guid.NewGuid().ToString();
            ID = id;
            Name = appName;
            Version = version;
        }

        /// <summary>
        /// ProductIDを取得
        /// </summary>
        /// <returns></returns>
        public string GetProductID()
        {
            string crtProductID = "";

            // Delegates to the overload with this.Name, so a null or unknown Name returns an empty
            // string; any exception is rethrown unchanged.
            try
            {
                crtProductID = this.GetProductID(this.Name);
            }
            catch
            {
                throw;
            }

            return crtProductID;
        }

        /// <summary>
        /// ProductIDを取得
        /// </summary>
        /// <returns></returns>
        public string GetProductID(string productName)
        {
            // Local result; each case assigns exactly one identifier and breaks.
            string crtProductID = "";

            try
            {
                // Strings are compared by exact ordinal equality, so spacing, character width and
                // casing must match a label, and a null productName matches no case. Example:
                // "ワークフロー" returns "Workflow", while "ワークフロー " with a trailing space returns "".
                switch (productName)
                {
                    case "共通コンポーネント":
                        crtProductID = "CommonComponent";
                        break;
                    case "ドキュメント管理":
                        crtProductID = "Document";
                        break;
                    case "ワークフロー":
                        crtProductID = "Workflow";
                        break;
                    case "スケジューラ":
                        crtProductID = "Schedule";
                        break;
                    case "コミュニケーション":
                        crtProductID = "Communication";
                        break;
                    case "ユーザー保守ツール":
                        crtProductID = "UserTool";
                        break;
                    case "ドキュメント管理 CADビューワオプション":
                        crtProductID = "DocumentCADViewer";
                        break;
                    case "ドキュメント管理 GISオプション":
                        crtProductID = "DocumentGIS";
                        break;
                    case "ドキュメント管理 自然文検索オプション":
                        crtProductID = "DocumentNaturalLanguageSearching";
                        break;
                    case "ドキュメント管理 Webスキャンオプション":
                        crtProductID = "DocumentWebScan";
                        break;
                    case "ドキュメント管理 オートスキャンオプション":
                        crtProductID = "DocumentAutoScan";
                        break;
                    case "ドキュメント管理 構成管理オプション":
                        crtProductID = "DocumentComponentsManagement";
                        break;
                    case "ドキュメント管理 Waters連携オプション":
                        crtProductID = "DocumentWatersCooperation";
                        break;
                    case "ドキュメント管理 eTRUNK連携オプション":
                        crtProductID = "DocumenteTRUNKCooperation";
                        break;
                    case "ワークフロー SDK":
                        crtProductID = "WorkflowSDK";
                        break;
                    case "ワークフロー フォーム拡張オプション":
                        crtProductID = "WorkflowExpansionForm";
                        break;
                    case "Exchange メールボックス アクセス プログラム":
                        crtProductID = "ExchangeMailboxAccessProgram";
                        break;
                    case "ユーザー保守ツール 仮想ディレクトリ":
                        crtProductID = "UserToolVirtualDirectory";
                        break;
                    case "企業内検索オプション":
                        crtProductID = "EnterpriseSearch";
                        break;
                }
            }
            catch
            {
                throw;
            }

            // Returns "" rather than null for every unmatched input.
            return crtProductID;
        }

        /// <summary>
        /// ソフトコードを取得
        /// </summary>
        /// <returns></returns>
        public string GetProductCode()
        {
            // Same nineteen names as GetProductID, but keyed on this.Name only, with no overload
            // taking another name.
            string crtProductCode = "";

            try
            {
                // Example: Name "ワークフロー" gives "SO7726" here and "Workflow" from GetProductID;
                // unmatched names give "".
                switch (this.Name)
                {
                    case "共通コンポーネント":
                        crtProductCode = "EVCOMMON";
                        break;
                    case "ドキュメント管理":
                        crtProductCode = "SO7725";
                        break;
                    case "ワークフロー":
                        crtProductCode = "SO7726";
                        break;
                    case "スケジューラ":
                        crtProductCode = "SO7728";
                        break;
                    case "コミュニケーション":
                        crtProductCode = "SO7727";
                        break;
                    case "ユーザー保守ツール":
                        crtProductCode = "SO7729";
                        break;
                    case "ドキュメント管理 CADビューワオプション":
                        crtProductCode = "SO7731";
                        break;
                    case "ドキュメント管理 GISオプション":
                        crtProductCode = "SO7733";
                        break;
                    case "ドキュメント管理 自然文検索オプション":
                        crtProductCode = "SO7730";
                        break;
                    case "ドキュメント管理 Webスキャンオプション":
                        crtProductCode = "SO776";
                        break;
                    case "ドキュメント管理 オートスキャンオプション":
                        crtProductCode = "SO7732";
                        break;
                    case "ドキュメント管理 構成管理オプション":
                        crtProductCode = "DMCOMP";
                        break;
                    case "ドキュメント管理 Waters連携オプション":
                        // This name and the next map explicitly to an empty code, so a caller sees
                        // the same result as for an unknown Name, although GetProductID returns a
                        // non-empty identifier for both.
                        crtProductCode = "";
                        break;
                    case "ドキュメント管理 eTRUNK連携オプション":
                        crtProductCode = "";
                        break;
                    case "ワークフロー SDK":
                        crtProductCode = "SO7739";
                        break;
                    case "ワークフロー フォーム拡張オプション":
                        crtProductCode = "SO7738";
                        break;
                    case "Exchange メールボックス アクセス プログラム":
                        crtProductCode = "EXMBAP";
                        break;
                    case "ユーザー保守ツール 仮想ディレクトリ":
                        crtProductCode = "UTVDIR";
                        break;
                    case "企業内検索オプション":
                        crtProductCode = "SO8026";
                        break;
                }
            }
            catch
            {
                throw;
            }

            return crtProductCode;
        }

        /// <summary>
        /// Computes its answer from Name alone and neither reads nor writes the
        /// IsParentAppRequisite property.
        /// </summary>
        public bool GetIsParentAppRequisite()
        {
            // Defaults to false, which is also the answer for any name with no case.
            bool blnIsParentAppRequisite = false;

            try
            {
                // Only the six document-management option names return true; the four names set to
                // false give the same result as the default, and the other names known to
                // GetProductID, including the base applications and the two remaining
                // document-management options, also return false.
                switch (this.Name)
                {
                    case "ドキュメント管理 CADビューワオプション":
                        blnIsParentAppRequisite = true;
                        break;
                    case "ドキュメント管理 GISオプション":
                        blnIsParentAppRequisite = true;
                        break;
                    case "ドキュメント管理 自然文検索オプション":
                        blnIsParentAppRequisite = true;
                        break;
                    case "ドキュメント管理 Webスキャンオプション":
                        blnIsParentAppRequisite = true;
                        break;
                    case "ドキュメント管理 オートスキャンオプション":
                        blnIsParentAppRequisite = true;
                        break;
                    case "ドキュメント管理 構成管理オプション":
                        blnIsParentAppRequisite = true;
                        break;
                    case "ワークフロー フォーム拡張オプション":
                        blnIsParentAppRequisite = false;
                        break;
                    case "ワークフロー SDK":
                        blnIsParentAppRequisite = false;
                        break;
                    case "Exchange メールボックス アクセス プログラム":
                        blnIsParentAppRequisite = false;
                        break;
                    case "企業内検索オプション":
                        blnIsParentAppRequisite = false;
                        break;
                }
            }
            catch
            {
                throw;
            }

            return blnIsParentAppRequisite;
        }
    }
}
