/*
 * Builds the main form's folder tree and decides what the viewer shows when a tree node is chosen.
 * It also parses the "keyword (place)" text of search-result nodes, loads plug-ins, steps through
 * a demo file on a timer, and keeps the list of LT servers with their connection state. The node
 * fields (desktopNode, favoriteNode, internet, dekTopSearch and others) tell AfterSelect and the
 * right-click handler what kind of node was picked. AddDrivers and AddDirectories add children
 * through AddNode, so they can run again on each select or expand without making duplicates.
 * setupLTServersList fills mUserSettingPreviewServersList. connectCheckFromTimer checks those
 * servers on a background thread, applyConnectCheckFromTimer copies the results back, and
 * disConnectToAllLTServers releases every connected server.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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
            /// <summary>
            /// Same value as iconImage.directory, so the favourites node gets the same image as an
            /// ordinary folder.
            /// </summary>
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
        // -demo の手順、今の手順 (-1 = まだ)、その表示時間と経過時間 (ミリ秒)
        private List<string> mDemoSteps = null;
        private int mDemoStep = -1;
        private int mDemoWait = 0;
        private int mDemoElapsed = 0;
        private string mainWindowTitle = null;
        private string showMessage = null;
        private string fontName = Control.DefaultFont.Name;
        /// <summary>
        /// When false, setupLTServersList adds servers without asking them for a connection, so
        /// mIsEnableToConnect keeps whatever value LTServer gives it.
        /// </summary>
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
        /// <summary>
        /// Cleared by InitializeTreeView when start-up should show specified files or a downloaded
        /// .ltf instead of the usual opening page.
        /// </summary>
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
        /// <summary>
        /// One entry per server name, compared without case. It is read and written on the UI
        /// thread; the timer's check thread only sees a copy of the names.
        /// </summary>
        private List<LTServer> mUserSettingPreviewServersList = new List<LTServer>();
        /// <summary>
        /// The same connection object is used for connect checks, the timer thread's requests and
        /// the final disconnects.
        /// </summary>
        private ConnectToLTServer.ConnectToLTServer mRequestToServer = new ConnectToLTServer.ConnectToLTServer();

        #endregion

        #region ツリービュー

        /// <summary>
        /// フォルダツリーを作る。デスクトップ (利用者のデスクトップフォルダ) の下にマイコンピュータと
        /// そのドライブ、デスクトップのフォルダ。並んでお気に入り、設定で有効なノード (インターネット、
        /// Outlook、Notes、WebDAV)、起動引数で指定されたファイル (-f/-sf) のノード。
        /// </summary>
        private void InitializeTreeView()
        {
            // All the fixed top-level nodes are added inside one BeginUpdate/EndUpdate pair, so
            // the tree repaints once. The Outlook, Notes and WebDAV nodes are added after
            // EndUpdate.
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();

            // The Tag holds a real folder path, so AddDirectories and AfterSelect handle the
            // desktop node like any other folder.
            desktopNode = new TreeNode(rm.GetString("DESKTOP"));
            desktopNode.Tag = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            desktopNode.ImageIndex = (int)iconImage.directory;
            desktopNode.SelectedImageIndex = 12;
            treeView1.Nodes.Add(desktopNode);

            // My Computer has no Tag. AddDirectories therefore skips it, and AfterSelect catches
            // it by reference before the generic folder branch.
            dnMyDrives = new TreeNode(rm.GetString("MY_COMPUTER"));
            dnMyDrives.ImageIndex = (int)iconImage.directory;
            dnMyDrives.SelectedImageIndex = 12;
            desktopNode.Nodes.Add(dnMyDrives);
            AddDrivers(dnMyDrives);
            // This runs after My Computer is added, so the desktop's own folders come after it; a
            // desktop folder with the same text as an existing child is not added twice.
            AddDirectories(desktopNode);

            favoriteNode = new TreeNode(rm.GetString("FAVORITE"));
            favoriteNode.ImageIndex = (int)ImageIndex.OPEN_FOLDER_MARK;
            favoriteNode.SelectedImageIndex = 12;
            treeView1.Nodes.Add(favoriteNode);

            if (startSetup.getIsEnableWeb())
            {
                internet.ImageIndex = (int)iconImage.directory;
                internet.SelectedImageIndex = 12;
                treeView1.Nodes.Add(internet);
            }

            // A specified-files node is made only when the first entry has a path; the node is
            // named after that first file's name alone.
            if (specialFilesList != null && specialFilesList.Count > 0 && specialFilesList[0].filePath != null)
            {
                specialFiles = new TreeNode(Path.GetFileName(specialFilesList[0].filePath));
                specialFiles.ImageIndex = (int)iconImage.directory;
                specialFiles.SelectedImageIndex = 12;
                treeView1.Nodes.Add(specialFiles);
                // 起動時はフォルダでなく、指定されたファイル (-f, -sf, .ltf) を表示する
                treeView1.SelectedNode = specialFiles;
                // Selecting the node here raises AfterSelect, which calls ShowSpecialFiles. The
                // flag then stops the normal opening page from replacing that view.
                mIsOpenScreenPageFlag = false;
            }
            else if (doDownloadLtfArgs != null)
            {
                // http の .ltf は表示されたとき (Form1_Shown) に読んで表示する
                mIsOpenScreenPageFlag = false;
            }
            treeView1.EndUpdate();

            // These nodes are appended after the fixed nodes, in the order Outlook, Notes, WebDAV,
            // each only when its setting is on.
            if (startSetup.getIsEnableOutlook())
            {
                DrawOutlookNode();
            }
            if (startSetup.getIsEnableNotes())
            {
                DrawNotesNode();
            }
            if (startSetup.getIsEnableWebDAV())
            {
                DrawWebDAVServerNode();
            }

            // Expanding raises AfterExpand, which loads the next level of folders under each
            // desktop child so they show an expand mark.
            desktopNode.Expand();
        }

        /// <summary>
        /// ノードが選ばれた: 履歴に入れ、ノードの種類に応じてファイルを表示する。
        /// フォルダはその下のフォルダを読んで開き、ファイルの一覧はスレッド (SetFolderFiles) で取得する。
        /// </summary>
        private void AfterSelect(TreeNode node)
        {
            // ツリーに加える前に選ばれたノード (検索結果のノード) は、Windows と同じく選択として扱わない
            if (node == null || node.TreeView == null)
            {
                return;
            }
            // Both fields are set before the search-click check below. A node picked while a
            // search is running still becomes current, even though its contents are not reloaded.
            NowSelectedNode = node;
            currentNode = node;
            fastMultiViewerControl1.MakeDiffObjectSw = false; // 比較の表示は「比較に追加」で２つそろったときだけ
            // 検索の実行中に選ばれた検索結果のノード: 結果はもう表示してあるので読み直さない
            if (!mSearchHistoryClick)
            {
                return;
            }

            // 戻る/進むで選ばれたノードは履歴の最後にある。それ以外の選択は進む履歴を消す
            if (nodeHistory.Count == 0 || nodeHistory[nodeHistory.Count - 1] != node)
            {
                // Back and forward leave the chosen node last in the list, so it is not added
                // again. Any other choice appends the node and drops the forward history.
                nodeHistory.Add(node);
                nodeBackHistory.Clear();
            }

            // The order of these checks matters: internet, specified files, favourites, search
            // results and My Computer are matched by reference first. Only nodes that match none
            // of them fall through to the folder branch at the end.
            if (node == internet || node.Parent == internet)
            {
                webBrowserOn(node);
                return;
            }
            webBrowserOff();
            toolStripLabelSearchResult.Text = "";

            if (node == specialFiles)
            {
                ShowSpecialFiles();
                return;
            }

            // お気に入り (ドロップした文書は AddBookmark がこの名前のお気に入りフォルダに加える)
            if (node == favoriteNode || node.Parent == favoriteNode)
            {
                // Every branch that fills the viewer itself cancels the file-listing thread first
                // and sets LastSetFolderFiles. For example, a favourites sub-folder named "Work"
                // records "Work", and its files come from getTargetFavoriteSubDirInfo("Work").
                CancelThreadFunc();
                LastSetFolderFiles = node.Text;
                if (bookmark != null)
                {
                    Bookmark.Bookmark.FavoriteDirInfo info = (node == favoriteNode)
                        ? bookmark.getFavoriteTopDirInfo() : bookmark.getTargetFavoriteSubDirInfo(node.Text);
                    if (info != null)
                    {
                        SetFilesToViewer(new List<string>(info.mFavoriteFileList), createPreviewFlag, false, null);
                    }
                }
                return;
            }

            // デスクトップ検索・サーバ検索の結果
            if (node == dekTopSearch || node == deskTopServerSearch || node.Parent == deskTopServerSearch)
            {
                // The search roots and each server's group node show an empty viewer; only the
                // result nodes beneath them carry files.
                CancelThreadFunc();
                LastSetFolderFiles = null;
                SetFilesToViewer(new List<string>(), false, false, null);
                return;
            }
            // Local results sit directly under dekTopSearch. Server results sit one level lower,
            // under a node named after the server, so their place is the parent's text.
            if (node.Parent == dekTopSearch || (node.Parent != null && node.Parent.Parent == deskTopServerSearch))
            {
                CancelThreadFunc();
                LastSetFolderFiles = node.Text;
                string place = (node.Parent == dekTopSearch) ? rm.GetString(DIRSEARCH_LOCAL) : node.Parent.Text;
                // The stored result list is looked up by the node text and place. If there is no
                // search control or no stored result, the viewer gets an empty list instead of
                // null.
                List<string> results = (mSearchByKeyword == null) ? null : mSearchByKeyword.getPreviousSearchResult(node.Text, place);
                SetFilesToViewer(results ?? new List<string>(), createPreviewFlag, false, GetSearchKeyWordFromNodeText(node.Text));
                return;
            }

            // マイコンピュータ: ドライブの一覧
            if (node == dnMyDrives)
            {
                CancelThreadFunc();
                LastSetFolderFiles = null;
                // The drive list is refreshed on each selection. AddNode keeps existing drive
                // nodes, so only newly mounted drives are added.
                AddDrivers(node);
                List<string> drives = new List<string>();
                foreach (TreeNode drive in node.Nodes)
                {
                    drives.Add((string)drive.Tag);
                }
                SetFilesToViewer(drives, false, false, null);
                node.Expand();
                return;
            }

            // フォルダ (Tag にパス)。WebDAV・Notes・Outlook のノードはパスの頭でスレッドが見分ける
            string path = node.Tag as string;
            // Notes nodes carry a "Notes|server|db" Tag, and Outlook and WebDAV nodes carry no
            // string Tag. These fall back to the tree path (for example "Notes\Mail"), which the
            // listing thread tells apart by its prefix.
            if (path == null || path.StartsWith("Notes|"))
            {
                path = node.FullPath;
            }
            else
            {
                // Only real folder nodes load and expand their sub-folders here. The file list
                // itself is filled afterwards by SetFolderFiles on its own thread.
                AddDirectories(node);
                node.Expand();
            }
            SetFolderFiles(path);
        }

        /// <summary>
        /// ノードを加える。同じ名前のノードがあればそれを返す
        /// </summary>
        private TreeNode AddNode(TreeNodeCollection nodes, TreeNode node)
        {
            // Names are compared exactly, with case. A second drive or folder whose text equals an
            // existing child is dropped, and the existing node is returned instead.
            foreach (TreeNode exist in nodes)
            {
                if (exist.Text == node.Text)
                {
                    return exist;
                }
            }
            nodes.Add(node);
            return node;
        }

        /// <summary>
        /// ドライブ (Linux では / とマウントされたファイルシステム) のノードを加える。
        /// ノード名はシェルの表示名、Tag はルートのパス
        /// </summary>
        private void AddDrivers(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // RAM disks, unknown drives and drives with no root directory never get a node.
                if (drive.DriveType == DriveType.Ram || drive.DriveType == DriveType.Unknown || drive.DriveType == DriveType.NoRootDirectory)
                {
                    continue;
                }
                string name = null;
                try
                {
                    // Any failure or empty result from the shell display name falls back to the
                    // root path, for example "D:\", so every listed drive has some text.
                    name = Win32.GetDisplayName(drive.Name);
                }
                catch (Exception)
                {
                }
                if (String.IsNullOrEmpty(name))
                {
                    name = drive.Name;
                }
                TreeNode driveNode = new TreeNode(name);
                driveNode.Tag = drive.Name;
                driveNode.ImageIndex = (int)iconImage.directory;
                driveNode.SelectedImageIndex = 12;
                AddNode(node.Nodes, driveNode);
            }
        }

        /// <summary>
        /// フォルダのノードにその下のフォルダのノードを加える (隠しフォルダを除く、名前順)
        /// </summary>
        private void AddDirectories(TreeNode node)
        {
            // Nodes whose Tag is not a string path (My Computer, favourites, WebDAV accounts) or
            // whose folder no longer exists are left unchanged.
            string path = (node == null) ? null : node.Tag as string;
            if (path == null || !Directory.Exists(path))
            {
                return;
            }
            try
            {
                DirectoryInfo[] dirs = new DirectoryInfo(path).GetDirectories();
                // Sorting is ordinal and ignores case, so "beta" comes before "Gamma" whatever the
                // system culture.
                Array.Sort(dirs, delegate (DirectoryInfo a, DirectoryInfo b) { return String.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase); });
                foreach (DirectoryInfo dir in dirs)
                {
                    // Folders marked hidden or system are skipped, even when only one of the two
                    // flags is set.
                    if ((dir.Attributes & (FileAttributes.Hidden | FileAttributes.System)) != 0)
                    {
                        continue;
                    }
                    TreeNode dirNode = new TreeNode(dir.Name);
                    dirNode.Tag = dir.FullName;
                    dirNode.ImageIndex = (int)iconImage.directory;
                    dirNode.SelectedImageIndex = 12;
                    AddNode(node.Nodes, dirNode);
                }
            }
            catch (Exception)
            {
                // 読めないフォルダは開かない
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            AfterSelect(e.Node);
        }

        /// <summary>
        /// ノードが開いた: 子のフォルダの下のフォルダを読む (子に [+] が付く)
        /// </summary>
        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            treeView1.BeginUpdate();
            // This loads one level below the visible children, not below the expanded node itself.
            // That is what gives each child an expand mark before the user opens it.
            foreach (TreeNode child in e.Node.Nodes)
            {
                AddDirectories(child);
            }
            treeView1.EndUpdate();
        }

        /// <summary>
        /// 右クリック: ノードを選び、お気に入り・Notes・WebDAV のノードならそのメニューを出す
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            // The node is selected before the menu appears, so AfterSelect shows its contents and
            // the menu actions act on the selected node.
            treeView1.SelectedNode = e.Node;
            ContextMenuStrip menu = null;
            // Favourites are recognised by the start of the full path, so the favourites node and
            // every node under it get the favourites menu.
            if (e.Node.FullPath.StartsWith(rm.GetString("FAVORITE")))
            {
                menu = favoriteContextMenu;
            }
            else if (e.Node.FullPath.StartsWith("Notes"))
            {
                menu = notesContextMenuStrip;
            }
            else if (WebDAVServerNode.TreeView != null && e.Node == WebDAVServerNode)
            {
                // The WebDAV checks require the node to be in the tree (TreeView not null), so
                // these menus only appear while WebDAV is on.
                SetContextMenuOfWebDAV(ContextMenuOfWebDAVOption.TopNodeClicked);
                menu = contextMenuStrip1;
            }
            else if (WebDAVServerNode.TreeView != null && e.Node.Parent == WebDAVServerNode)
            {
                // The server name is kept for the menu's delete action before the menu is set up
                // for a second-level node.
                mRequestDeleteServerName = e.Node.Text;
                SetContextMenuOfWebDAV(ContextMenuOfWebDAVOption.SecondNodeClicked);
                menu = contextMenuStrip1;
            }
            if (menu != null)
            {
                menu.Show(treeView1, e.Location);
            }
        }

        /// <summary>
        /// Outlook のノードをツリーに出し、メールのフォルダを並べる
        /// </summary>
        private void DrawOutlookNode()
        {
            // If the node is already shown, its mail folder list is not rebuilt. Remove it first
            // to refresh the list.
            if (treeView1.Nodes.Contains(OutlookNode))
            {
                return;
            }
            OutlookNode.Text = "Outlook";
            OutlookNode.ImageIndex = (int)iconImage.directory;
            OutlookNode.SelectedImageIndex = 12;
            OutlookNode.Nodes.Clear();
            foreach (string folder in OutlookStandIn.OutlookProfile.GetMailFolders())
            {
                TreeNode node = new TreeNode(folder);
                node.ImageIndex = (int)iconImage.directory;
                node.SelectedImageIndex = 12;
                OutlookNode.Nodes.Add(node);
            }
            treeView1.Nodes.Add(OutlookNode);
        }

        private void RemoveOutlookNode()
        {
            treeView1.Nodes.Remove(OutlookNode);
        }

        /// <summary>
        /// Notes のノードをツリーに出し、登録済みのデータベースを並べる
        /// </summary>
        private void DrawNotesNode()
        {
            if (!treeView1.Nodes.Contains(NotesNode))
            {
                NotesNode.Text = "Notes";
                NotesNode.ImageIndex = (int)iconImage.directory;
                NotesNode.SelectedImageIndex = 12;
                treeView1.Nodes.Add(NotesNode);
            }
            // Unlike the Outlook node, the database list is rebuilt on every call, even when the
            // Notes node is already shown.
            AddSecondNotesNode();
        }

        private void RemoveNotesNode()
        {
            treeView1.Nodes.Remove(NotesNode);
        }

        /// <summary>
        /// Notes のノードの下を設定のデータベース ("サーバ|DB|名前" の並び) で作り直す (Tag: Notes|サーバ|DB)
        /// </summary>
        private void AddSecondNotesNode()
        {
            if (!treeView1.Nodes.Contains(NotesNode))
            {
                return;
            }
            // Existing database nodes are cleared first, so settings applied again do not
            // duplicate entries.
            NotesNode.Nodes.Clear();
            string notesFolder = startSetup.getNotesFolder() ?? "";
            // Entries are separated by double quotes and empty pieces are dropped. For example
            // `A|x.nsf|Mail"B|y.nsf|Docs` gives the nodes "Mail" and "Docs".
            foreach (string item in notesFolder.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] param = item.Split('|');
                // Entries with fewer than three fields are skipped. Fields after the third are
                // ignored.
                if (param.Length < 3)
                {
                    continue;
                }
                TreeNode node = new TreeNode(param[2]);
                node.ImageIndex = 11;
                node.SelectedImageIndex = 12;
                // For "A|x.nsf|Mail" the Tag is "Notes|A|x.nsf". AfterSelect, ConvertToNotesFolder
                // and ConvertToNotesPath all depend on this format.
                node.Tag = "Notes|" + param[0] + "|" + param[1];
                NotesNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// ビューアが返した Notes のフォルダ (&gt;&gt;Notes|サーバ|DB|フォルダ) をツリーのパス (&gt;&gt;Notes\名前\フォルダ) にする
        /// </summary>
        private string ConvertToNotesFolder(string inFolder)
        {
            // After the marker is cut off, "Notes|A|x.nsf|Inbox" splits into Notes, A, x.nsf and
            // Inbox; fields 1 and 2 identify the database.
            string[] parts = inFolder.Substring(JumpMarker.Length).Split('|');
            if (parts.Length < 3)
            {
                return inFolder;
            }
            foreach (TreeNode node in NotesNode.Nodes)
            {
                if ((string)node.Tag == "Notes|" + parts[1] + "|" + parts[2])
                {
                    // With the node "Mail" tagged "Notes|A|x.nsf", the result is the marker
                    // followed by "Notes\Mail\Inbox". With no folder part, it is the marker and
                    // "Notes\Mail". Unmatched input is returned unchanged.
                    return JumpMarker + node.FullPath + (parts.Length > 3 && parts[3].Length > 0 ? "\\" + parts[3] : "");
                }
            }
            return inFolder;
        }

        /// <summary>
        /// ツリーのパス (Notes\名前\フォルダ) を Notes のパス (Notes|サーバ|DB|フォルダ) にする
        /// </summary>
        private string ConvertToNotesPath(string inPath)
        {
            // The split stops at three parts, so "Notes\Mail\Inbox\Sub" keeps "Inbox\Sub" whole in
            // parts[2].
            string[] parts = inPath.Split(new char[] { '\\' }, 3);
            if (parts.Length >= 2)
            {
                foreach (TreeNode node in NotesNode.Nodes)
                {
                    if (node.Text == parts[1])
                    {
                        // Database nodes are matched by display name. "Notes\Mail\Inbox" becomes
                        // "Notes|A|x.nsf|Inbox", and "Notes\Mail" becomes the Tag alone.
                        return (string)node.Tag + (parts.Length > 2 ? "|" + parts[2] : "");
                    }
                }
            }
            return inPath;
        }

        /// <summary>
        /// WebDAV サーバのノード (TopNodeName) をツリーに出し、登録済みサーバを並べる
        /// </summary>
        private void DrawWebDAVServerNode()
        {
            if (!treeView1.Nodes.Contains(WebDAVServerNode))
            {
                WebDAVServerNode.Text = TopNodeName;
                WebDAVServerNode.ImageIndex = (int)iconImage.directory;
                WebDAVServerNode.SelectedImageIndex = 12;
                treeView1.Nodes.Add(WebDAVServerNode);
            }
            AddSecondWebDAVServerNode();
        }

        private void RemoveWebDAVServerNode()
        {
            treeView1.Nodes.Remove(WebDAVServerNode);
        }

        /// <summary>
        /// WebDAV サーバのノードの下を登録済みサーバ (Tag: CServerUsrAccount) で作り直す
        /// </summary>
        private void AddSecondWebDAVServerNode()
        {
            if (!treeView1.Nodes.Contains(WebDAVServerNode))
            {
                return;
            }
            // The server nodes are rebuilt from the saved accounts on every call, and each node
            // keeps its account object in Tag for getServerFiles.
            WebDAVServerNode.Nodes.Clear();
            foreach (CServerAdministrateUsrAccount.CServerUsrAccount account in CServerAdministrateUsrAccount.CServerUsrAccount.LoadAll())
            {
                TreeNode node = new TreeNode(account.ServerName);
                node.ImageIndex = (int)iconImage.directory;
                node.SelectedImageIndex = 12;
                node.Tag = account;
                WebDAVServerNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// WebDAV サーバのノードが指すフォルダのファイル一覧 (URI) を取得する
        /// </summary>
        /// <param name="inNode">WebDAV サーバのノード (TopNodeName のノードなら全サーバ)</param>
        /// <param name="inFlag">(呼出し元はいずれも false)</param>
        /// <param name="inSubFolder">サブフォルダも含めるか</param>
        private static List<string> getServerFiles(TreeNode inNode, bool inFlag, bool inSubFolder)
        {
            List<string> files = new List<string>();
            List<TreeNode> nodes = new List<TreeNode>();
            // A server node (Tag is an account) is read on its own. Any other node, such as the
            // top WebDAV node, reads every child that has an account.
            if (inNode.Tag is CServerAdministrateUsrAccount.CServerUsrAccount)
            {
                nodes.Add(inNode);
            }
            else
            {
                foreach (TreeNode node in inNode.Nodes)
                {
                    nodes.Add(node);
                }
            }
            foreach (TreeNode node in nodes)
            {
                CServerAdministrateUsrAccount.CServerUsrAccount account = node.Tag as CServerAdministrateUsrAccount.CServerUsrAccount;
                if (account == null)
                {
                    continue;
                }
                // Folders are read breadth first from a queue that starts at the server's root
                // URI.
                Queue<string> folders = new Queue<string>();
                folders.Enqueue(account.getServerUri());
                // The limit and the cancel flag are checked only before each folder listing, so
                // one listing may push the count past maxFiles.
                while (folders.Count > 0 && files.Count < maxFiles && !cancelGetServerFilesFlag)
                {
                    try
                    {
                        foreach (string item in webmethod.GetList(folders.Dequeue(), account.UserName, account.Password))
                        {
                            // Entries ending in "/" are treated as folders. They are queued only
                            // when sub-folders are wanted and never added as files.
                            if (!item.EndsWith("/"))
                            {
                                files.Add(item);
                            }
                            else if (inSubFolder)
                            {
                                folders.Enqueue(item);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A folder that fails to list is logged and skipped, and reading goes on
                        // with the next queued folder.
                        CSystemLogger.WriteLog(CSystemLogger.loggingTag.WARN, "getServerFiles " + account.getServerUri(), ex.Message);
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// 検索結果ノードのテキストから検索キーワードを取り出す
        /// </summary>
        public static string GetSearchKeyWordFromNodeText(string inNodeText)
        {
            int placeStart = GetSearchPlaceStartInNodeText(inNodeText);
            // For "abc (C:\x)" the place starts at 5, so the keyword is the text before the " ("
            // that precedes it, "abc". Text that is not a search result is returned whole.
            return placeStart < 0 ? inNodeText : inNodeText.Substring(0, placeStart - 2);
        }

        /// <summary>
        /// 検索結果ノードのテキストから検索場所のパスを取り出す
        /// </summary>
        public static string GetSearchPlacePathFromNodeText(string inNodeText)
        {
            if (inNodeText == null)
            {
                return "";  // フォルダでもノードでもない: 検索場所なし (検索ダイアログの「他フォルダ」欄は空のまま)
            }
            int placeStart = GetSearchPlaceStartInNodeText(inNodeText);
            // For "abc (C:\x)" this returns "C:\x", which drops the closing bracket. Text that is
            // not a search result is returned whole.
            return placeStart < 0 ? inNodeText : inNodeText.Substring(placeStart, inNodeText.Length - 1 - placeStart);
        }

        /// <summary>
        /// 検索結果ノードのテキスト "キーワード (検索場所)" の検索場所の開始位置。検索結果ノードでなければ -1。
        /// 検索場所はローカル・全サーバ検索の表示名か、ドライブ・UNC・絶対パス ("C:\Program Files (x86)" のような
        /// 括弧付きのフォルダ名は検索結果ノードではない)。
        /// </summary>
        private static int GetSearchPlaceStartInNodeText(string inNodeText)
        {
            if (inNodeText == null || !inNodeText.EndsWith(")"))
            {
                return -1;
            }
            // Every " (" is tried from the left, so a keyword that contains brackets still works.
            // For "a (b) (C:\x)" the first candidate "b) (C:\x" fails the test, and the second
            // gives "C:\x".
            for (int i = inNodeText.IndexOf(" ("); i >= 0; i = inNodeText.IndexOf(" (", i + 1))
            {
                // The candidate runs from after " (" up to but not including the final ")". In
                // "C:\Program Files (x86)" the candidate is "x86", which is not a place, so the
                // result is -1.
                string place = inNodeText.Substring(i + 2, inNodeText.Length - i - 3);
                // A place is the localised local or all-server label, a drive path ("X:"), a UNC
                // path ("\\") or a path starting with "/". The labels are only compared once rm is
                // set.
                if ((rm != null && (place == rm.GetString(DIRSEARCH_LOCAL) || place == rm.GetString("ALL_SERVER_SEARCH")))
                    || (place.Length >= 2 && place[1] == ':') || place.StartsWith("\\\\") || place.StartsWith("/"))
                {
                    return i + 2;
                }
            }
            return -1;
        }

        #endregion

        /// <summary>読み込んだプラグイン (dll のパスとクラス名 → インスタンス)</summary>
        private Dictionary<string, IPlugIn> mPlugIns = new Dictionary<string, IPlugIn>();

        /// <summary>
        /// 実行ファイルのフォルダの Plugins にあるプラグインを作り、ホスト (このフォーム) を渡す。
        /// メニューを開くたびにも呼ばれるので、読み込み済みのものはそのままにして、増えたものだけを作る。
        /// </summary>
        private void LoadPlugins()
        {
            PluginInfo[] plugins = PluginInfo.FindPlugins();
            // プラグインのフォルダがなければ読むものはない
            if (plugins == null)
            {
                return;
            }
            foreach (PluginInfo info in plugins)
            {
                // The key combines the DLL path and class name, so two plug-in classes in one DLL,
                // or one class name in two DLLs, are both kept.
                string key = info.Location + "|" + info.ClassName;
                if (!mPlugIns.ContainsKey(key))
                {
                    IPlugIn plugIn = info.CreateInstance(this);
                    // A plug-in that could not be created is not stored, so a later call tries to
                    // create it again.
                    if (plugIn != null)
                    {
                        mPlugIns.Add(key, plugIn);
                    }
                }
            }
        }

        /// <summary>
        /// -demo で指定されたデモファイルを進める (タイマーから呼ばれる)
        /// </summary>
        /// <param name="inInterval">タイマー間隔 (ミリ秒)</param>
        private void DoDemoFile(int inInterval)
        {
            // -demo の指定がなければ何もしない
            if (demoFile == null)
            {
                return;
            }
            // デモファイル: 1 行に 1 手順 "文書かフォルダのパス[TAB 表示する秒数(既定 5)]"。最後まで行ったら最初に戻る
            if (mDemoSteps == null)
            {
                mDemoSteps = new List<string>();
                try
                {
                    // The file is read as Shift_JIS when the UI language is Japanese, and in the
                    // system's default encoding otherwise.
                    System.Text.Encoding encoding = System.Text.Encoding.Default;
                    if (mLanguageType == "ja")
                    {
                        encoding = System.Text.Encoding.GetEncoding("Shift_JIS");
                    }
                    foreach (string line in File.ReadAllLines(demoFile, encoding))
                    {
                        if (line.Trim().Length > 0)
                        {
                            mDemoSteps.Add(line);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // An unreadable file or one with only blank lines clears demoFile, so every later
                // timer call returns at once.
                if (mDemoSteps.Count == 0)
                {
                    demoFile = null;
                    return;
                }
            }

            // mDemoStep starts at -1, so the first call moves straight to step 0. After that a
            // step is held until the added intervals reach its wait, for example 25 ticks of 100
            // ms for a 2.5 second step.
            mDemoElapsed += inInterval;
            if (mDemoStep >= 0 && mDemoElapsed < mDemoWait)
            {
                return;
            }
            // The modulo wraps back to the first line after the last one, so the demo runs until
            // demoFile is cleared.
            mDemoStep = (mDemoStep + 1) % mDemoSteps.Count;
            mDemoElapsed = 0;
            string[] step = mDemoSteps[mDemoStep].Split('\t');
            double seconds;
            // A missing or unparsable second field gives 5000 ms. "C:\docs\a.ltf\t2.5" waits 2500
            // ms.
            mDemoWait = (step.Length > 1 && double.TryParse(step[1], out seconds) ? (int)(seconds * 1000) : 5000);
            string path = step[0].Trim();
            // Existing folders are opened in the tree through the jump marker. Any other path,
            // including one that does not exist, is handed to the viewer as a single file.
            if (Directory.Exists(path))
            {
                MoveToSelectedFolder(JumpMarker + path);
            }
            else
            {
                SetFilesToViewer(new List<DisplayFile>() { new DisplayFile(path) }, false);
            }
        }

        #region LTサーバのリスト

        /// <summary>
        /// プレビューサーバのリストからLTサーバのリストを作る。
        /// 接続チェックが有効なら、新しいサーバに接続を要求し、許可されたかを記録する。
        /// </summary>
        private void setupLTServersList(List<string> inServerNames)
        {
            if (inServerNames == null)
            {
                return;
            }
            foreach (string serverName in inServerNames)
            {
                // Empty names and names already in the list (compared without case) are skipped,
                // so calling this again only adds new servers.
                if (serverName.Length == 0 || getAlreadyLTServerFromList(serverName) != null)
                {
                    continue;
                }
                LTServer server = new LTServer(serverName);
                if (CONNECT_CHECK_TO_LTSERVER)
                {
                    string message = null;
                    try
                    {
                        // The result of the connect request decides whether the server counts as
                        // connectable. The message returned through ref is not used here.
                        server.mIsEnableToConnect = mRequestToServer.requestToConnectToLTServer(serverName, true, ref message);
                    }
                    catch (Exception)
                    {
                        // A request that throws marks the server as not connectable, but it is
                        // still added to the list.
                        server.mIsEnableToConnect = false;
                    }
                }
                mUserSettingPreviewServersList.Add(server);
            }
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
                // String.Compare with ignoreCase true, so "SRV1" finds an entry stored as "srv1".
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

        /// <summary>
        /// タイマーからの接続チェック: 別スレッドでリストの各LTサーバに接続を要求し、
        /// 許可されたサーバと許可されなかったサーバを記録する (結果は applyConnectCheckFromTimer で反映)。
        /// </summary>
        private void connectCheckFromTimer()
        {
            // Only one check thread runs at a time. A timer tick during a running check starts
            // nothing.
            if (threadConnectCheck != null && threadConnectCheck.IsAlive)
            {
                return;
            }
            // The names are copied on the calling thread, so the worker never enumerates the
            // shared server list.
            List<string> serverNames = new List<string>();
            foreach (LTServer server in mUserSettingPreviewServersList)
            {
                serverNames.Add(server.mLTServerName);
            }
            ConnectToLTServer.ConnectToLTServer requestToServer = mRequestToServer;
            threadConnectCheck = new Thread(delegate()
            {
                List<string> connectable = new List<string>();
                List<string> notConnectable = new List<string>();
                foreach (string serverName in serverNames)
                {
                    string message = null;
                    bool isConnectable = false;
                    try
                    {
                        isConnectable = requestToServer.requestToConnectToLTServer(serverName, true, ref message);
                    }
                    catch (Exception)
                    {
                    }
                    if (isConnectable)
                    {
                        connectable.Add(serverName);
                    }
                    else
                    {
                        notConnectable.Add(serverName);
                    }
                }
                // Both result lists are assigned before the completion flag is set, so a reader
                // that sees the flag also sees both lists.
                mLTServersCheckListForTimer = connectable;
                mLTServersDisconnectableListForTimer = notConnectable;
                mIsCompletedCheckForTimer = true;
            });
            threadConnectCheck.IsBackground = true;
            threadConnectCheck.Start();
        }

        /// <summary>
        /// タイマーからの接続チェックの結果をLTサーバのリストとビューアに反映する。
        /// </summary>
        private void applyConnectCheckFromTimer()
        {
            // Servers in neither result list, such as ones added after the check started, keep
            // their current state.
            foreach (LTServer server in mUserSettingPreviewServersList)
            {
                if (mLTServersCheckListForTimer != null && mLTServersCheckListForTimer.Contains(server.mLTServerName))
                {
                    server.mIsEnableToConnect = true;
                }
                else if (mLTServersDisconnectableListForTimer != null && mLTServersDisconnectableListForTimer.Contains(server.mLTServerName))
                {
                    server.mIsEnableToConnect = false;
                }
            }
            // The viewer is always given the current connectable list, even if no server changed
            // state.
            fastMultiViewerControl1.SetPreivewServerList(getConnectableLTServers());
        }

        /// <summary>
        /// 接続中のすべてのLTサーバに切断を要求する (終了時)。
        /// </summary>
        private void disConnectToAllLTServers()
        {
            foreach (LTServer server in mUserSettingPreviewServersList)
            {
                if (server.mIsEnableToConnect)
                {
                    string message = null;
                    try
                    {
                        // A server is marked disconnected only when the disconnect request returns
                        // true. If the request fails or throws, it stays marked connected.
                        server.mIsEnableToConnect = !mRequestToServer.requestToConnectToLTServer(server.mLTServerName, false, ref message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        #endregion
    }
}
