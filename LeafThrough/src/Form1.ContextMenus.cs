/*
 * Handles the right-click menus of the main form. It sets which items are visible or enabled for
 * each viewer mode, and forwards zoom, loupe, navigation-pane, close-page and auto-flip items to
 * the matching toolbar buttons or viewer control. It acts on the selected object by copying,
 * pasting, moving, deleting, bookmarking, comparing, opening it with its program or rebuilding its
 * previews. Most file actions end in Update_Menu_Click, which clears the thumbnail cache and
 * reselects the current node. The static fields here are shared with the rest of the form, and the
 * static AddBookmark reaches the form instance through threadForm1.
 */
using System;
using System.Windows.Forms;
using System.IO;
using LeafThrough.ListViewer;
using LeafThrough.Serch;
using System.ComponentModel;
using System.Resources;
using LeafThrough.Config;
using System.Collections.Generic;
using LeafThroughPlugIn;
using StartSetup;
using System.Diagnostics;
using LeafThrough.Bookmark;
using Handshake;
using WDSapi;
using Microsoft.VisualBasic.FileIO;
using System.Threading;
using LeafThrough.RenameAndMove;
using System.Management;
using LeafThrough.Common;
using System.Text;
using System.Runtime.InteropServices;

namespace LeafThrough
{
    public partial class Form1 : System.Windows.Forms.Form, LeafThroughPlugIn.IPlugInHost
    {
        /// <summary>
        /// Built by concatenation and ends in a directory separator, so a file name can be appended
        /// directly.
        /// </summary>
        static string DOWNLOAD_LTF = FastMultiViewerControl.GetTempPath() + "DownloadLTF" + Path.DirectorySeparatorChar;

        static bool linkEditAvalable = true; // リンク編集版はすべてTrue

        static List<String> mLTServersCheckListForTimer = null;
        static List<String> mLTServersDisconnectableListForTimer = null;

        static bool mIsCompletedCheckForTimer = false;

        static Thread threadConnectCheck = null;

        /// <summary>
        /// A server name paired with a connect flag that starts out true.
        /// </summary>
        private class LTServer
        {
            public LTServer(String inServerName)
            {
                this.mLTServerName = inServerName;
            }

            public String mLTServerName = null;
            public Boolean mIsEnableToConnect = true;
        }

        /// <summary>
        /// Groups a mapped drive letter with its tree node, keyword list and network path; a null
        /// drive leaves every field null.
        /// </summary>
        private class WDSearchKeyInfo
        {
            public String mSearchServer_UNCPath;
            public String mSearchServer_DriveName;
            public List<String> mSearchKeyList;
            public TreeNode mSearchServerNode;

            public WDSearchKeyInfo(String inSearchServer_DriveName)
            {
                if (inSearchServer_DriveName != null)
                {
                    mSearchKeyList = new List<String>();
                    mSearchServer_DriveName = inSearchServer_DriveName;
                    mSearchServerNode = new TreeNode(mSearchServer_DriveName);
                    mSearchServerNode.SelectedImageIndex = 99;
                    mSearchServerNode.ImageIndex = 99;

                    //ドライブに割り当てられたネットワークパスを取得
                    int length = 200;
                    StringBuilder remoteName = new StringBuilder(length);
                    // The status returned here is not checked. Whatever text is in the buffer,
                    // which stays empty if nothing was written, is passed on to
                    // Preview.GetUNCPath.
                    Win32.WNetGetConnection(mSearchServer_DriveName, remoteName, ref length);
                    mSearchServer_UNCPath = Preview.GetUNCPath(remoteName.ToString());
                }
            }
        }

        /// <summary>
        /// A search place with its keyword list and a tree node that shows the closed search-folder
        /// icon.
        /// </summary>
        private class ServerSearchInfo
        {
            public String mSearchPlace;
            public List<String> mKeywordList;
            public TreeNode mServerSearchNode;

            public ServerSearchInfo(String inPlace)
            {
                mSearchPlace = inPlace;
                mKeywordList = new List<String>();
                mServerSearchNode = new TreeNode(inPlace);
                mServerSearchNode.SelectedImageIndex = (int)iconImage.searchFolderClose;
                mServerSearchNode.ImageIndex = (int)iconImage.searchFolderClose;
            }
        }

        /// <summary>
        /// One directory search: its keyword, a log file name and the drive searched.
        /// </summary>
        public class DirectorySearchLog
        {
            public String mKeyword;
            public String mLogFileName;
            public String mDrive;

            public DirectorySearchLog(String inKey, int inIndex, String inDrive)
            {
                mKeyword = inKey;
                // The log name is "SearchLog_" plus the index, so index 3 gives "SearchLog_3".
                mLogFileName = "SearchLog_" + inIndex.ToString();
                if (inDrive == null)
                {
                    // A null drive is recorded as DIRSEARCH_LOCAL.
                    mDrive = DIRSEARCH_LOCAL;
                    return;
                }
                mDrive = inDrive;
            }
        }

        private static string _serverName = null;
        static public bool isSERVER = true;                     //サーバー起動のフラグ

        public static StartSetupParam startSetup = null;                    //パラメータ
        private static string mRequestDefaultFolder = "";                    //パラメータから読み込んだ起動パス保管場所

        public static CServerAdministrateUsrAccount.CServerAdministrateUsrAccount AccountObj
            = new CServerAdministrateUsrAccount.CServerAdministrateUsrAccount();

        public enum DispSelect
        {
            FastMultiViewer,
            ListViewer,
            /// <summary>
            /// PageViewer has the same value as FastMultiViewer, so the two compare equal and a
            /// switch cannot have separate cases for them.
            /// </summary>
            PageViewer = FastMultiViewer
        };

        public enum LicenseType
        {
            EvaluationVersion,
            RightVersion,
            DemoVersion
        }

        private enum ThreadFuncName
        {
            Null,
            Waiting,
            SetFolderFiles
        }

        /// <summary>
        /// The current display mode. Copy_Menu_Click and OpenParentFoler_Menu_Click change their
        /// behaviour when it is ListViewer.
        /// </summary>
        private static DispSelect mNowDispSelect = DispSelect.FastMultiViewer;

        /// <summary>
        /// PDFファイルのイメージファイルが登録されるフォルダ名
        /// このフォルダはLTのルートに作成されます．
        /// </summary>
        private static string workFolderCreateImageForDisplay = null;

        public static JumpPageSlider jumpPageSlider = null;
        /// <summary>
        /// Starts out as an empty node, which IsWebDAVFolderSelected treats as no server connected.
        /// </summary>
        public static TreeNode WebDAVServerNode = new TreeNode();        //サーバー接続時に作成される新しいツリービューノード

        private static Thread threadCreateImageForDisplay = null;
        private static string threadCreateImageForDisplayParams = null;
        private static bool threadCreateImageForDisplayAborted = false;
        private static bool threadCreateImageForDisplayIsPdf = false;
        private static object createImageForDisplayEndProcLockObject = new object();
        private static object createImageForDisplayCallLockObject = new object();

        /// <summary>
        /// Names which tree level was right-clicked. TopNodeClicked is fixed at 0, so
        /// SecondNodeClicked is 1.
        /// </summary>
        private enum ContextMenuOfWebDAVOption
        { 
            TopNodeClicked = 0, // TreeViewのトップノードを右クリック
            SecondNodeClicked   // TreeViewのセカンドノードを右クリック
        }
        // Serverのルートディレクトリノードの名称を定義。これは起動時のServer定義ファイルで定義してもよい。
        static string TopNodeName = ".AAA";

        public static TreeNode OutlookNode = new TreeNode();        //Outlookノード
        public static TreeNode NotesNode = new TreeNode();          //Notesノード
        private static TreeNode LocalPathOfNowLookingFolderNode = new TreeNode();        //ローカルパス検索ノード
        /// <summary>
        /// Starts out as an empty node, so Update_Menu_Click skips reselection until a node with
        /// text has been stored here.
        /// </summary>
        public static TreeNode NowSelectedNode = new TreeNode();    //現在選択されているノード

        /// <summary>
        /// WebDAVServer接続時に使用するクラス
        /// </summary>
        private static WebDAVMethod.WebMethod webmethod = new WebDAVMethod.WebMethod();

        /// <summary>
        /// WebDAVServerの接続要求を中断する処理に使用するフラグ
        /// </summary>
        private static bool cancelGetServerFilesFlag = false;

        private static int loop_cnt = 0;

        #region 共有メンバーのスレッド保護
        static private string _uncPath = null;    //UNCパス
        static private string _networkDir = null;     //UNCパスの共用部より上位の階層
        private static string sLastSetFolderFiles = null;
        /// <summary>
        /// Lets static methods such as AddBookmark reach the form instance; it must be set before
        /// they run.
        /// </summary>
        static public Form1 threadForm1 = null;
        private static ThreadFuncName funcName = ThreadFuncName.Null;
        #endregion 共有メンバーのスレッド保護

        private static int maxFiles = 1000; //thumbnail,x-image共に1000ページまでデータを作成しているため。
        private static bool createPreviewFlag = true; //プレビューの作成に将来の拡張を加えるためここに処理を作成して設置した。

        /// <summary>
        /// A one-entry cache for IsLocalFile: the last path checked and the result it got.
        /// </summary>
        private static string lastIsLocalFileCheck = "";
        private static bool lastIsLocalFileCheckResult = false;

        public enum DoSyncScrollEnum
        {
            CalledFromFrom1Timer,
            CalledFromFastMultiViewerControl
        }

        private enum FlipToSearchedPageEnum
        {
            Next,
            Prev,
            AnyWhere
        }

        #region 非管理者権限のメソッド
        /// <summary>
        /// すべてのメニューを初期化
        /// </summary>
        private void MakeAllMenuInitialize()
        {
            // Puts every item back to visible. Preview rebuild, print, run, properties, compare,
            // copy and paste start disabled and the rest enabled. The Prepare methods below only
            // hide or disable items, so they work on top of this baseline.
            OpenParentFoler_Menu.Visible = true;
            OpenParentFoler_Menu.Enabled = true;

            OpenExplore_Menu.Visible = true;
            OpenExplore_Menu.Enabled = true;

            ReCreatePreview_Menu.Visible = true;
            ReCreatePreview_Menu.Enabled = false;

            Print_Menu.Visible = true;
            Print_Menu.Enabled = false;

            RunApp_Menu.Visible = true;
            RunApp_Menu.Enabled = false;

            OpenProperty_Menu.Visible = true;
            OpenProperty_Menu.Enabled = false;

            AddDiffFolder_Menu.Visible = true;
            AddDiffFolder_Menu.Enabled = false;
            
            Move_Menu.Visible = true;
            Move_Menu.Enabled = true;

            Copy_Menu.Visible = true;
            Copy_Menu.Enabled = false;

            Paste_Menu.Visible = true;
            Paste_Menu.Enabled = false;
            
            Delete_Menu.Visible = true;
            Delete_Menu.Enabled = true;

            Bookmark_Menu.Visible = true;
            Bookmark_Menu.Enabled = true;

            //navigationpane
            ZoomUp_Menu.Visible = true;
            ZoomUp_Menu.Enabled = true;
            ZoomDown_Menu.Visible = true;
            ZoomDown_Menu.Enabled = true;
            ZoomNavi_Menu.Visible = true;
            ZoomNavi_Menu.Enabled = true;
            Update_Menu.Visible = true;
            Update_Menu.Enabled = true;
            ClosePage_Menu.Visible = true;
            ClosePage_Menu.Enabled = true;
            Loupe_Menu.Visible = true;
            Loupe_Menu.Enabled = true;
            AutoFlip_Menu.Visible = true;
            AutoFlip_Menu.Enabled = true;

            //区切り文字
            toolStripSeparator2.Visible = true;
            toolStripSeparator3.Visible = true;
            toolStripSeparator5.Visible = true;
            toolStripSeparator8.Visible = true;
        }
        /// <summary>
        /// フリービューワ用メニューの出力準備
        /// </summary>
        private void PrepareForFreeViewer()
        {
            //--- ファイル用ファイル編集コンテキストメニュー ---
            OpenParentFoler_Menu.Visible = false;
            // Hides every file-editing item and every folder item together with their separators.
            // The zoom and navigation items keep the state they had before.
            Print_Menu.Visible = false;
            RunApp_Menu.Visible = false;
            Move_Menu.Visible = false;
            Copy_Menu.Visible = false;
            Paste_Menu.Visible = false;
            Delete_Menu.Visible = false;
            Bookmark_Menu.Visible = false;

            //--- フォルダ用エクスプローラ編集コンテキストメニュー ---
            toolStripSeparator5.Visible = false;
            toolStripSeparator8.Visible = false;
            OpenExplore_Menu.Visible = false;
            OpenProperty_Menu.Visible = false;
            toolStripSeparator3.Visible = false;
            AddDiffFolder_Menu.Visible = false;
            ReCreatePreview_Menu.Visible = false;
            toolStripSeparator4.Visible = false;
        }
        /// <summary>
        /// Hides nearly the same set as PrepareForFreeViewer but leaves RunApp_Menu and separators
        /// 3 and 4 as they were, so the item that opens a file stays available.
        /// </summary>
        private void PrepareForContentsViewer()
        {
            //--- ファイル用ファイル編集コンテキストメニュー ---
            OpenParentFoler_Menu.Visible = false;

            //--- フォルダ用エクスプローラ編集コンテキストメニュー ---
            OpenExplore_Menu.Visible = false;
            OpenProperty_Menu.Visible = false;
            ReCreatePreview_Menu.Visible = false;
            AddDiffFolder_Menu.Visible = false;

            //--- 編集メニュー ---
            Move_Menu.Visible = false;
            Paste_Menu.Visible = false;
            Delete_Menu.Visible = false;
            Bookmark_Menu.Visible = false;
            Print_Menu.Visible = false;
            Copy_Menu.Visible = false;

            toolStripSeparator5.Visible = false;
            toolStripSeparator8.Visible = false;
        }
        private void PrepareForListView()
        {
            // Disables only the items that act on the page viewer; Update_Menu keeps its state.
            ZoomUp_Menu.Enabled = false;
            ZoomDown_Menu.Enabled = false;
            ZoomNavi_Menu.Enabled = false;
            ClosePage_Menu.Enabled = false;
            Loupe_Menu.Enabled = false;
            AutoFlip_Menu.Enabled = false;
        }
        #endregion

        /// <summary>
        /// True when the selected node's full path contains the full path of the WebDAV server
        /// node. This is a substring test, not a prefix test. Having no selected node throws, and
        /// the catch turns that into false.
        /// </summary>
        private bool IsWebDAVFolderSelected()
        {
            try
            {
                if (WebDAVServerNode != null &&
                    WebDAVServerNode.Text != null &&
                    WebDAVServerNode.Text.Length > 0 &&
                    treeView1.SelectedNode.FullPath.Contains(WebDAVServerNode.FullPath))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                //do nothing
            }
            return false;
        }

        private bool IsWebFileSelected()
        {
            try
            {
                // The match is on the localized INTERNET string found anywhere in the path. Any
                // exception, such as having no selected node, ends in false.
                if (treeView1.SelectedNode.FullPath.Contains(rm.GetString("INTERNET")))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                //do nothing
            }
            return false;
        }
        #region サムネイル画面拡大反映処理
        /// <summary>
        /// 拡大反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void ZoomUp_Menu_Click(object sender, EventArgs e)
        {
            // Delegates to the toolbar button, so the menu and the toolbar run the same handler.
            toolStripButtonZoomUp.PerformClick();
            return;
        }
        #endregion

        #region サムネイル画面縮小反映処理
        /// <summary>
        /// 縮小反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void ZoomDown_Menu_Click(object sender, EventArgs e)
        {
            toolStripButtonZoomDown.PerformClick();
            return;
        }
        #endregion

        #region ナビゲーションペイン更新反映処理
        /// <summary>
        /// ナビゲーションペイン更新処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        public void Update_Menu_Click(object sender, EventArgs e)
        {

            // thumbnailのキャッシュをクリアする
            Preview.ClearCache();

            // Scroll値を保存してから再表示する
            if ((NowSelectedNode != null) && (NowSelectedNode.Text.Length > 0))
            {
                // The scroll value is saved before AfterSelect reloads the node. With no node, or
                // a node with empty text, only the cache is cleared. Callers such as AddBookmark
                // and ReCreatePreview pass null arguments, which this handler does not read.
                fastMultiViewerControl1.SaveScrollValueForThreadPreviewReader();
                this.AfterSelect(NowSelectedNode);
            }
        }

        #endregion

        #region 自動反転反映処理
        /// <summary>
        /// 自動反転反映処理
        /// 2012.05.28 Add
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoFlip_Menu_Click(object sender, EventArgs e)
        {
            // There are two auto-flip buttons. Whichever one is visible gets the click, so the
            // menu follows the toolbar layout currently shown.
            if (toolStripButtonAutoFlip.Visible)
            {
                toolStripButtonAutoFlip.PerformClick();
            }
            else
            {
                toolStripButtonAutoFlip2.PerformClick();
            }

            return;
        }

        #endregion

        #region 表示ページ反映処理
        /// <summary>
        /// 表示ページ反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void ClosePage_Menu_Click(object sender, EventArgs e)
        {
            toolStripButtonClose.PerformClick();
            return;
        }

        #endregion

        #region コピー反映処理
        /// <summary>
        /// コピー反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void Copy_Menu_Click(object sender, EventArgs e)
        {
            //印刷中は動作しないように
            if (this.fastMultiViewerControl1.getIsPrintingFlag())
            {
                // Copying is refused while a print is running.
                return;
            }
            DSXObject item = fastMultiViewerControl1.getSelectedObject();
            // Nothing is copied without a selected object in the viewer, even in list mode, where
            // the list's own selection supplies the paths.
            if (item == null)
            {
                return;
            }

            string[] fileDrops = null;

            string fileFullPath = "";
            // In list mode every selected row's Tag path is copied. For example, two rows give a
            // two-entry file-drop array and a text of both paths, each followed by CRLF. In other
            // modes only the viewer object's target is copied.
            if (mNowDispSelect == DispSelect.ListViewer)
            {
                fileDrops = new string[listViewerControl1.SelectedItems.Count];
                Int32 cnt = 0;
                foreach (ListViewItem t_item in listViewerControl1.SelectedItems)
                {
                    fileDrops[cnt] = (string)t_item.Tag;
                    fileFullPath += fileDrops[cnt] + "\r\n";
                    cnt++;
                }
            }
            else
            {
                fileDrops = new string[1];
                fileFullPath = fileDrops[0] = item.Target;
            }

            if (fileDrops != null)
            {
                // The clipboard gets a file-drop list, which Paste_Menu_Click and the shell read,
                // and also the paths as plain text.
                DataObject data = new DataObject(DataFormats.FileDrop, fileDrops);
                data.SetData(DataFormats.Text, fileFullPath);

                Clipboard.SetDataObject(data);
            }
        }
        #endregion

        #region 貼り付け反映処理
        /// <summary>
        /// 貼り付け反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void Paste_Menu_Click(object sender, EventArgs e)
        {
            // The target is the full path of the folder currently shown. If it is null or not an
            // existing directory, nothing is pasted.
            string currentFolder = FastMultiViewerControl.GetFullPath(LastSetFolderFiles);

            if (currentFolder != null)
            {
                if (Directory.Exists(currentFolder))
                {
                    string[] pasteFmDrops = (string[])Clipboard.GetData(DataFormats.FileDrop); // Mono の GetFileDropList は string[] を読めない

                    foreach (string filename in pasteFmDrops)
                    {
                        // Each dropped path is copied on its own, and failures are swallowed one
                        // file at a time, so one bad entry does not stop the rest.
                        try
                        {
                            string destPathName = Path.Combine(currentFolder, Path.GetFileName(filename));    // ルート "/" に "//" を作らない

                            //貼り付け先に同じ名前だったら重複しないパスを作成
                            if (filename.CompareTo(destPathName) == 0)
                            {
                                string NewdestPathName = null; //重複回避処理
                                int cnt = 0;

                                do
                                {
                                    cnt++;
                                    //重複回避処理
                                    NewdestPathName = Path.Combine(currentFolder,
                                                        Path.GetFileNameWithoutExtension(filename) + "(" + cnt + ")" +
                                                        Path.GetExtension(filename));
                                } while (System.IO.File.Exists(NewdestPathName));

                                // AllDialogs shows the shell's progress and conflict dialogs.
                                // DoNothing makes a cancel by the user return quietly instead of
                                // throwing.
                                FileSystem.CopyFile(filename, NewdestPathName, UIOption.AllDialogs, UICancelOption.DoNothing);
                            }
                            else
                            {
                                FileSystem.CopyFile(filename, destPathName, UIOption.AllDialogs, UICancelOption.DoNothing);
                            }

                        }
                        catch (Exception) { }
                    }
                }
            }
            // Also reached when the folder is missing or not a directory, so the view is refreshed
            // in those cases too.
            Update_Menu_Click(sender, e); //ナビゲーションペイン更新
        }

        #endregion
        
        #region 移動反映処理
        /// <summary>
        /// 移動反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void Move_Menu_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();  //移動フォルダ選択ダイアログ
            // Target is read without a null check, so this handler relies on an object being
            // selected. The dialog text names the selected file.
            folderBrowserDialog.Description = "'" + Path.GetFileName(this.fastMultiViewerControl1.getSelectedObject().Target) + "' " + rm.GetString("MOVE_FILE_LOWER_MESSAGE"); //説明

            //移動ダイアログ再表示処理
            if (folderSelectedHistory != "")
            {
                folderBrowserDialog.SelectedPath = folderSelectedHistory;
            }
            else
            {
                folderBrowserDialog.SelectedPath = Path.GetDirectoryName(this.fastMultiViewerControl1.getSelectedObject().Target);
            }

            DialogResult dr = folderBrowserDialog.ShowDialog();  //ダイアログ表示

            if (folderBrowserDialog.SelectedPath != "" && dr == DialogResult.OK)
            {
                folderSelectedHistory = folderBrowserDialog.SelectedPath;

                bool result = false;
                // mIsRenameAndMove chooses between asking for a new name and keeping the current
                // one.
                if (mIsRenameAndMove)
                {
                    result = RenameAndMoveFile
                        (this.fastMultiViewerControl1.getSelectedObject().Target, folderBrowserDialog.SelectedPath);
                }
                else
                {
                    result = MoveFile
                        (this.fastMultiViewerControl1.getSelectedObject().Target, folderBrowserDialog.SelectedPath);
                }

                // Only a successful move drops the old preview data and refreshes the view.
                if (result)
                {
                    this.fastMultiViewerControl1.DeletePreviewFile(this.fastMultiViewerControl1.getSelectedObject());
                    this.Update_Menu_Click(sender, e); //ナビゲーションペイン更新
                }
            }
        }

        /// <summary>
        /// 登録済みのファイルを移動します。
        /// </summary>
        /// <param name="inMoveTargetPath">移動元のファイル</param>
        /// <param name="inDestFolderPath">移動先のフォルダ</param>
        /// <returns>True：移動成功、False：移動失敗</returns>
        private bool MoveFile(String inMoveTargetPath, String inDestFolderPath)
        {
            try
            {
                //移動元と移動先が一緒でもOK。ユーザさんの操作よりMoveを使います。
                String mMoveAfterFilePath = inDestFolderPath + "\\" + Path.GetFileName(inMoveTargetPath);

                //ファイルを移動する。
                FileOperation t_FileOperation = new FileOperation();
                t_FileOperation.Move(inMoveTargetPath, mMoveAfterFilePath);
                // Success is judged by the source being gone afterwards, not by anything Move
                // returns. A move onto the file's own path leaves the source in place and
                // therefore reports false.
                if (!File.Exists(inMoveTargetPath)) //移動できたら、元ファイルは存在しないので
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user with the move-failure title and ends in
                // false.
                MessageBox.Show(ex.Message, rm.GetString("MESSAGE_MISS_MOVE_FILE"));
            }
            return false;
        }


        /// <summary>
        /// 登録済みのファイルを移動名称を変更して、ユーザーが指定した位置に移動します。
        /// </summary>
        /// <param name="inMoveTargetPath">移動元のファイル</param>
        /// <param name="inDestFolderPath">移動先のフォルダ</param>
        /// <returns>True：移動成功、False：移動失敗</returns>
		/// Add 条件付き改名移動実装 2014.4.2
        private bool RenameAndMoveFile(String inMoveTargetPath, String inDestFolderPath)
        {
            String t_renameString = null;
            try
            {
                // The dialog starts out with the current file name.
                RenameDlg t_RenameDlg = new LeafThrough.RenameAndMove.RenameDlg(Path.GetFileName(inMoveTargetPath));
                DialogResult dr = t_RenameDlg.ShowDialog();
                t_renameString = t_RenameDlg.getRenameAfterFileName();
                // A cancel or a null name leaves the file where it is and returns false.
                if (t_renameString != null && dr == DialogResult.OK)
                {
                    // The new name replaces the whole file name, so any extension has to be part
                    // of what the dialog returns.
                    String mMoveAfterFilePath = inDestFolderPath + "\\" + t_renameString;
                    FileOperation t_FileOperation = new FileOperation();
                    t_FileOperation.Move(inMoveTargetPath, mMoveAfterFilePath);
                    if (!File.Exists(inMoveTargetPath)) //移動できたら、元ファイルは存在しないので
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, rm.GetString("MESSAGE_MISS_MOVE_FILE"));
            }
            return false;
        }
        #endregion

        #region 削除反映処理
        /// <summary>
        /// 削除反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void Delete_Menu_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selected object this throws, and the error is shown under the
                // delete-failure title.
                string item = this.fastMultiViewerControl1.getSelectedObject().Target;

                TrashBox.Move(item);

                // The preview is dropped and the view refreshed only if the file is gone after
                // TrashBox.Move.
                if (!File.Exists(item))
                {
                    this.fastMultiViewerControl1.DeletePreviewFile(this.fastMultiViewerControl1.getSelectedObject());
                    this.Update_Menu_Click(sender, e); //ナビゲーションペイン更新
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, rm.GetString("MESSAGE_MISS_DELETE_FILE"));
            }
        }
        #endregion

        #region 印刷
        /// <summary>
        /// 印刷反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void Print_Menu_Click(object sender, EventArgs e)
        {
            //印刷処理の実行を移管
            fastMultiViewerControl1.Print_Click(sender, e);
        }
        #endregion

        #region ルーペ

        /// <summary>
        /// ルーペ反映処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void Loupe_Menu_Click(object sender, EventArgs e)
        {
            // The new state is the opposite of the control's current one. It is written to the
            // startup parameters before Loupe_Click is forwarded, so startSetup must already be
            // set.
            bool mode = !this.fastMultiViewerControl1.getIsLoupeSW();
            startSetup.setIsLoupeSW(mode);
            startSetup.writeParam();
            fastMultiViewerControl1.Loupe_Click(sender, e);
        }

        #endregion

        #region ナビゲーションペインの表示位置移動
        /// <summary>
        /// ナビゲーションペインの表示位置移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void ZoomNavi_Menu_Click(object sender, EventArgs e)
        {
            // Same pattern as the loupe: the opposite of the current navigation-pane state is
            // saved first, then the click is forwarded to the control.
            bool mode = !this.fastMultiViewerControl1.getIsZoomNaviSW();
            startSetup.setIsZoomNaviSW(mode);
            startSetup.writeParam();
            fastMultiViewerControl1.zoomNavi_Click(sender, e);
        }
        #endregion

        #region アプリケーションの起動
        /// <summary>
        /// アプリケーションの起動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void RunApp_Menu_Click(object sender, EventArgs e)
        {
            try
            {
                // A file is opened through the shell with its associated program. A directory is
                // handled only when Amaterasu recognizes it, in the branch below. Any failure is
                // swallowed by the final catch.
                if (this.fastMultiViewerControl1.getSelectedObject() != null && !this.fastMultiViewerControl1.getSelectedObject().IsDirectory())
                {
                    DSXObject item = this.fastMultiViewerControl1.getSelectedObject();
                    string FileName = item.Target;

                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = FileName;
                    p.StartInfo.ErrorDialog = true;
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.ErrorDialogParentHandle = this.Handle;
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {   // Mono のシェル実行は文書を開けないので、デスクトップの既定のアプリケーション (xdg-open) で開く
                        // The path is quoted so that a name with spaces arrives as a single
                        // argument.
                        p.StartInfo.Arguments = "\"" + FileName + "\"";
                        p.StartInfo.FileName = "xdg-open";
                        p.StartInfo.UseShellExecute = false;
                    }
                    p.Start();

                    // For a PDF, the viewer gets up to 5 s to become idle plus another 0.5 s, and
                    // then a DDE command moves it to the page that was right-clicked.
                    if (item.FileType == Preview.FileType.PDF)
                    {
                        p.WaitForInputIdle(5000);
                        System.Threading.Thread.Sleep(500);

                        using (DdeClient client = new DdeClient())
                        {
                            client.Initialize(16);
                            client.Connect("Acroview", "Control");


                            DSXImage leftPage = null, rightPage = null;
                            item.GetLeftRightPage(ref leftPage, ref rightPage);

                            // targetPage is PageNum minus one, so right-clicking a left page
                            // numbered 5 sends DocGoTo(NULL,4). A click outside both pages keeps
                            // 0.
                            int targetPage = 0;
                            switch (item.IsInside(fastMultiViewerControl1.getRightClickPoint()))
                            {
                                case DSXObject.InsidePosition.LEFT:
                                    targetPage = leftPage.PageNum - 1;
                                    break;
                                case DSXObject.InsidePosition.RIGHT:
                                    targetPage = rightPage.PageNum - 1;
                                    break;
                                default:
                                    break;
                            }

                            client.Execute("[DocGoTo(NULL," + targetPage + ")]");
                        }
                    }
                }
                else if (this.fastMultiViewerControl1.getSelectedObject().IsDirectory() &&
                            Amaterasu.IsAmaterasFolder(this.fastMultiViewerControl1.getSelectedObject().Target))
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    string LI_HOME = System.Environment.GetEnvironmentVariable("LI_HOME");
                    // LI_HOME is joined by plain concatenation, so an unset variable gives a path
                    // that starts with a backslash.
                    p.StartInfo.FileName = LI_HOME + "\\System\\LIProject\\liview.bat";
                    p.StartInfo.Arguments = "-image \"" + this.fastMultiViewerControl1.getSelectedObject().Target + "\"";
                    p.StartInfo.WorkingDirectory = LI_HOME + "\\System\\LIProject";
                    p.StartInfo.ErrorDialog = true;
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.ErrorDialogParentHandle = this.Handle;
                    p.Start();
                }
            }
            catch { }
        }
        #endregion

        #region エクスプローラの起動
        /// <summary>
        /// エクスプローラの起動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void RunExplorer_Menu_Click(object sender, EventArgs e)
        {
            // Explorer opens on the folder shown when that folder exists; otherwise the fixed
            // shell location below is opened.
            string currentFolder = FastMultiViewerControl.GetFullPath(LastSetFolderFiles);
            if (currentFolder != null)
            {
                if (Directory.Exists(currentFolder))
                {
                    System.Diagnostics.Process.Start("EXPLORER.EXE", @"/e, " + currentFolder);

                    return;
                }
            }
            System.Diagnostics.Process.Start("EXPLORER.EXE", @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");

            return;
        }
        #endregion

        #region ブックマーク
        /// <summary>
        /// お気に入りへの追加・お気に入りからの削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bookmark_Menu_Click(object sender, EventArgs e)
        {
            DSXObject item = fastMultiViewerControl1.getSelectedObject();
            string[] file = null;
            List<string> newSubDirs = new List<string>();

            try
            {
                if (item != null)
                {
                    file = new string[1];
                    file[0] = item.Target;

                    // The menu text decides the action: when it matches the localized add-favorite
                    // string the item is bookmarked, and otherwise it is removed.
                    if (Bookmark_Menu.Text == rm.GetString("ADD_FAVORITE_MENU"))
                    {
                        //お気に入りに追加

                        //ブックマーク(お気に入りにドラッグ&ドロップと同じこと)
                        this.bookmark.bookmarkFile(file[0], ref newSubDirs);
                        // bookmarkFile reports any subfolders it created through newSubDirs. Each
                        // one gets a node under the favorites node, and the tree is redrawn after
                        // each node.
                        if ((newSubDirs != null) && (newSubDirs.Count > 0))
                        {
                            foreach (String t_add in newSubDirs)
                            {
                                TreeNode subDirNode = new TreeNode(t_add);
                                subDirNode.SelectedImageIndex = 12;
                                subDirNode.ImageIndex = (int)ImageIndex.OPEN_FOLDER_MARK;
                                AddNode(favoriteNode.Nodes, subDirNode);

                                treeView1.Refresh();
                            }	
                        }
                    }
                    else
                    {
                        //お気に入りから削除
                        if (NowSelectedNode.FullPath.StartsWith(rm.GetString("FAVORITE")))
                        {
                            if (NowSelectedNode.FullPath.CompareTo(rm.GetString("FAVORITE")) == 0)
                            {
                                //トップ
                                if (this.bookmark.dropBookmarkFile(rm.GetString("FAVORITE"), file[0], true))
                                {
                                    this.AfterSelect(NowSelectedNode);
                                }
                            }
                            else
                            {
                                //それ以外
                                if (this.bookmark.dropBookmarkFile(NowSelectedNode.Text, file[0], false))
                                {
                                    this.AfterSelect(NowSelectedNode);
                                }
                            }
                        }
                    } 
                }
            }
            catch { }

        }



        /// <summary>
        /// ブックマーク対象を追加する
        /// </summary>
        /// <param name="folder">フォルダ</param>
        /// <param name="target">対象ファイル名</param>
        /// <returns></returns>
        public static bool AddBookmark(string folder, string target)
        {
            bool refleshControler = false;
            // Adds target to the top favorites list when folder names it. Otherwise it adds target
            // to the first subfolder whose name equals folder. A target already in the list is not
            // added again.
            if (threadForm1.bookmark.getFavoriteTopDirInfo().mFavoriteDirName.CompareTo(folder) == 0)
            {
                bool newacc = true;
                foreach (string name in threadForm1.bookmark.getFavoriteTopDirInfo().mFavoriteFileList)
                {
                    if (name.CompareTo(target) == 0)
                    {
                        newacc = false;
                        break;
                    }
                }

                if (newacc)
                {
                    threadForm1.bookmark.getFavoriteTopDirInfo().mFavoriteFileList.Add(target);
                    refleshControler = true;
                }
            }
            else
            {
                foreach (Bookmark.Bookmark.FavoriteDirInfo info in threadForm1.bookmark.getFavoritSubDirInfo())
                {

                    if (folder == info.mFavoriteDirName)
                    {
                        bool accept = true;
                        foreach (string name in info.mFavoriteFileList)
                        {
                            if (name.CompareTo(target) == 0)
                            {
                                accept = false;
                                break;
                            }
                        }

                        if (!accept)
                        {
                            break;
                        }
                        info.mFavoriteFileList.Add(target);
                        break;
                    }
                }
            }

            // Only an addition to the top list refreshes the view; additions to subfolders are
            // silent.
            if (refleshControler)
            {
                threadForm1.Update_Menu_Click(null, null);
            }

            // True is returned in every case, including when nothing was added or no folder
            // matched.
            return true;
        }
        #endregion

        #region 差分フォルダ追加
        /// <summary>
        /// 差分処理で使用するファイルの追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddDiffFolder_Menu_Click(object sender, EventArgs e)
        {
            try
            {
                DSXObject item = fastMultiViewerControl1.getSelectedObject();
                //選択されていなければ追加しない
                if (item == null)
                {
                    return;
                }

                // The list is created the first time it is needed.
                if (diffObjList == null)
                {
                    diffObjList = new List<string>();
                }

                diffObjList.Add(item.Target);
                // Keeps only the two most recent targets, so selecting A, B and then C leaves [B,
                // C]. Adding the same file twice fills both slots.
                while (diffObjList.Count > 2)
                {
                    diffObjList.RemoveAt(0);
                }
                // ２つそろったら比較の表示にする
                if (diffObjList.Count == 2)
                {
                    // Once two targets are present they are shown under the comparison title, with
                    // the viewer switched into comparison mode.
                    LastSetFolderFiles = rm.GetString("COMPARISON");
                    fastMultiViewerControl1.MakeDiffObjectSw = true;
                    ShowDiffFiles();
                }
            }
            catch { }
        }
        #endregion

        #region 差分表示
        /// <summary>
        /// 差分表示
        /// </summary>
        private void ShowDiffFiles()
        {
            // Both comparison paths go to the viewer as one file list.
            SetFilesToViewer(diffObjList, false, false, null);
        }

        #endregion

        #region 親フォルダ再表示処理
        /// <summary>
        /// 親フォルダ再表示処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// Add 2012.05.28
        private void OpenParentFoler_Menu_Click(object sender, EventArgs e)
        {
            try
            {
                string item = this.fastMultiViewerControl1.getSelectedObject().Target;

                // Starts a new instance of this program on the parent folder with -df, adding
                // -listView while the list view is active, instead of moving this window.
                System.IO.DirectoryInfo di = System.IO.Directory.GetParent(item);

                string path = di.FullName;
                if (path != null)
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = thisExe.Location;
                    p.StartInfo.Arguments = "";
                    if (mNowDispSelect == DispSelect.ListViewer)
                    {
                        p.StartInfo.Arguments += "-listView ";
                    }
                    // Trailing backslashes are trimmed, so C:\ becomes C:. This also keeps a
                    // backslash from coming right before the closing quote, where argument parsing
                    // would read it as an escaped quote.
                    path = path.TrimEnd('\\');
                    p.StartInfo.Arguments += "-df \""+path + "\"";
                    p.StartInfo.ErrorDialog = true;
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.ErrorDialogParentHandle = this.Handle;
                    p.Start();
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region 論理ドライブかどうかチェックする
        /// <summary>
        /// 指定したフォルダが論理ドライブかどうかチェックする
        /// </summary>
        /// <param name="inFolderPath">チェックするフォルダパス</param>
        /// <returns>True:論理ドライブ
        ///          False:それ以外</returns>
        private bool IsLogicalDrive(string inFolderPath)
        {
            try
            {
                // A trailing backslash is added so "C:" matches the "C:\" form that
                // GetLogicalDrives returns. The lookup is case-sensitive, and a null path throws
                // and ends in false.
                if (!inFolderPath.EndsWith("\\")) { inFolderPath += "\\"; }
                List<String> t_logicalDriveList = new List<String>(Directory.GetLogicalDrives());
                if (t_logicalDriveList.Contains(inFolderPath))
                {
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }
        /// <summary>
        /// 指定したパスはローカルファイルかどうかチェックする
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>True:ローカルファイル
        ///          False:それ以外</returns>
        public static bool IsLocalFile(string path)
        {
            //毎回、ネットワークフォルダのチェックをすると処理に時間がかかるので、
            //前回と同じ処理の場合は前回の処理と同じにしている
            if (lastIsLocalFileCheck == path)
            {
                return lastIsLocalFileCheckResult;
            }
            // Only the latest path is kept, so alternating between two paths recomputes both every
            // time. A drive mapping that changes is not noticed while the same path is asked for
            // again.
            lastIsLocalFileCheck = path;

            //アクセス主体に関わらず、パスが"\\"で始まるものは
            //何らかの形で指定されたサーバー上のパスと判断する
            //一方、先頭に"\\"が付いていないなら、クライアント上のパス．
            //ここで使用するUNCはサーバー指定で使われる"\\"から始まる形式．
            string t_unc = Preview.GetUNCPath(path);

            //UNCパスの文字列長が2を超える場合はローカルファイルではない
            if (t_unc.Length > 2)
            {
                lastIsLocalFileCheckResult = false;
            }
            else
            {
                lastIsLocalFileCheckResult = true;
            }
            return lastIsLocalFileCheckResult;
        }
        #endregion

        #region エクスプローラの起動、該当ファイル指定
        //エクスプローラの起動、該当ファイル指定
        private void OpenExplore_Menu_Click(object sender, EventArgs e)
        {
            try
            {
                DSXObject currentObject = this.fastMultiViewerControl1.getSelectedObject();
                if (currentObject == null || currentObject.Target == null) { return; }
                // "/select," makes Explorer open the containing folder with the item highlighted.
                System.Diagnostics.Process.Start("EXPLORER.EXE", "/select," + currentObject.Target);
                return;
            }
            catch { }
        }
        #endregion

        #region プロパティの起動
        /// <summary>
        /// プロパティを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenProperty_Menu_Click(object sender, EventArgs e)
        {
            try
            {
                DSXObject currentObject = this.fastMultiViewerControl1.getSelectedObject();
                if (currentObject == null || currentObject.Target == null) { return; }

                //プロパティの起動
                SHELLEXECUTEINFO shinfo;
                shinfo = new SHELLEXECUTEINFO();
                // cbSize has to be the marshaled size of the struct for the shell to accept it.
                shinfo.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(shinfo);
                shinfo.fMask = 0x44c; //SEE_MASK_INVOKEIDLIST | SEE_MASK_NOCLOSEPROCESS | SEE_MASK_FLAG_NO_UI;
                shinfo.hWnd = IntPtr.Zero;
                shinfo.lpFile = currentObject.Target;
                shinfo.lpVerb = "properties";	// プロパティを表示
                shinfo.lpParameters = "\0";	// パラメータはなし
                shinfo.lpDirectory = "\0";	// ディレクトリの指定はなし
                shinfo.nShow = 0;
                shinfo.hInstApp = IntPtr.Zero;
                shinfo.lpIDList = IntPtr.Zero;
                shinfo.lpClass = "\0";
                shinfo.hkeyClass = IntPtr.Zero;
                shinfo.dwHotKey = 0;
                shinfo.hIcon = IntPtr.Zero;
                shinfo.hProcess = IntPtr.Zero;

                // The result is not read; any exception is swallowed by the catch.
                ShellExecuteEx(ref shinfo);
            }
            catch { }
        }
        #endregion

        #region DLLインポート
        /// <summary>
        /// No CharSet is given, so the ANSI entry point is used and the LPTStr fields are marshaled
        /// as ANSI strings.
        /// </summary>
        [DllImport("shell32.dll")]
        extern static bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

        //プロパティ起動
        // 実行情報を渡すための SHELLEXECUTEINFO 構造体の定義
        internal struct SHELLEXECUTEINFO
        {
            /// <summary>
            /// Field order and types have to match the native layout, because the struct is passed
            /// to the shell by reference.
            /// </summary>
            public Int32 cbSize;		// 構造体のサイズ (バイト)
            public Int32 fMask;		// 取得する項目の指定
            public IntPtr hWnd;			// ウィンドウ ハンドル
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpVerb;			// 操作
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpFile;			// 実行ファイル名
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpParameters;		// パラメータ
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpDirectory;		// 作業ディレクトリ
            public Int32 nShow;			// ウィンドウ表示指定
            public IntPtr hInstApp;		// 次のパラメータの打ち上げ元アプリケーション
            public IntPtr lpIDList;		// ITEMIDLIST へのポインタ
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpClass;	// 実行ファイルのクラス名
            public IntPtr hkeyClass;		// 実行ファイルのクラス
            public Int32 dwHotKey;		// 取得するホットキーのキーコード
            public IntPtr hIcon;			// 結果を受け取るアイコンのハンドルがセットされる
            public IntPtr hProcess;		// 起動元プロセスのハンドル
        } // End of SHELLEXECUTEINFO
        #endregion

        #region サムネイルの再作成
        /// <summary>
        /// サムネイルの再作成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReCreatePreview_Menu_Click(object sender, EventArgs e)
        {
            DSXObject currentObject = this.fastMultiViewerControl1.getSelectedObject();
            if (currentObject == null || currentObject.Target == null) { return; }
            try
            {
                // Deletes one preview file for each entry of GetDocumentInfo, numbered from 1, so
                // three entries remove the files for indexes 1 to 3. A failure stops the loop, but
                // the rebuild below still runs.
                Preview p = new Preview(currentObject.Target);
                List<int> docInfo = p.GetDocumentInfo();
                for (int i = 0; i < docInfo.Count; i++)
                {
                    string previewFile = p.GetPreviewFileName(i + 1);
                    File.Delete(previewFile);
                }
            }
            catch { }

            // The previews are regenerated from the selected object, and the view is refreshed
            // with null event arguments.
            this.fastMultiViewerControl1.CreatePreviewDataByClick(currentObject);
            this.Update_Menu_Click(null, null);
        }
        #endregion

        #region ルーペ反映処理
        /// <summary>
        ///　CVコントロールのコンテキストメニューのルーペを開いた時の動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rightClickContextMenuStripForCV_Opening(object sender, CancelEventArgs e)
        {
            //ルーペのチェックボックス編集処理
            Loupe_Menu_ForCV.Checked = this.fastMultiViewerControl1.getIsLoupeSW();

            //拡大表示中
            if (null != fastMultiViewerControl1.getZoomObject())
            {
                // The zoom state drives all four items: while a page is zoomed, the loupe is
                // disabled and the navigation pane, zoom and close-page items are available; with
                // no zoom it is the other way round.
                this.Loupe_Menu_ForCV.Enabled = false;
            }
            else
            {
                this.Loupe_Menu_ForCV.Enabled = true;
            }

            //ナビゲーションペインのチェックボックス編集処理
            ZoomNavi_Menu_ForCV.Checked = this.fastMultiViewerControl1.getIsZoomNaviSW();

            //拡大表示中
            if (null == fastMultiViewerControl1.getZoomObject())
            {
                this.ZoomNavi_Menu_ForCV.Visible = false;
            }
            else
            {   
                this.ZoomNavi_Menu_ForCV.Visible = true;
            }

            //全ページ表示・倍率ボタンの表示制御
            if (null != fastMultiViewerControl1.getZoomObject())
            {
                this.Zoom_Menu_ForCV.Enabled = true;
            }
            else
            {
                this.Zoom_Menu_ForCV.Enabled = false;
            }

            //ページ解除ボタンの表示制御
            if (null == fastMultiViewerControl1.getZoomObject())
            {
                this.ClosePage_Menu_ForCV.Enabled = false;
            }
            else
            {
                this.ClosePage_Menu_ForCV.Enabled = true;
            }
        }
        #endregion

        #region 全ページ表示
        /// <summary>
        /// 全ページ表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void Zoom_AllPage_Click(object sender, System.EventArgs e)
        {
            this.fastMultiViewerControl1.ZoomAllPage();
        }
        #endregion

        #region 100％表示
        /// <summary>
        /// 100％表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void Zoom_100_Click(object sender, System.EventArgs e)
        {
            this.fastMultiViewerControl1.Zoom100();
        }
        #endregion

        #region CVコントロールの右クリックメニューの操作処理
        /// <summary>
        /// Same actions as the main menu's zoom handlers, wired to the viewer control's own menu.
        /// </summary>
        private void Zoom_AllPage_ForCV_Click(object sender, System.EventArgs e)
        {
            this.fastMultiViewerControl1.ZoomAllPage();
        }

		private void Zoom_100_ForCV_Click(object sender, System.EventArgs e)
        {
            this.fastMultiViewerControl1.Zoom100();
        }
        #endregion

        /// <summary>
        /// Applies the same zoom-state rules as rightClickContextMenuStripForCV_Opening to the
        /// second set of viewer menu items.
        /// </summary>
        private void rightClickContextMenuStripForCV_LTB_Opening(object sender, CancelEventArgs e)
        {
            //ルーペのチェックボックス編集処理
            Loupe_Menu_ForCV_LTB.Checked = this.fastMultiViewerControl1.getIsLoupeSW();

            //拡大表示中
            if (null != fastMultiViewerControl1.getZoomObject())
            {
                this.Loupe_Menu_ForCV_LTB.Enabled = false;
            }
            else
            {
                this.Loupe_Menu_ForCV_LTB.Enabled = true;
            }

            //ナビゲーションペインのチェックボックス編集処理
            ZoomNavi_Menu_ForCV_LTB.Checked = this.fastMultiViewerControl1.getIsZoomNaviSW();

            //拡大表示中
            if (null == fastMultiViewerControl1.getZoomObject())
            {
                this.ZoomNavi_Menu_ForCV_LTB.Visible = false;
            }
            else
            {
                this.ZoomNavi_Menu_ForCV_LTB.Visible = true;
            }

            //全ページ表示・倍率ボタンの表示制御
            if (null != fastMultiViewerControl1.getZoomObject())
            {
                this.Zoom_Menu_ForCV_LTB.Enabled = true;
            }
            else
            {
                this.Zoom_Menu_ForCV_LTB.Enabled = false;
            }

            //ページ解除ボタンの表示制御
            if (null == fastMultiViewerControl1.getZoomObject())
            {
                this.ClosePage_Menu_ForCV_LTB.Enabled = false;
            }
            else
            {
                this.ClosePage_Menu_ForCV_LTB.Enabled = true;
            }
        }
    }
}
