using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using LeafThroughPlugIn;
using StartSetup;

namespace LeafThrough
{
    /// <summary>
    /// Form1 の各パートが使い、どのパートも宣言していないフィールド・定数・メソッド
    /// </summary>
    public partial class Form1 : Form, IPlugInHost
    {
        #region 定数

        /// <summary>ShellExecuteEx の fMask 値 (ツリーの選択中フォルダのイメージ番号としても使われる)</summary>
        private const int SEE_MASK_INVOKEIDLIST = 0x0000000C;

        /// <summary>LeafThrough 本体の実行ファイル名</summary>
        private const string LEAF_THROUGH_EXE = "LeafThrough.exe";

        /// <summary>Contents Viewer の実行ファイル名</summary>
        private const string LEAF_THROUGH_CV_EXE = "LeafThroughCV.exe";

        /// <summary>Contents Viewer LTB の実行ファイル名</summary>
        private const string LEAF_THROUGH_CV_LTB_EXE = "LeafThroughCV_LTB.exe";

        /// <summary>閲覧用データ作成プログラムの実行ファイル名</summary>
        private const string PREVIEW_CREATER_EXE = "PreviewCreator.exe";

        /// <summary>サーバのプレビュー用共有フォルダ名</summary>
        private const string SERVER_PREVIEWFOLDER = "LTPreview$";

        /// <summary>ローカル検索を表す値 (リソースキーとしても使う)</summary>
        private const string DIRSEARCH_LOCAL = "LOCAL";

        #endregion

        #region ツリーのイメージ番号

        /// <summary>
        /// ツリーノードのイメージ番号
        /// </summary>
        private enum iconImage
        {
            searchFolderClose = 3,
            directory = 11
        }

        /// <summary>
        /// ツリーノードのイメージ番号 (お気に入り)
        /// </summary>
        private enum ImageIndex
        {
            OPEN_FOLDER_MARK = 11
        }

        #endregion

        #region フィールド

        /// <summary>リソース文字列マネージャ (スレッド処理の static メソッドからも参照する)</summary>
        private static ResourceManager rm = null;

        private StartSetupParam.BootType bootType;
        private LicenseType licenseType;
        private bool setUpParamsFromStartSetupParamsFlag = false;
        private bool mInitializeCompleteFlag = false;
        private bool startUpDialog = false;
        private bool debugMode = false;
        private bool mIsRenameAndMove = false;
        private string demoFile = null;
        private string mainWindowTitle = null;
        private string showMessage = null;
        private string fontName = Control.DefaultFont.Name;
        private bool CONNECT_CHECK_TO_LTSERVER = false;

        // ツリービュー
        private TreeNode desktopNode;
        private TreeNode dnMyDrives;
        private TreeNode favoriteNode;
        private TreeNode specialFiles;
        private TreeNode currentNode;
        private TreeNode dekTopSearch;
        private TreeNode deskTopServerSearch;
        private TreeNode internet;
        private TreeNode selectedWebNode;
        private List<string> searchKeyList;
        private List<string> internetList;
        private List<WDSearchKeyInfo> mServerSearchKeyInfoList;
        private bool mIsOpenScreenPageFlag = true;
        private bool mUpdateTreeviewFlag = false;
        private bool showSubFolderSW = false;
        private Point mRightClickTreePoint;
        private string _place;
        private Bookmark.Bookmark bookmark;
        private SearchByKeyword.SearchByKeywordControl mSearchByKeyword;

        // ディレクトリ名検索
        private string _dir_search_Drive;
        private string _dir_search_Drive_uncPath;
        private string _dir_search_Keyword;

        // 表示ファイル
        private List<DisplayFile> specialFilesList = null;
        private List<string> diffObjList = null;
        private DSXContainer readContainer;
        private string[] doDownloadLtfArgs = null;
        private bool doDownloadLtfFlag = false;
        private string infoDispObjectFlipPage = null;
        private Thread threadDoFastMultiViewerControlFunc;

        // 画面
        private Cursor preCursor = null;
        private object toolTipDispObject = null;
        private int lastScrollValue = 0;
        private int checkMemCnt = 0;
        private bool checkMemShow = false;
        private bool textChangedEvent = false;
        private FormWindowState prevFormState;
        private FormBorderStyle prevFormStyle;
        private Size prevFormSize;
        private int splitterDistance;
        private int splitterWidth;
        private Form1SettingDialog DialogObj;

        // LTサーバ
        private int _timer = 0;
        private List<LTServer> mUserSettingPreviewServersList = new List<LTServer>();
        private ConnectToLTServer.ConnectToLTServer mRequestToServer = new ConnectToLTServer.ConnectToLTServer();

        #endregion

        #region ツリービュー

        private void InitializeTreeView()
        {
            throw new NotImplementedException("tree: InitializeTreeView");
        }

        private void AfterSelect(TreeNode node)
        {
            throw new NotImplementedException("tree: AfterSelect");
        }

        private TreeNode AddNode(TreeNodeCollection nodes, TreeNode node)
        {
            throw new NotImplementedException("tree: AddNode");
        }

        private void AddDrivers(TreeNode node)
        {
            throw new NotImplementedException("tree: AddDrivers");
        }

        private void AddDirectories(TreeNode node)
        {
            throw new NotImplementedException("tree: AddDirectories");
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            AfterSelect(e.Node);
        }

        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            throw new NotImplementedException("tree: treeView1_AfterExpand");
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            throw new NotImplementedException("tree: treeView1_NodeMouseClick");
        }

        private void DrawOutlookNode()
        {
            throw new NotImplementedException("Outlook: DrawOutlookNode");
        }

        private void RemoveOutlookNode()
        {
            throw new NotImplementedException("Outlook: RemoveOutlookNode");
        }

        private void DrawNotesNode()
        {
            throw new NotImplementedException("Notes: DrawNotesNode");
        }

        private void RemoveNotesNode()
        {
            throw new NotImplementedException("Notes: RemoveNotesNode");
        }

        private void AddSecondNotesNode()
        {
            throw new NotImplementedException("Notes: AddSecondNotesNode");
        }

        private string ConvertToNotesFolder(string inFolder)
        {
            throw new NotImplementedException("Notes: ConvertToNotesFolder");
        }

        private string ConvertToNotesPath(string inPath)
        {
            throw new NotImplementedException("Notes: ConvertToNotesPath");
        }

        private void DrawWebDAVServerNode()
        {
            throw new NotImplementedException("WebDAV: DrawWebDAVServerNode");
        }

        private void RemoveWebDAVServerNode()
        {
            throw new NotImplementedException("WebDAV: RemoveWebDAVServerNode");
        }

        private void AddSecondWebDAVServerNode()
        {
            throw new NotImplementedException("WebDAV: AddSecondWebDAVServerNode");
        }

        /// <summary>
        /// WebDAV サーバのノードが指すフォルダのファイル一覧を取得する
        /// </summary>
        /// <param name="inNode">WebDAV サーバのノード</param>
        /// <param name="inFlag">(呼出し元はいずれも false)</param>
        /// <param name="inSubFolder">サブフォルダも含めるか</param>
        private static List<string> getServerFiles(TreeNode inNode, bool inFlag, bool inSubFolder)
        {
            throw new NotImplementedException("WebDAV: getServerFiles");
        }

        /// <summary>
        /// 検索結果ノードのテキストから検索キーワードを取り出す
        /// </summary>
        public static string GetSearchKeyWordFromNodeText(string inNodeText)
        {
            throw new NotImplementedException("search: GetSearchKeyWordFromNodeText");
        }

        /// <summary>
        /// 検索結果ノードのテキストから検索場所のパスを取り出す
        /// </summary>
        public static string GetSearchPlacePathFromNodeText(string inNodeText)
        {
            throw new NotImplementedException("search: GetSearchPlacePathFromNodeText");
        }

        #endregion

        private void LoadPlugins()
        {
            throw new NotImplementedException("plug-ins: LoadPlugins");
        }

        /// <summary>
        /// -demo で指定されたデモファイルを進める (タイマーから呼ばれる)
        /// </summary>
        /// <param name="inInterval">タイマー間隔 (ミリ秒)</param>
        private void DoDemoFile(int inInterval)
        {
            throw new NotImplementedException("demo: DoDemoFile");
        }

        #region LTサーバのリスト

        private void setupLTServersList(List<string> inServerNames)
        {
            throw new NotImplementedException("LT server: setupLTServersList");
        }

        /// <summary>
        /// 接続できるLTサーバの名前の一覧を返す
        /// </summary>
        private List<string> getConnectableLTServers()
        {
            List<string> list = new List<string>();
            foreach (LTServer server in mUserSettingPreviewServersList)
            {
                if (server.mIsEnableToConnect)
                {
                    list.Add(server.mLTServerName);
                }
            }
            return list;
        }

        /// <summary>
        /// リストに登録済みのLTサーバを名前で探す (無ければ null)
        /// </summary>
        private LTServer getAlreadyLTServerFromList(string inServerName)
        {
            foreach (LTServer server in mUserSettingPreviewServersList)
            {
                if (String.Compare(server.mLTServerName, inServerName, true) == 0)
                {
                    return server;
                }
            }
            return null;
        }

        /// <summary>
        /// LTサーバをリストから外す
        /// </summary>
        private void delLTServerFromList(LTServer inServer)
        {
            mUserSettingPreviewServersList.Remove(inServer);
        }

        private void connectCheckFromTimer()
        {
            throw new NotImplementedException("LT server: connectCheckFromTimer");
        }

        private void applyConnectCheckFromTimer()
        {
            throw new NotImplementedException("LT server: applyConnectCheckFromTimer");
        }

        private void disConnectToAllLTServers()
        {
            throw new NotImplementedException("LT server: disConnectToAllLTServers");
        }

        #endregion
    }
}
