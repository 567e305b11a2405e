/*
 * Handles the main form's startup and its periodic timer. Startup arguments come from one of two
 * sources. One is a text argument file whose first non-empty line must be the "%%LeafThrough 1.2"
 * header. The other is a container whose header becomes -f/-fn/-ss argument arrays, while a
 * background thread loads its previews and reports progress through progressCnt. timer1_Tick runs
 * IntializeWorking and DoFirstFunc on its first tick only; on every tick it polls flags set by
 * other threads and controls and refreshes the cursor, progress bar, buttons, page number and
 * document information. Folder moves go through MoveToSelectedFolder, which first lets JumpFolder
 * handle JumpMarker paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Resources;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Threading;

using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using LeafThrough;
using LeafThrough.LibraryManagerSetting;

using LeafThrough.Thumbnail;
using StartSetup;
using LeafThrough.Bookmark;
using LeafThrough.Pageturner;
using Handshake;
using Microsoft.Win32;
using LeafThroughPlugIn;
using LeafThroughPlugIn.Util;
using LeafThrough.Common;
using System.Management;
using LeafThrough.WebDAVIntegration.Solvonix;
using LeafThrough.SolvonixPlugins;
using LeafThrough.Util;
using LeafThrough.SplashForm;


namespace LeafThrough
{
    public partial class Form1 : Form,IPlugInHost
    {
        /// <summary>
        /// Builds an argument array shaped like a command line: element 0 is the executable path,
        /// followed by every non-comment line of the file. Returns null when the first non-empty
        /// line is not the recognised header, so callers must tell "not an argument file" apart
        /// from an empty argument list.
        /// </summary>
        private string[] ReadArgsFromFile(string fileName)
        {
            List<string> lvProcParams = new List<string>();

            lvProcParams.Add(Application.ExecutablePath);

            // For Japanese the file is read as UTF-8; every other language uses the system default
            // code page.
            Encoding encoding = Encoding.Default;
            if (mLanguageType == "ja")
            {
                encoding = Encoding.GetEncoding("UTF-8");
            }


            // Stays 0 until the header is seen; 12 marks version 1.2. The header test only runs
            // while check is 0, so after the header later lines are never compared against it
            // again.
            int check = 0;
            using (StreamReader reader = new StreamReader(fileName, encoding))
            {
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null) break;

                    // Empty lines are skipped and do not count as the first line, so blank lines
                    // before the header are allowed.
                    if (line.Length > 0)
                    {
                        if (check == 0)
                        {
                            switch (line)
                            {
                                case "%%LeafThrough 1.2":
                                    check = 12;
                                    break;
                            }
                        }

                        // Reached only when the first non-empty line was not the header, so
                        // reading stops at that line.
                        if (check == 0)
                        {
                            // ヘッダ行で始まらないファイルは読み込まない.
                            break;
                        }

                        // コメント(先頭%)で始まる行のみ除去するようにする.
                        if (!line.StartsWith("%"))
                        {
                            // Because the header itself starts with "%", it is dropped like a
                            // comment. For a file "%%LeafThrough 1.2", "% note", "-f", "a.pdf" the
                            // result is {exe, "-f", "a.pdf"}.
                            lvProcParams.Add(line);
                        }
                    }
                }
            }

            if (check == 0)
            {
                return null;    // ヘッダ行で始まらないファイル
            }

            // Copies the list into an array of exactly the same length, so the first element is
            // always the executable path.
            int index = 0;
            string[] args = new string[lvProcParams.Count];
            foreach (string buf in lvProcParams)
            {
                args[index] = buf;
                index++;
            }
            return args;
        }


        /// <summary>
        /// Opens the container into the readContainer field, starts ReadContainerThread on it to
        /// load previews in the background, and meanwhile turns the header list into launch
        /// arguments. item[1] holds the document count and item[2 + 2*i] the file name of document
        /// i.
        /// </summary>
        private string[] ReadContainer(string containerFile)
        {
            readContainer = new DSXContainer();
            readContainer.Open(containerFile);
            List<string> item = readContainer.ReadHeader();

            // The thread is started before the arguments are built and shares readContainer and
            // progressCnt with the form. timer1_Tick reads progressCnt to drive the progress bar.
            Thread contenerReadThread = new Thread(new ThreadStart(ReadContainerThread));
            contenerReadThread.Name = "ReadContainerThread";
            contenerReadThread.IsBackground = true;//アプリケーション終了時にはスレッドは自動的に中断
            contenerReadThread.Start();

            // Throws if item[1] is not a number; the exception is not handled here.
            int dataSize = Convert.ToInt32(item[1]);

            int cntNames = 0;
            // Names are taken whenever the list length is anything other than 2n+3, and sides
            // whenever it is anything other than 3n+3. Example with n=2 and 7 items: 7 equals
            // 2*2+3, so no names; 7 differs from 3*2+3=9, so sides are emitted.
            if (item.Count != dataSize * 2 + 3)
            {
                cntNames = dataSize;
            }

            int cntSides = 0;
            if (item.Count != dataSize * 3 + 3)
            {
                cntSides = dataSize;
            }

            string[] lvProcParams = null;
            // The FV variant reserves one extra slot for "-zoomUpFirst". The size must match
            // exactly what the loop below writes, because each slot is filled by index.
            if (startSetup.IsMyNameLeafThroughFV() == true)
            {
                // Continuing the n=2, 7-item example for the non-FV size: 2*2+1+0+2*2 = 9 slots,
                // giving exe, -f, name1, -ss, side1, -f, name2, -ss, side2.
                lvProcParams = new string[dataSize * 2 + 1 + cntNames * 2 + 1 + cntSides * 2];
            }
            else
            {
                lvProcParams = new string[dataSize * 2 + 1 + cntNames * 2 + cntSides * 2];
            }

            int count = 0;
            lvProcParams[count++] = LEAF_THROUGH_EXE;

            if (startSetup.IsMyNameLeafThroughFV() == true)
            {
                lvProcParams[count++] = "-zoomUpFirst";
            }

            for (int i = 0; i < dataSize; i++)
            {
                lvProcParams[count++] = "-f";
                lvProcParams[count++] = item[i * 2 + 2];     // ファイル名

                if (cntNames > 0)
                {
                    lvProcParams[count++] = "-fn";
                    // Display names are read from item[2n+2+i]; for n=2 that is item[6] and
                    // item[7].
                    lvProcParams[count++] = item[i + dataSize * 2 + 2];
                }

                if (cntSides > 0)
                {
                    lvProcParams[count++] = "-ss";
                    // Side codes are read from item[3n+2+i]. "2" maps to "right"; "1", any other
                    // value, or an index past the end of the list maps to "left". In the 7-item
                    // example indexes 8 and 9 are out of range, so both sides become "left".
                    int index = i + dataSize * 3 + 2;
                    if (item.Count > index)
                    {
                        if (item[index] == "1")
                        {
                            lvProcParams[count++] = "left";
                        }
                        else if (item[index] == "2")
                        {
                            lvProcParams[count++] = "right";
                        }
                        else
                        {
                            lvProcParams[count++] = "left";
                        }
                    }
                    else
                    {
                        lvProcParams[count++] = "left";
                    }
                }
            }

            return lvProcParams;
        }

        /// <summary>
        /// Runs on the background thread. ReadPreviews updates progressCnt by reference while it
        /// works. Setting progressCnt to -1 afterwards makes timer1_Tick stop copying it, and
        /// ProgressCnt=100 makes the timer hide the progress bar.
        /// </summary>
        private void ReadContainerThread()
        {
            try
            {
                progressCnt = 0;
                readContainer.ReadPreviews(ref progressCnt);
                progressCnt = -1;
                fastMultiViewerControl1.ProgressCnt = 100;
                // Each clickable map path in the container is registered with the viewer. The link
                // buttons are only revealed when the running executable's name is LeafThroughFV.
                List<string> mapList = readContainer.GetClikableMapFileList();
                if (mapList != null)
                {
                    string processName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                    if (processName == "LeafThroughFV")
                    {
                        // ボタンは UI スレッドで表示する (ウィンドウがまだ無ければここで)
                        MethodInvoker showLinkButtons = delegate
                        {
                            toolStripButtonLink.Visible = true;
                            if (linkEditAvalable == true)
                            {
                                toolStripButtonLinkEdit.Visible = true;
                            }
                        };
                        // Toolbar items belong to the UI thread. When called from this worker
                        // thread the change is queued with BeginInvoke, so the worker does not
                        // wait for it to run.
                        if (InvokeRequired)
                        {
                            BeginInvoke(showLinkButtons);
                        }
                        else
                        {
                            showLinkButtons();
                        }
                    }
                    foreach (string path in mapList)
                    {
                        fastMultiViewerControl1.AddClickableMap(readContainer.GetClickableMap(path), path);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading previews is only logged. In that case progressCnt may
                // be left at its last value rather than -1.
                CSystemLogger.WriteLog(CSystemLogger.loggingTag.SYSTEM, "ReadContainerThread ", e.Message);
            }
        }


        /// <summary>
        /// ProcessFunc.exeを用いて起動済みの残存プロセスをすべて Kill する.
        /// </summary>
        private static void KillRemainedProcess(string processName, string winTitle)
        {
            // Starts the helper ProcessFunc.exe with "KillRemainedProcess <name> <title>" and
            // blocks until it exits. Failures, such as the helper being absent, are swallowed.
            try
            {
                /* 残存プロセスの kill */

                using (Process p = new Process())
                {
                    p.StartInfo.FileName = "ProcessFunc.exe";
                    if (winTitle == null)
                    {
                        // A null title is passed as the literal word null. Otherwise the title is
                        // wrapped in double quotes, with embedded quotes escaped as \", so a title
                        // with spaces reaches the helper as one argument.
                        p.StartInfo.Arguments = "KillRemainedProcess " + processName + " " + "null";
                    }
                    else
                    {
                        p.StartInfo.Arguments = "KillRemainedProcess " + processName + " " + "\"" + winTitle.Replace("\"", "\\\"") + "\"";
                    }
                    p.Start();
                    p.WaitForExit();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ツールがタスクで起動している残存プロセスを全て Kill する.
        /// </summary>
        private void KillDeamonProcesses()
        {
            // Passing an empty title (not null) sends a quoted empty argument "" to the helper.
            KillRemainedProcess(LEAF_THROUGH_EXE, "");
        }

        /// <summary>
        /// LeafThroughの起動時にまとめて行う処理.
        /// </summary>
        private void DoFirstFunc()
        {
            // このコードはLeafThroughの起動だけで行う.
            try
            {
                // Each early return skips preview generation: snapshot-wizard or screenshot boots,
                // a single .ltf argument, or a preview folder located on an http server.
                if (bootType == StartSetup.StartSetupParam.BootType.SnapShotWiz) return;    // スナップショットウィザードの場合は終了
                if (bootType == StartSetup.StartSetupParam.BootType.LTScreenGet) return;    // スクリーンショットを取る場合は終了
                if (System.Environment.GetCommandLineArgs().Length == 2 &&
                    System.Environment.GetCommandLineArgs()[1].ToLower().EndsWith(".ltf")) return;    // LTFファイルを指定して起動した時は終了

                if (Preview.PreviewFolder.StartsWith("http")) return;  // プレビューのフォルダがサーバの場合は終了


                // Only runs when SetSpecialFile has filled the list. It collects the file paths
                // and asks the viewer to generate preview data for exactly those files.
                if (specialFilesList != null)
                {
                    List<string> fileList = new List<string>();
                    foreach (DisplayFile disp in specialFilesList)
                    {
                        fileList.Add(disp.filePath);
                    }
                    fastMultiViewerControl1.CreatePreviewDataByTargetList(fileList);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 特殊ファイルの配置情報を取得しspecialFilesListに格納(あとで配置に利用)
        /// </summary>
        /// <param name="argFile">特殊ファイル</param>
        private void SetSpecialFile(string argFile)
        {
            // Reads one DisplayFile per non-empty line. A read error is swallowed, leaving
            // whatever lines were read before it, so specialFilesList is always replaced with a
            // non-null list (possibly empty).
            List<DisplayFile> disList = new List<DisplayFile>();
            try
            {
                // Unlike ReadArgsFromFile, which uses UTF-8, Japanese here reads the file as
                // Shift_JIS.
                Encoding encoding = Encoding.Default;
                if (mLanguageType == "ja")
                {
                    encoding = Encoding.GetEncoding("Shift_JIS");
                }

                using (StreamReader reader = new StreamReader(argFile, encoding))
                {
                    while (true)
                    {
                        string line = reader.ReadLine();
                        if (line == null) break;

                        if (line.Length > 0)
                        {
                            disList.Add(new DisplayFile(line));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            specialFilesList = disList;
        }

        /// <summary>
        /// 特殊ファイルの表示(特殊モード中は通常のフォルダ情報を開いても常にこの表示情報で配置されます)
        /// </summary>
        private void ShowSpecialFiles()
        {
            // Expects specialFilesList to be non-null, as it is after SetSpecialFile.
            toolStripLabelSearchResult.Text = "Results: " + specialFilesList.Count;
            if (specialFilesList.Count > 0)
            {
                // Only the first entry is checked. If it lies under the "manual" folder of the
                // current directory, the viewer is switched to the plain preview mode before the
                // files are laid out.
                string indexPath = specialFilesList[0].filePath;
                // もし、プレビューインデックスがマニュアルだったら、プレビュー表示タイプを変更
                if (indexPath.StartsWith(Environment.CurrentDirectory + Path.DirectorySeparatorChar + "manual" + Path.DirectorySeparatorChar))
                {
                    Preview.PreviewMode = Preview.PreviewModeType.preview;
                }
            }
            SetFilesToViewer(specialFilesList, false);
        }


        private void EnvironmentCheck()
        {
            // GetAsyncKeyState returns a negative value while the key is held down (high bit set).
            // Shift is only queried when Ctrl is already down.
            bool ctrl = Win32.GetAsyncKeyState((int)Keys.ControlKey) < 0;
            bool shift = ctrl && Win32.GetAsyncKeyState((int)Keys.ShiftKey) < 0;

            // CTRLとSHIFT同時押しならチェックしない
            if (ctrl == true && shift == true)
            {
                return; // 最短距離脱出
            }

            // Sets the local flag for NT 5.1 with exactly "Service Pack 2", or for NT 6.0.
            string InServicePack = Environment.OSVersion.ServicePack;
            bool isWindowsXP = false;

            if ((Environment.OSVersion.Platform == PlatformID.Win32NT) &&
                        (Environment.OSVersion.Version.Major == 5) &&
                        (Environment.OSVersion.Version.Minor == 1) &&
                        (InServicePack.CompareTo("Service Pack 2") == 0))
            {
                isWindowsXP = true;
            }
            else if (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                        Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0)    // Vista
            {
                isWindowsXP = true;
            }
        }

        /// <summary>
        /// Stores the sub-folder switch. Favourites and desktop-search nodes are not re-listed,
        /// because their contents do not come from LastSetFolderFiles.
        /// </summary>
        private void subFolderShow_CheckedChanged(object sender, System.EventArgs e)
        {
            showSubFolderSW = subFolderShow.Checked;
            if (NowSelectedNode.FullPath.StartsWith(rm.GetString("FAVORITE"))||
                NowSelectedNode.FullPath.StartsWith(rm.GetString("DESKTOP_SEARCH")))
            {
                return;
            }

            if (LastSetFolderFiles != null && LastSetFolderFiles.Length > 0)
            {
                SetFolderFiles(LastSetFolderFiles);
            }
        }

        /// <summary>
        /// One-time initialisation run from the first timer tick. It chooses the starting folder,
        /// sets up keyword search, the online menu item and the preview server list, and marks the
        /// selection. An exception anywhere stops the remaining steps silently.
        /// </summary>
        private void IntializeWorking()
        {
            bool isSetFolder = false;
            try
            {
                Splash.CloseSplash();
                fastMultiViewerControl1.setIsZoomNaviSW(startSetup.getIsZoomNaviSW());

                if (bootType == StartSetup.StartSetupParam.BootType.IndexView)
                {   // 情報表示用のPDFを開く時は以下の処理は飛ばす.
                    return;
                }

                // お気に入りのディレクトリをTreeViewに表示する ### ここにいれないと、SyncFile機能で親フォルダが同じだった時に
                // SyncFolder機能がおかしくなるからここで実行します(そのためdirectoriesToTreeNodeをAddFolderに変更してます)
                FavoriteDirs();

                // フォルダの設定
                // TreeView の設定.
                if (mRequestDefaultFolder != "")
                {
                    // 初期フォルダが設定された場合これを最優先する
                    isSetFolder = true;
                    // A bare drive such as "D:" would be taken as relative to that drive's current
                    // directory. Appending the separator turns it into the root "D:\".
                    if (mRequestDefaultFolder.Length == 2)
                    {
                        // 2文字 "x:" だと、カレントフォルダが変わってしまう.
                        mRequestDefaultFolder += System.IO.Path.DirectorySeparatorChar;
                    }

                    // The JumpMarker prefix sends the path through JumpFolder, so it is selected
                    // like a tree click rather than matched against the current node's children.
                    // The request is cleared even when the folder does not exist.
                    if (Directory.Exists(mRequestDefaultFolder))
                    {
                        MoveToSelectedFolder(JumpMarker + mRequestDefaultFolder);
                    }

                    mRequestDefaultFolder = "";
                }
                else if (mIsOpenScreenPageFlag)
                {
                    // 起動時のフォルダは初期表示する(デスクトップ直下表示)
                    AfterSelect(desktopNode);

                    if (isSetFolder == false)
                    {
                        if (startSetup.FolderTreeNode != null)
                        {
                            // 前回フォルダを探してセットする
                            string[] array = startSetup.FolderTreeNode.Split(System.IO.Path.DirectorySeparatorChar);
                            // Walks the saved path one component at a time, comparing each node's
                            // FullPath with the accumulated prefix and expanding matches. For
                            // "Desktop\Docs" it first looks for "Desktop" at the root, then for
                            // "Desktop\Docs" among that node's children. When nothing matches, tn
                            // keeps the previous level and the deepest match stays selected.
                            string buf = "";
                            TreeNodeCollection tn = treeView1.Nodes;
                            foreach (string fname in array)
                            {
                                buf += fname;
                                foreach (TreeNode node in tn)
                                {
                                    if (node.FullPath == buf)
                                    {
                                        node.Expand();
                                        treeView1.SelectedNode = node;
                                        tn = node.Nodes;
                                        break;
                                    }
                                }
                                buf += System.IO.Path.DirectorySeparatorChar;
                            }
                            if (startSetup.FolderTreeNode != buf.Substring(0, buf.Length - 1))
                            {
                                treeView1.SelectedNode = dnMyDrives;
                            }
                            else
                            {
                                SetTreeViewHScroll(treeView1.SelectedNode);
                            }
                        }
                        else
                        {
                            // フォルダ情報がない場合はコンピュータを表示する
                            treeView1.SelectedNode = dnMyDrives;
                        }

                    }
                }

                // Runs whether or not a starting folder was chosen above.
                setActiveNetworkDrives();

                // キーワード検索起動
                mSearchByKeyword = new SearchByKeyword.SearchByKeywordControl(this, startSetup, rm);

                // The online menu item is shown only when a non-empty online URL is configured.
                string o365Url = startSetup.getOnlineUrl();
                if (o365Url != null && o365Url.Length > 0)
                {
                    LeafThroughOnlineMenuItem.Visible = true;
                }

                SetUpPreviewServerList();

                this.fastMultiViewerControl1.setIsLoupeSW(startSetup.getIsLoupeSW());

                SetSelectedMark();
            }
            catch
            {
            }
        }


        /// <summary>
        /// プレビュー情報を取得するLTサーバのリストのセットアップ.
        /// </summary>
        private void SetUpPreviewServerList()
        {
            // The configured server list is extended in place with the LT server and file server
            // entries before the full list is set up. The viewer then receives only the subset
            // that getConnectableLTServers reports as reachable.
            List<string> psList = startSetup.getPreviewServerList(); 

            addLTServerAndFileServerToPreviewServerList(ref psList);

            setupLTServersList(psList);

            // 接続できるLTサーバのみビューアに設定する.
            List<string> connectList = getConnectableLTServers();
            fastMultiViewerControl1.SetPreivewServerList(connectList);
        }


        // 名称: favoriteDirs
        // 機能: お気に入りテーリーのディレクトリをtreeViewに表示する
        // 引数：無し
        // 戻値：無し
        private void FavoriteDirs()
        {
            // A new Bookmark object replaces the field on each call. Each favourite sub-directory
            // becomes a child of favoriteNode, using image 11 normally and image 12 when selected.
            bookmark = new Bookmark.Bookmark(rm);

            // お気に入りのディレクトリをTreeViewに表示する
            List<Bookmark.Bookmark.FavoriteDirInfo> favoritDir = bookmark.getFavoritSubDirInfo();
            if (favoritDir != null && favoritDir.Count > 0)
            {
                foreach (Bookmark.Bookmark.FavoriteDirInfo subItem in favoritDir)
                {
                    TreeNode tn = new TreeNode(subItem.mFavoriteDirName);
                    tn.SelectedImageIndex = 12;
                    tn.ImageIndex = 11;
                    AddNode(favoriteNode.Nodes, tn);
                }
            }
        }

        /// <summary>
        /// 時分割処理(10msec等での起動(定期的に呼び出し)です)
        /// 起動してから1UP
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Every exception in a tick is swallowed, so a failing step skips the rest of that
            // tick only; the next tick starts again from the top.
            try
            {
                // 初期化処理
                if (mInitializeCompleteFlag == false)
                {
                    // The flag is set before IntializeWorking runs, so initialisation is attempted
                    // exactly once even if it throws. mainWindowTitle captures the caption as it
                    // stands after initialisation.
                    mInitializeCompleteFlag = true;
                    IntializeWorking();
                    mainWindowTitle = this.Text;
                    DoFirstFunc();
                }

                // 初期化処理
                if (startUpDialog != true)
                {
                    startUpDialog = true;
                }

                // UpDate() returning true means the start-up settings changed, so the form's
                // parameters are reloaded from them.
                if (startSetup != null && startSetup.UpDate())
                {
                    SetUpParamsFromStartSetupParams();
                }

                if (mUpdateTreeviewFlag)
                {
                    // The tree update is requested through a flag and done here on the timer, so
                    // the WebDAV and Notes nodes are added on the UI thread.
                    AddSecondWebDAVServerNode();
                    AddSecondNotesNode();
                    mUpdateTreeviewFlag = false;
                }

                // メッセージ情報のチェック
                if (showMessage != null)
                {
                    // The pending message is cleared before the dialog opens. MessageBox.Show runs
                    // a modal loop in which timer ticks keep firing, and without this each later
                    // tick would open the same message again.
                    string msg = showMessage;
                    showMessage = null;

                    MessageBox.Show(threadForm1, msg);
                }

                // 一時制御
                if ((funcName == ThreadFuncName.Waiting) && (FastMultiViewerControl.GetThreadSleepFlag() == true))
                {
                    // When a Waiting request meets a viewer thread that reports itself asleep, the
                    // request is promoted to SetFolderFiles.
                    funcName = ThreadFuncName.SetFolderFiles;
                }

                // スレッド処理状態チェック(表示更新後直ちに表示に入るように2回実行しています)
                if (funcName == ThreadFuncName.SetFolderFiles)
                {
                    // The cursor in use before the first wait is remembered once, and restored
                    // whenever the state is not SetFolderFiles. Comparing before assigning avoids
                    // resetting the cursor on every tick.
                    if (preCursor == null)
                    {
                        preCursor = this.Cursor;
                    }

                    // 処理中は砂時計表示
                    if (this.Cursor != Cursors.WaitCursor)
                    {
                        this.Cursor = Cursors.WaitCursor;
                    }
                }
                else
                {
                    // 最初に変更したカーソルに戻す.
                    if (preCursor != null)
                    {
                        if (this.Cursor != preCursor)
                        {
                            this.Cursor = preCursor;
                        }
                    }
                }

                // スクロール同調処理
                DoSyncScroll(DoSyncScrollEnum.CalledFromFrom1Timer);

                // プログレスバー処理
                if (progressCnt != -1)
                {
                    // progressCnt is -1 when no container is loading; otherwise its value is
                    // forwarded. Values up to 50 show the page-data text and values above 50 show
                    // the detailed-data text.
                    fastMultiViewerControl1.ProgressCnt = progressCnt;
                    if (progressCnt <= 50)
                    {
                        fastMultiViewerControl1.ProgressText = rm.GetString("MS_READING_PAGE_DATA");
                    }
                    else
                    {
                        fastMultiViewerControl1.ProgressText = rm.GetString("MS_READING_DETAILED_DATA");
                    }
                }

                // 快速ビューアのステータスチェック
                if (fastMultiViewerControl1.ProgressCnt == 0 ||
                    fastMultiViewerControl1.ProgressCnt == 100)
                {
                    // The bar is hidden when progress is exactly 0 or 100; any value in between
                    // shows it with that value. A null progress text clears the status label.
                    progressBar1.Visible = false;
                    if (fastMultiViewerControl1.ProgressText == null)
                    {
                        StatusText.Text = "";
                    }
                    else
                    {
                        StatusText.Text = fastMultiViewerControl1.ProgressText;
                    }
                }
                else
                {
                    // プログレスバーの表示
                    if (progressBar1.Visible == false)
                    {
                        progressBar1.Visible = true;
                    }

                    progressBar1.Value = fastMultiViewerControl1.ProgressCnt;
                    StatusText.Text = fastMultiViewerControl1.ProgressText;
                }

                // ドキュメント情報表示
                ShowDocumentInfomations();

                // 各ボタン状態
                if (currentNode == null || currentNode.Parent == null)
                {
                    toolStripButtonFolderUp.Enabled = false;
                }
                else
                {
                    toolStripButtonFolderUp.Enabled = true;
                }

                // The last entry of nodeHistory is the folder now shown, so Back needs at least
                // two entries. Forward needs at least one entry in nodeBackHistory.
                if (nodeHistory.Count <= 1)
                {
                    toolStripButtonFolderBack.Enabled = false;
                }
                else
                {
                    toolStripButtonFolderBack.Enabled = true;
                }

                if (nodeBackHistory.Count == 0)
                {
                    toolStripButtonFolderGo.Enabled = false;
                }
                else
                {
                    toolStripButtonFolderGo.Enabled = true;
                }

                if (fastMultiViewerControl1.RequestMoveFolder != null)
                {
                    // Requests from the fast viewer take priority; a list-viewer request waits for
                    // a later tick. Paths starting with ">>Notes" are first converted by
                    // ConvertToNotesFolder. Each request is cleared after it has been handled.
                    string requestMoveFolder = fastMultiViewerControl1.RequestMoveFolder;
                    if (requestMoveFolder.StartsWith(">>Notes"))
                    {
                        requestMoveFolder = ConvertToNotesFolder(requestMoveFolder);
                    }

                    MoveToSelectedFolder(requestMoveFolder);
                    fastMultiViewerControl1.RequestMoveFolder = null;
                }
                else if (listViewerControl1.RequestMoveFolder != null)
                {
                    MoveToSelectedFolder(listViewerControl1.RequestMoveFolder);
                    listViewerControl1.RequestMoveFolder = null;
                }

                // The button pair is only reset when the visible button does not match the
                // auto-flip state, so the buttons are not touched on every tick.
                if (fastMultiViewerControl1.GetToggleAutoFlipSW() == true)
                {
                    // オートフリップ中
                    if (toolStripButtonAutoFlip.Visible == true || toolStripButtonAutoFlip2.Visible == false)
                    {
                        ResetAutoFlipButtonImage();
                    }
                }
                else
                {
                    // オートフリップ停止中
                    if (toolStripButtonAutoFlip.Visible == false || toolStripButtonAutoFlip2.Visible == true)
                    {
                        ResetAutoFlipButtonImage();
                    }
                }

                // The interval is passed so DoDemoFile can count elapsed time in milliseconds.
                DoDemoFile(this.timer1.Interval);

                if (CONNECT_CHECK_TO_LTSERVER == true)
                {
                    // サーバ指定時の接続チェック.1分に1回.
                    if (_timer > 600)
                    {
                        // _timer counts ticks, so a check starts after 601 ticks; at a 100 ms
                        // interval that is about 60 s. The result is applied on a later tick once
                        // mIsCompletedCheckForTimer is set.
                        connectCheckFromTimer();
                        _timer = 0;
                    }

                    if (mIsCompletedCheckForTimer == true)
                    {
                        mIsCompletedCheckForTimer = false;
                        applyConnectCheckFromTimer();
                    }

                    _timer++;
                }

                // スライダーのゲージが伸びないので、テキストでページ番号を表示.
                if (jumpPageSlider != null)
                {
                    // While the page slider exists it shows the page itself, so the toolbar page
                    // label is blanked to two spaces. The label also shows two spaces when there
                    // is no zoomed object or no page string.
                    jumpPageSlider.Update();
                }
                // アクティブオブジェクトを取得してページ番号を取得.
                DSXObject activeObj = fastMultiViewerControl1.getZoomObject();
                if ( activeObj != null && jumpPageSlider == null)
                {
                    string pageString = fastMultiViewerControl1.GetPageExpressionString(activeObj);
                    if (pageString == null || pageString.Length == 0 )
                    {
                        toolStripButtonPageNum.Text = "  ";
                    }
                    else
                    {
                        // The text is written only when it changes.
                        if (pageString != toolStripButtonPageNum.Text)
                        {
                            toolStripButtonPageNum.Text = pageString;
                        }
                    }
                }
                else
                {
                    toolStripButtonPageNum.Text = "  ";
                }

                // LeafThroughをWebDAVサーバから実行する機能で追加したLTFFileをダウンロードする機能
                if (doDownloadLtfFlag == true)
                {
                    // The flag is cleared before the download starts, so a failure in
                    // DoDownloadLtf does not repeat the download on the next tick.
                    doDownloadLtfFlag = false;
                    DoDownloadLtf();
                }

                CheckMemory();

                SetSelectedMark();

                // IEからLinkでファイル表示した時に、メソッドで実行場所のUIを再アクティブにするように追加
                if(fastMultiViewerControl1.RequestReActivateMainWindow == true)
                {
                    fastMultiViewerControl1.RequestReActivateMainWindow = false;
                    // Reads the foreground window's text into a 4096-character buffer. The form is
                    // reactivated only when that text contains WindowsFormsParkingWindow.
                    IntPtr winHandle = Win32.GetForegroundWindow();
                    StringBuilder windowText = new StringBuilder(4096);
                    if (Win32.GetWindowText(winHandle, windowText, 4096) != 0)
                    {
                        if (windowText.ToString().Contains("WindowsFormsParkingWindow"))
                        {
                            this.Activate();
                        }
                    }
                }

                ShowToolBarWhenFullScreenMode();

                // Search buttons need a zoomed object. The sticky-note button additionally needs
                // flip-page mode to be checked.
                if (fastMultiViewerControl1.getZoomObject() == null)
                {
                    toolStripButtonSearchBack.Enabled = false;
                    toolStripButtonSearchNext.Enabled = false;
                    toolStripButtonAddSticky.Enabled = false;
                }
                else
                {
                    toolStripButtonSearchBack.Enabled = true;
                    toolStripButtonSearchNext.Enabled = true;
                    if (toolStripButtonFlipPage.Checked == true)
                    {
                        toolStripButtonAddSticky.Enabled = true;
                    }
                    else
                    {
                        toolStripButtonAddSticky.Enabled = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// メモリをチェックしてメモリ不足なら、警告を出力します
        /// </summary>
        private unsafe void CheckMemory()
        {
            // Once the warning has been shown, checkMemShow stays true and no further checks are
            // made.
            if (checkMemShow == false)
            {
                checkMemCnt++;

                // 5秒毎にメモリチェック
                if (checkMemCnt * timer1.Interval > 5000)
                {
                    checkMemCnt = 0;

                    Win32.MEMORYSTATUS memStatus;
                    Win32.GlobalMemoryStatus(&memStatus);

                    // A warning is shown when available physical memory falls below 5% of the
                    // total; for example, 400 MB free out of 8192 MB is about 4.9%.
                    double perResult = (double)memStatus.dwAvailPhys / (double)memStatus.dwTotalPhys;
                    if (perResult < 0.05)
                    {
                        checkMemShow = true;
                        MessageBox.Show(rm.GetString("MS_FREE_MEMORY"), rm.GetString("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }


        /// <summary>
        /// オートフリップボタンを元に戻す
        /// </summary>
        private void ResetAutoFlipButtonImage()
        {
            // Exactly one of the two buttons is visible and enabled: the second one during
            // auto-flip, the first one otherwise.
            if (fastMultiViewerControl1.GetToggleAutoFlipSW() == true)
            {
                // オートフリップ中
                toolStripButtonAutoFlip.Visible = false;
                toolStripButtonAutoFlip.Enabled = false;
                toolStripButtonAutoFlip2.Visible = true;
                toolStripButtonAutoFlip2.Enabled = true;
            }
            else
            {
                // オートフリップ停止中
                toolStripButtonAutoFlip.Visible = true;
                toolStripButtonAutoFlip.Enabled = true;
                toolStripButtonAutoFlip2.Visible = false;
                toolStripButtonAutoFlip2.Enabled = false;
            }
            // Clearing infoDispObject makes ShowDocumentInfomations rebuild the information list
            // on the next tick.
            infoDispObject = null;
        }

        /// <summary>
        /// 指定したパスのフォルダへでアドレスバー未実装のJump文字が付いていたら
        /// 対象のパスに移動する特殊動作を行う関数.
        ///
        /// TreeViewを指定されたフォルダに変更してDoubleClickを実行したのと同じ動作をする.
        /// </summary>
        /// <param name="inFolderPath">入力のフォルダパス</param>
        /// <returns>特殊動作(フォルダパスが拡張の形式)を実行したら true</returns>
        private bool JumpFolder(string inFolderPath)
        {
            try
            {
                // Paths without JumpMarker return false so that the caller handles them. With the
                // marker, a path starting with \\ is listed directly through SetFolderFiles, and
                // any other path is located in the tree by searchNode. Exceptions also return
                // false.
                if (inFolderPath.StartsWith(JumpMarker))
                {
                    // 拡張なので先頭を除去してクリックしたように見せる.
                    string jumpFolderPath = inFolderPath.Substring(JumpMarker.Length);
                    if (jumpFolderPath.StartsWith("\\\\"))
                    {
                        // WebDAV/Notesサーバ向けにフォルダを直接設定する.
                        SetFolderFiles(jumpFolderPath);
                        return true;
                    }
                    // お気に入りを優先して変更.
                    searchNode(jumpFolderPath);
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// EXCELTOOLからの呼び出し
        /// </summary>
        /// <remarks>
        /// EXCELTOOLアドインからのフォルダ遷移要望に対応
        /// </remarks>
        /// <overview>
        /// folderPathが
        /// /JUMP/をつけて来た場合
        /// EXCELからの呼び出しで、EXCELで開いているフォルダへ移動する要求なので、
        /// フォルダ選択時と同じ処理へ移す。
        /// /JUMP/をつけていなかった場合
        /// 快速ビューアから開いたファイルと同じフォルダにあったフォルダへ移動する。
        /// </overview>
        /// <param name="folderPath">フォルダパス</param>
        private void MoveToSelectedFolder(string folderPath)
        {
            try
            {
                // Marker paths are fully handled by JumpFolder. Other paths are matched by their
                // last component against the children of currentNode.
                if (JumpFolder(folderPath) == true)
                {
                    return;
                }

                // フォルダ名を取得してみる.
                string targetFolderName = folderPath;
                // A trailing '/' is trimmed so URL-style paths still yield their last segment.
                string shortFolderPathName = Path.GetFileName(targetFolderName.TrimEnd('/'));

                // ドライブ直下の場合はGetFileNameで長さゼロになるので
                // アドレスバーからの入力時用にフォルダ名を取得.
                if (shortFolderPathName.Length == 0
                    && folderPath.Length == 3
                    && folderPath.EndsWith(":" + Path.DirectorySeparatorChar))
                {
                    // Win-UI側の名称を取得して"C:Windows"や"C:¥Program File"や"C:¥Users"等を特別対応
                    shortFolderPathName = Win32.GetDisplayName(folderPath);
                }

                // Throws when currentNode is null; the catch below then ignores the request.
                foreach (TreeNode node in this.currentNode.Nodes)
                {
                    if (node.Text.CompareTo(shortFolderPathName) == 0)
                    {
                        this.treeView1.SelectedNode = node;
                        // 元からあるフォルダならここでリターン.
                        return;
                    }
                }

                // 検索結果フォルダから移動する時
                if (currentNode.FullPath.StartsWith(rm.GetString("DESKTOP_SEARCH") + Path.DirectorySeparatorChar) ||
                    currentNode.FullPath.StartsWith(rm.GetString("DESKTOP_SERVER_SEARCH") + Path.DirectorySeparatorChar))
                {
                    // In search-result folders, the result node is remembered so the selection can
                    // return to it when searchNode cannot find the requested path.
                    TreeNode resultNode = currentNode;
                    if (searchNode(folderPath) == null)
                    {
                        // 検索結果フォルダ内のフォルダでなければ、検索結果フォルダへ戻る
                        this.treeView1.SelectedNode = resultNode;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ドキュメント情報表示
        /// </summary>
        private void ShowDocumentInfomations()
        {
            // The zoomed object takes precedence over the selected one. infoDispObject caches
            // which object the list currently describes; setting it to null forces a rebuild.
            DSXObject selObject = fastMultiViewerControl1.getSelectedObject();
            if (fastMultiViewerControl1.getZoomObject() != null)
            {
                selObject = fastMultiViewerControl1.getZoomObject();
            }

            // ページ番号に変化があれば表示更新
            // フリップページなどの後ですぐに呼んでも状態が更新されないため、ここでチェックする
            if (selObject != null)
            {
                // A change in the page expression invalidates the cache, because the page line of
                // the list depends on it.
                if (LastPageExpression != fastMultiViewerControl1.NowPageExpression)
                {
                    infoDispObject = null;
                    LastPageExpression = fastMultiViewerControl1.NowPageExpression;
                }
            }

            // 表示が必要かチェック
            if (selObject == null)
            {
                if (infoDispObject != null)
                {
                    listBoxInfomation.BeginUpdate();
                    listBoxInfomation.Items.Clear();
                    listBoxInfomation.Items.Add(rm.GetString("FILEINFO"));
                    listBoxInfomation.EndUpdate();
                    infoDispObject = null;
                }
            }
            else
            {
                // Rebuilds the list. A plain file is described by its Target. A flip display is
                // described by the file of its current flip page, provided FlipPage is within
                // DisplayList, and that path is remembered in infoDispObjectFlipPage.
                if (infoDispObject == null || infoDispObject != selObject)
                {
                    listBoxInfomation.BeginUpdate();
                    listBoxInfomation.Items.Clear();
                    listBoxInfomation.Items.Add(rm.GetString("FILEINFO"));
                    List<string> disp = null;
                    infoDispObjectFlipPage = null;
                    if (selObject.Target != null)
                    {
                        // フリップ表示ではないファイル
                        disp = GetFileInfomations(selObject.Target,selObject);
                    }
                    else if (selObject.DisplayList != null && selObject.FlipPage >= 0 && selObject.FlipPage < selObject.DisplayList.Count)
                    {
                        // フリップ表示ファイルを取得
                        infoDispObjectFlipPage = selObject.DisplayList[selObject.FlipPage].FilePath;
                        disp = GetFileInfomations(infoDispObjectFlipPage, null);
                    }
                    if (disp != null)
                    {
                        foreach (string str in disp)
                        {
                            listBoxInfomation.Items.Add(str);
                        }
                    }
                    listBoxInfomation.EndUpdate();
                    infoDispObject = selObject;
                }
                else
                {
                    // For the same flip object, a change of the current page's file clears the
                    // cache, so the list is rebuilt on the next tick.
                    if (infoDispObjectFlipPage != null)
                    {
                        if (selObject.FlipPage >= 0 && selObject.FlipPage < selObject.DisplayList.Count)
                        {
                            if (infoDispObjectFlipPage.CompareTo(selObject.DisplayList[selObject.FlipPage].FilePath) != 0)
                            {
                                infoDispObject = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 情報表示で使用する文字列を取得
        /// </summary>
        private List<string> GetFileInfomations(string target, DSXObject obj)
        {
            // Returns null for a null target, and the name only for a drive root such as "C:\".
            // Otherwise it returns name and location, followed by size, pages and timestamps when
            // the target exists locally.
            if (target == null)
            {
                return null;
            }

            List<string> disp = new List<string>();
            Preview preview = new Preview(target);
            if (target.StartsWith("http"))
            {
                disp.Add(rm.GetString("FILEINFO_NAME") + Path.GetFileNameWithoutExtension(target.TrimEnd('/')));
                disp.Add(rm.GetString("FILEINFO_LOCATION") + target.Substring(0, target.IndexOf(Path.GetFileNameWithoutExtension(target.TrimEnd('/')))));
                // Remote objects need a non-zero page count. The viewing-page line is added only
                // when auto-flip is off and the view is in one of the two four-direction modes.
                if (obj != null && obj.GetTotalPageNum() != 0)
                {
                    disp.Add(rm.GetString("FILEINFO_PAGE_COUNT") + obj.GetTotalPageNum());
                    if (fastMultiViewerControl1.GetToggleAutoFlipSW() == false)
                    {
                        if (fastMultiViewerControl1.DispMode == FastMultiViewerControl.DisplayMode.FourDirection ||
                            fastMultiViewerControl1.DispMode == FastMultiViewerControl.DisplayMode.FourDirectionEx)
                        {
                            disp.Add(rm.GetString("FILEINFO_VIEWING_PAGE") + fastMultiViewerControl1.GetPageExpression(obj) + " / " + obj.GetTotalPageNum());
                        }
                    }
                }
            }
            else
            {
                // フォルダ名の場合は名称のみ格納する.
                if (target.Length == 3
                    && target.EndsWith(":" + Path.DirectorySeparatorChar))
                {
                    disp.Add(rm.GetString("FILEINFO_NAME") + target);
                    return disp;
                }
                else
                {
                    disp.Add(rm.GetString("FILEINFO_NAME") + preview.TargetFileName());
                    disp.Add(rm.GetString("FILEINFO_LOCATION") + preview.TargetDirectoryName());
                }
                

                if (preview.TargetExists())
                {
                    // Sizes below 1024 bytes are shown in bytes. Below 1 MiB they are shown in KB
                    // with one decimal (1536 gives 1.5KB); above that in MB with two decimals
                    // (1572864 gives 1.5MB).
                    if (preview.TargetLength() < 1024L)
                    {
                        disp.Add(rm.GetString("FILEINFO_SIZE") + preview.TargetLength() + rm.GetString("FILEINFO_BYTE"));
                    }
                    else if (preview.TargetLength() < 1048576L)
                    {
                        disp.Add(rm.GetString("FILEINFO_SIZE") + Math.Round(preview.TargetLength() / 1024d * 10d) / 10d + "KB");
                    }
                    else
                    {
                        disp.Add(rm.GetString("FILEINFO_SIZE") + Math.Round(preview.TargetLength() / 1048576d * 100d) / 100d + "MB");
                    }

                    if (obj != null && obj.GetTotalPageNum() > 0)
                    {
                        disp.Add(rm.GetString("FILEINFO_PAGE_COUNT") + obj.GetTotalPageNum());
                        if (fastMultiViewerControl1.GetToggleAutoFlipSW() == false)
                        {
                            if (fastMultiViewerControl1.DispMode == FastMultiViewerControl.DisplayMode.FourDirection ||
                                fastMultiViewerControl1.DispMode == FastMultiViewerControl.DisplayMode.FourDirectionEx)
                            {
                                disp.Add(rm.GetString("FILEINFO_VIEWING_PAGE") + fastMultiViewerControl1.GetPageExpression(obj) + " / " + obj.GetTotalPageNum());
                            }
                        }
                    }

                    disp.Add(rm.GetString("FILEINFO_CREATED") + preview.TargetCreationTime());
                    disp.Add(rm.GetString("FILEINFO_MODIFIED") + preview.TargetLastWriteTime());
                    disp.Add(rm.GetString("FILEINFO_ACCESSED") + preview.TargetLastAccessTime());
                }
            }
            return disp;
        }

        private void showPreviewOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Favourite and desktop-search nodes are re-selected through AfterSelect to rebuild
            // their listing. Other folders are re-listed from LastSetFolderFiles.
            fastMultiViewerControl1.ShowPreviewFilesOnlySW = showPreviewOnly.Checked;
            if (NowSelectedNode.FullPath.StartsWith(rm.GetString("FAVORITE")))
            {
                AfterSelect(NowSelectedNode);
            }
            else if (NowSelectedNode.FullPath.StartsWith(rm.GetString("DESKTOP_SEARCH")))
            {
                AfterSelect(NowSelectedNode);
            }
            else
            {
                if (LastSetFolderFiles != null && LastSetFolderFiles.Length > 0)
                {
                    SetFolderFiles(LastSetFolderFiles);
                }
            }
        }

        /// <summary>
        /// 情報表示ダブルクリックイベント
        /// </summary>
        private void listBoxInfomation_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listBoxInfomation.SelectedIndex < 0)
            {
                return;
            }

            string path = (string)listBoxInfomation.Items[listBoxInfomation.SelectedIndex];
            // Only the location line reacts. Its prefix is removed, and the tree is walked from
            // the first root node through the my-computer node and then each path component.
            if (path.StartsWith(rm.GetString("FILEINFO_LOCATION")))
            {
                // この部分でターゲットフォルダまで、スクロールさせています。
                string str = rm.GetString("FILEINFO_LOCATION");
                path = path.Substring(str.Length);
                TreeNode tn = this.treeView1.Nodes[0]; // 「マイコンピュータ」からたどるため、このようにしました。
                if (tn != null)
                {
                    tn = MoveToFolder(tn, rm.GetString("MY_COMPUTER"));
                }
                // Drives are added before the walk so the first component can be found.
                // MoveToFolder adds each matched node's subdirectories for the same reason, and a
                // null result stops the walk.
                AddDrivers(tn);

                foreach (string element in path.Split(Path.DirectorySeparatorChar))
                {
                    if (tn != null)
                    {
                        tn = MoveToFolder(tn, element);
                    }
                }
                if (tn != null)
                {
                    this.treeView1.SelectedNode = tn;
                }
            }
        }

        /// <summary>
        /// リストボックスからフォルダ移動
        /// </summary>
        private TreeNode MoveToFolder(TreeNode node, string name)
        {
            // Returns the first child whose text matches exactly, after filling in its
            // subdirectories, or null when no child matches.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (node.Nodes[i].Text.CompareTo(name) == 0)
                {
                    AddDirectories(node.Nodes[i]);
                    return node.Nodes[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 情報表示にツールチップヘルプを付ける機能実装
        /// </summary>
        private void listBoxInfomation_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The row is derived from the cursor's Y position divided by the height of item 0;
                // for example, Y=37 with 15-pixel rows gives row 2. The tooltip is only set when
                // its text changes. Exceptions, for example from an empty list, are ignored.
                int itemIndex = e.Y / listBoxInfomation.GetItemHeight(0);
                if (itemIndex < listBoxInfomation.Items.Count)
                {
                    string tipStr = (string)listBoxInfomation.Items[itemIndex];
                    if (tipStr.CompareTo(listBoxInfomationTip.GetToolTip(listBoxInfomation)) != 0)
                    {
                        listBoxInfomationTip.SetToolTip(listBoxInfomation, tipStr);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region folderbutton
        private void toolStripButtonFolderBack_Click(object sender, EventArgs e)
        {
            // Moves the current node (the last entry) onto nodeBackHistory and selects the new
            // last entry. Forward below reverses this by moving the last back-history node onto
            // nodeHistory.
            if (nodeHistory.Count > 1)
            {
                TreeNode node = nodeHistory[nodeHistory.Count - 1];
                nodeHistory.RemoveAt(nodeHistory.Count - 1);
                nodeBackHistory.Add(node);
                this.treeView1.SelectedNode = nodeHistory[nodeHistory.Count - 1];
            }
        }

        private void toolStripButtonFolderGo_Click(object sender, EventArgs e)
        {
            if (nodeBackHistory.Count > 0)
            {
                TreeNode node = nodeBackHistory[nodeBackHistory.Count - 1];
                nodeBackHistory.RemoveAt(nodeBackHistory.Count - 1);
                nodeHistory.Add(node);
                this.treeView1.SelectedNode = nodeHistory[nodeHistory.Count - 1];
            }
        }

        private void toolStripButtonFolderUp_Click(object sender, EventArgs e)
        {
            if (currentNode != null && currentNode.Parent != null)
            {
                this.treeView1.SelectedNode = currentNode.Parent;
            }
        }

        private void toolStripButtonCompleteOpen_Click(object sender, EventArgs e)
        {
            // After each open-state change in the viewer, SetSelectedMark is called to refresh the
            // selection marks.
            fastMultiViewerControl1.CompleteOpenPage();

            SetSelectedMark();
        }

        private void toolStripButtonUncompleteOpen_Click(object sender, EventArgs e)
        {
            fastMultiViewerControl1.UnCompleteOpenPage();

            SetSelectedMark();
        }

        private void toolStripButtonSingleOpen_Click(object sender, EventArgs e)
        {
            fastMultiViewerControl1.SingleOpenPage();

            SetSelectedMark();
        }
        #endregion
    }
}
