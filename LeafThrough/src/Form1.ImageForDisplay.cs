/*
 * This partial form class covers several features. It resolves "./" and "../" paths against a
 * download URL, finds network-drive servers and a local share that hold the preview folder, and
 * runs a helper mode that renders page images on request through files in a work folder. It also
 * keeps toolbar check marks in step with the viewer, decrypts a user ID stored in the registry,
 * starts the updater, keeps the page viewer and web browser scrolled together, and manages the
 * Notes tree nodes. In the helper mode, each "params" file that appears in the work folder is
 * passed through the single slot threadCreateImageForDisplayParams to one background thread. That
 * thread writes left.img and right.img and deletes the params file, and end.txt shuts the process
 * down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LTCore;
using StartSetup;
using LeafThroughPlugIn;
using System.Management;

namespace LeafThrough
{
    public partial class Form1
    {
        private String getAbsoluteHttpPath(String path)
        {
            // The empty string is the result for any input the rules below do not handle, so
            // callers must test for it.
            String ret = String.Empty;

            // Only paths starting with "./" or "../" are resolved. Absolute or bare paths return
            // the empty string.
            if ( path.StartsWith("../") || path.StartsWith("./") )
            {
                // With no stored URL there is nothing to resolve against, so the empty string is
                // returned.
                if (!String.IsNullOrEmpty(doDownloadLtfArgs[1]))
                {
                    String url = doDownloadLtfArgs[1];
                    String[] urls = url.Split('/');
                    String[] paths = path.Split('/');
                    String parentDir, currentDir;
                    // The loop looks at the leading segments one at a time. A "." resolves at
                    // once, each ".." is skipped, and the first other segment ends the loop.
                    for (int i=0; i<paths.Length; i++ )
                    {
                        if (paths[i] == ".")
                        {
                            // Drops only the URL's last segment, the file name, so the path
                            // resolves inside the file's own folder.
                            parentDir = String.Join("/", urls, 0, urls.Length - 1);
                            // For "./x/y" every segment after the dot is rejoined ("x/y"). A plain
                            // "./y" has just two segments, so paths[1] is used directly.
                            if ( paths.Length > 2)
                            {
                                currentDir = String.Join("/", paths, 1, paths.Length - 1);
                            }
                            else
                            {
                                currentDir = paths[1];
                            }
                            ret = parentDir + "/" + currentDir;
                            break;
                        }
                        else if (paths[i] != "..")
                        {
                            parentDir = String.Join("/", urls, 0, urls.Length - 1-i);
                            // Rejoins everything from the first real segment onward, e.g.
                            // "x/y.png".
                            currentDir = String.Join("/", paths, i, paths.Length - i);

                            ret = parentDir + "/" + currentDir;
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        private void LeafThroughOnlineMenuItem_Click(object sender, EventArgs e)
        {
            // The URL comes from the setup settings and is opened with the shell's default
            // handler.
            String url = startSetup.getOnlineUrl();
            try
            {
                Process.Start(url);
            }
            catch
            {
                // If the shell cannot open the URL, the URL itself is shown in an error box so the
                // user can see what failed.
                MessageBox.Show(url,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// ネットワークドライブ一覧を設定する
        /// （メンバー変数のセッター）
        /// </summary>
        private void setActiveNetworkDrives()
        {
            //ネットワークドライブの一覧取得
            DriveInfo [] drives = DriveInfo.GetDrives();
            // Appends to mActiveNetworkDrives without clearing it first. The list is whatever
            // instance the ActiveNetworkDrives setter last assigned.
            String driveName;

            foreach ( DriveInfo di in drives )
            {
                if (di.DriveType == DriveType.Network)
                {
                    // Mapped drives that are disconnected or unreachable report not ready and are
                    // left out of the list.
                    if ( !(di.IsReady) )    //ドライブが準備できていない場合処理スキップ
                        continue;
                    
                    //ドライブ名のみ取得
                    driveName = di.ToString().Substring(0,2);
                    // Only the first two characters of the drive's root are stored, e.g. "Z:" from
                    // "Z:\".
                    mActiveNetworkDrives.Add(driveName);
                }
            }
        }

        /// <summary>
        /// プレビューサーバーリストに
        /// 以下のサーバーを追加する。
        /// ・ネットワークドライブが利用しているサーバー
        /// </summary>
        private void addLTServerAndFileServerToPreviewServerList(ref List<String> inPreviewsServer)
        {
            // Holds every server already examined in this call, so a server reached through
            // several drives is probed only once, even if it failed the check.
            List<String> excludeSameServerList = new List<String>();    //重複サーバー除外リスト

            //インスタンス
            if (inPreviewsServer == null)
            {
                // Because the parameter is ref, a null list is replaced by a new one that the
                // caller also receives.
                inPreviewsServer = new List<string>();
            }

            // ネットワークドライブ利用サーバーの追加
            // ・同一サーバーはスキップ
            // ・サーバーにプレビューフォルダが存在しなければスキップ
            String srcFilePath;
            String serverName;
            String previewFolder;
            // For each drive, the code takes its UNC path and then the server name from that path.
            foreach (String driveName in mActiveNetworkDrives)
            {
                //UNCパスの取得
                srcFilePath = Preview.GetUNCPath(driveName);
                
                //サーバー名の取得
                serverName = ConvertPreviewData.getServerNameFromUNCPath(srcFilePath);
                // This check is case-sensitive, while the check against the caller's list below
                // ignores case.
                if (!excludeSameServerList.Contains(serverName))
                {
                    // A server already in the caller's list is not probed again, whatever its
                    // case.
                    if (!inPreviewsServer.Exists(delegate (String s) { return String.Compare(s, serverName, true) == 0; }))
                    {
                        //プレビュー用フォルダ
                        previewFolder = @"\\" + serverName + @"\" + SERVER_PREVIEWFOLDER;
                        // A server is added only if \\server\SERVER_PREVIEWFOLDER exists. Servers
                        // without the share are recorded as seen but not added.
                        if (Directory.Exists(previewFolder))
                            inPreviewsServer.Add(serverName);
                    }
                }
                //リストに追加
                excludeSameServerList.Add(serverName);
            }
        }

        /// <summary>
        /// ネットワークドライブ一覧を取得する
        /// </summary>
        public List<String> ActiveNetworkDrives
        {
            get { return mActiveNetworkDrives; }
            // Replaces the list instance, and setActiveNetworkDrives appends to whichever instance
            // is current.
            set { mActiveNetworkDrives = value; }
        }

        /// <summary>
        /// ローカルサーバーの共有フォルダ一覧から
        /// プレビューフォルダのパスを取得する。
        /// </summary>
        private String getServerPreviewFolderFromShareFolder()
        {
            // Stays null when the local share is missing, when the WMI lookup finds no share, or
            // when an exception occurs before assignment.
            String retVal = null;

            //プレビューフォルダ名の取得
            String previewFolder = @"\\" + System.Environment.MachineName + @"\" + SERVER_PREVIEWFOLDER;

            // Exceptions from the directory probe, the WMI query or saving the settings are
            // swallowed. retVal keeps whatever it had been assigned before the throw.
            try
            {
                //プレビュー用フォルダが存在したら、
                //絶対パスを取得し、設定に登録する
                if (Directory.Exists(previewFolder))
                {
                    // Converts the share name into its local folder path, which is then stored in
                    // the settings and saved to disk with writeParam.
                    retVal = getAbsolutePathFromShareFolder(SERVER_PREVIEWFOLDER);
                    if (retVal != null)
                    {
                        startSetup.setPreviewFolderPath(retVal);
                        startSetup.writeParam();
                    }
                }
            }
            catch
            {
            }

            return retVal;
        }

        /// <summary>
        /// Looks up a share by name through WMI's Win32_Share class and returns its local Path
        /// property, or null if no share matches.
        /// </summary>
        private String getAbsolutePathFromShareFolder(String inShareFolderName)
        {
            String retVal = null;

            ManagementScope mScope = new ManagementScope(@"root\cimv2");
            mScope.Connect();
            // Escapes backslashes and single quotes for the WQL string literal. A null name is
            // queried as an empty name.
            String escapedName = (inShareFolderName ?? String.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            ObjectQuery mQuery = new ObjectQuery(
                "SELECT * FROM Win32_Share WHERE (name = '" + escapedName + "')");
            ManagementObjectSearcher mSearch = new ManagementObjectSearcher(mScope, mQuery);
            ManagementObjectCollection mResults = mSearch.Get();
            // If several objects match, the last one's Path wins.
            foreach (ManagementObject mResult in mResults)
            {
                retVal = mResult["Path"].ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Runs the helper rendering mode on the UI thread as a blocking loop. It never returns
        /// normally, because every exit path ends the process.
        /// </summary>
        private void CreateImageForDisplay(String workFolder)
        {
            try
            {
                startUpDialog = true;
                // Stored so the worker thread writes left.img and right.img into this same folder.
                workFolderCreateImageForDisplay = workFolder;
                FileSystemWatcher fsw = new FileSystemWatcher(workFolder);
                // With no synchronizing object, Created events are raised on thread-pool threads.
                // This is why the request handler can block waiting for the worker without
                // freezing this loop.
                fsw.SynchronizingObject = null;
                fsw.EnableRaisingEvents = true;
                fsw.IncludeSubdirectories = false;
                fsw.NotifyFilter = (NotifyFilters.Size | NotifyFilters.FileName);
                // Only file creation is handled. Params and end files are recognised by their
                // names in the handler.
                fsw.Created += new FileSystemEventHandler(fileSystemWatcher_CreateImageForDisplay);
                // ready.txt is written only after the watcher is raising events, so files the
                // other side creates after seeing it are not missed.
                File.WriteAllText(workFolder + "\\ready.txt", "ready");
                int c = 0;
                // DoEvents keeps the form's message queue served while this loop never returns.
                while (true)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                    // The counter makes the end.txt check a fallback poll roughly every half
                    // second. It covers the case where the watcher event was missed.
                    if (c > 10)
                    {
                        c = 0;
                        if (File.Exists(workFolder + "\\end.txt") == true)
                        {
                            CreateImageForDisplayEndProc();
                            break;
                        }
                    }
                    c++;
                }
            }
            catch
            {
                // Any failure while setting up the watch ends the process with exit code 1.
                Environment.Exit(1);    // 作業フォルダを監視できない
            }
            // Exit code 0 is reached only after the end procedure has run.
            Environment.Exit(0);
        }

        /// <summary>
        /// Shuts down the helper mode. It waits for the request in progress, aborts the worker,
        /// removes the viewer's temp folder and kills the process.
        /// </summary>
        private void CreateImageForDisplayEndProc()
        {
            // The watcher event and the polling loop can both reach this point. The lock makes a
            // second caller wait, and the first caller then kills the process.
            lock (createImageForDisplayEndProcLockObject)
            {
                if (threadCreateImageForDisplay != null)
                {
                    try
                    {
                        // The worker clears the slot after each job, so this waits until the
                        // current request has finished and its output files are written.
                        while (threadCreateImageForDisplayParams != null)
                        {
                            Thread.Sleep(500);
                        }
                        // The flag is reset before the abort. The worker's catch block sets it
                        // once its cache and temp cleanup is done.
                        threadCreateImageForDisplayAborted = false;
                        threadCreateImageForDisplay.Abort();
                        // Waits at most 300 × 100 ms, about 30 seconds, for the worker to finish
                        // cleaning up or to die.
                        int c = 300;
                        while (!threadCreateImageForDisplayAborted && threadCreateImageForDisplay.IsAlive)
                        {
                            c--;
                            if (c == 0)
                                break;
                            Thread.Sleep(100);
                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    // Removes the viewer's temp folder recursively. Failures are ignored because
                    // the process is about to end anyway.
                    Directory.Delete(FastMultiViewerControl.GetTempPath(), true);
                }
                catch
                {
                }
                // Killing the current process ends the method here, so the lock is never released.
                System.Diagnostics.Process prc = System.Diagnostics.Process.GetCurrentProcess();
                prc.Kill();
            }
        }
        /// <summary>
        /// Dispatches on the created file's name. An "end.txt" suffix (any case) shuts down, and
        /// names containing "params" (case-sensitive) are queued. Other files, including ready.txt
        /// and the worker's own .img outputs, are ignored.
        /// </summary>
        private void fileSystemWatcher_CreateImageForDisplay(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (e.Name.ToLower().EndsWith("end.txt"))
                {
                    CreateImageForDisplayEndProc();
                    Environment.Exit(0);
                }
                else if (e.Name.Contains("params"))
                {
                    CreateImageForDisplayCallThread(e.FullPath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Puts one params file path into the single-slot hand-off read by the worker thread,
        /// starting that thread on the first request.
        /// </summary>
        private void CreateImageForDisplayCallThread(String paramFilePath)
        {
            try
            {
                // 同時に届いた要求は一つずつ渡す
                lock (createImageForDisplayCallLockObject)
                {
                    // The lock orders competing watcher threads, and the wait holds the next
                    // request until the worker has emptied the slot. That means at most one
                    // request is ever pending.
                    if (threadCreateImageForDisplayParams != null)
                    {
                        while (threadCreateImageForDisplayParams != null)
                        {
                            Thread.Sleep(10);
                        }
                    }
                    // The worker is created lazily and only once. It is STA for the rendering code
                    // and a background thread, so it never keeps the process alive.
                    if (threadCreateImageForDisplay == null)
                    {
                        threadCreateImageForDisplay = new Thread(CreateImageForDisplay);
                        threadCreateImageForDisplay.Name = "CreateImageForDisplay";
                        threadCreateImageForDisplay.SetApartmentState(ApartmentState.STA);
                        threadCreateImageForDisplay.IsBackground = true;
                        threadCreateImageForDisplay.Start();
                    }
                    // Filling the slot is what starts the next job, since the worker is polling
                    // for a non-null value.
                    threadCreateImageForDisplayParams = paramFilePath;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The worker loop waits for the slot to fill, renders the request, then clears the slot.
        /// It leaves the loop only through an exception, in practice the abort from the end
        /// procedure.
        /// </summary>
        private void CreateImageForDisplay()
        {
            FileStream fileStream = null;
            try
            {
                while (true)
                {
                    // Polls every 50 ms while no request is pending.
                    while (threadCreateImageForDisplayParams == null)
                    {
                        Thread.Sleep(50);
                    }
                    CreateImageForDisplayFunc();
                    // Clearing the slot after the job releases both a waiting requester and the
                    // end procedure's wait.
                    threadCreateImageForDisplayParams = null;
                }
            }
            catch (Exception)
            {
                try
                {
                    // ResetAbort cancels the pending abort so the cleanup that follows runs to
                    // completion.
                    Thread.ResetAbort();
                    Preview.ClearXPSCacheData();
                    Preview.ClearPDFCacheData();
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                    Preview.DeleteTempPDFFromLTB();
                    // Tells the end procedure that cleanup has finished, so it can stop waiting
                    // before its 30-second limit.
                    threadCreateImageForDisplayAborted = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Handles one request. It opens the params file named in the slot, reads the drawing
        /// parameters and highlight text, renders normal or diff previews, and writes each
        /// available side's raw image bytes to the work folder.
        /// </summary>
        private void CreateImageForDisplayFunc()
        {
            FileStream fileStream = null;
            try
            {
                try
                {
                    // The writer may still hold the file when the Created event fires. Opening is
                    // retried every 50 ms until exclusive read/write access succeeds.
                    while (true)
                    {
                        try
                        {
                            fileStream = File.Open(threadCreateImageForDisplayParams, FileMode.Open, FileAccess.ReadWrite);
                            break;
                        }
                        catch
                        {
                            // If the file has vanished, the request is dropped without writing any
                            // output.
                            if (!File.Exists(threadCreateImageForDisplayParams))
                                return;
                        }
                        Thread.Sleep(50);
                    }
                    DSXObject.DrawToMemoryWithXPSParams pa = new DSXObject.DrawToMemoryWithXPSParams();
                    String highLightingText = null;
                    // When the parameters cannot be read, nothing is rendered, but the params file
                    // is still closed and deleted below.
                    if (DSXObject.DrawToMemoryWithXPSParamsRead(ref pa, fileStream, ref highLightingText))
                    {
                        // Set when either side's page path ends in ".pdf". This method only ever
                        // sets the flag to true.
                        if ((pa.left.pageImage != null && pa.left.pageImage.FilePath != null && pa.left.pageImage.FilePath.ToLower().EndsWith(".pdf"))
                            || (pa.right.pageImage != null && pa.right.pageImage.FilePath != null && pa.right.pageImage.FilePath.ToLower().EndsWith(".pdf")))
                        {
                            threadCreateImageForDisplayIsPdf = true;
                        }
                        // Diff requests take the two-render path. Otherwise the highlight text is
                        // applied and a single render is made.
                        if (IsDiffFile(pa))
                        {
                            CreateDiffImageForDisplay(ref pa);
                        }
                        else
                        {
                            DSXObject.HighLightingText = highLightingText;
                            //bitmapの生成
                            DSXObject.DrawToMemoryWithXPSCreatePreview(ref pa);
                            //ハイライト四角を描く
                            if (pa.left.preview != null)
                            {
                                // The view area's origin is passed negated, so highlight
                                // rectangles in page coordinates land at the right spot in the
                                // cropped preview bitmap.
                                DSXObject.DrawToMemoryHightLightRects(pa.left.preview, pa.left, -pa.left.viewArea.X, -pa.left.viewArea.Y);
                            }
                            if (pa.right.preview != null)
                            {
                                DSXObject.DrawToMemoryHightLightRects(pa.right.preview, pa.right, -pa.right.viewArea.X, -pa.right.viewArea.Y);
                            }
                        }
                        // A side's output is written only when it has both a page and a preview,
                        // so a one-sided request produces just one .img file.
                        if (pa.left.pageImage != null && pa.left.preview != null)
                        {
                            File.WriteAllBytes(workFolderCreateImageForDisplay + "\\left.img", pa.left.preview.Memory);
                        }
                        if (pa.right.pageImage != null && pa.right.preview != null)
                        {
                            File.WriteAllBytes(workFolderCreateImageForDisplay + "\\right.img", pa.right.preview.Memory);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Rendering errors are swallowed above, so this close and delete still run after a
                // failed render.
                fileStream.Close();
                File.Delete(threadCreateImageForDisplayParams);
                fileStream = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// A request is a diff when either side's page path starts with "DIFF|".
        /// </summary>
        private Boolean IsDiffFile(DSXObject.DrawToMemoryWithXPSParams pa)
        {
            if ((pa.left.pageImage != null && pa.left.pageImage.FilePath != null && pa.left.pageImage.FilePath.StartsWith("DIFF|"))
                || (pa.right.pageImage != null && pa.right.pageImage.FilePath != null && pa.right.pageImage.FilePath.StartsWith("DIFF|")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each diff path has the form "DIFF|first|second". The first field is rendered and its
        /// previews kept, then the second field is rendered into the same parameters, and each new
        /// preview is diffed against the kept one. For "DIFF|p2.xps|p1.xps", p2.xps is rendered
        /// first and p1.xps second.
        /// </summary>
        private void CreateDiffImageForDisplay(ref DSXObject.DrawToMemoryWithXPSParams pa)
        {
            String leftPath = null;
            String rightPath = null;

            if (pa.left.pageImage != null && pa.left.pageImage.FilePath != null)
            {
                leftPath = pa.left.pageImage.FilePath;
            }
            if (pa.right.pageImage != null && pa.right.pageImage.FilePath != null)
            {
                rightPath = pa.right.pageImage.FilePath;
            }

            if (leftPath != null)
            {
                // Every side that has a path is split and indexed at 1 and 2 here and below. Both
                // sides' paths must therefore carry the three "|" fields, even a side without the
                // DIFF prefix.
                pa.left.pageImage.FilePath = leftPath.Split('|')[1];
            }
            if (rightPath != null)
            {
                pa.right.pageImage.FilePath = rightPath.Split('|')[1];
            }
            
            //後側(比較先)のbitmapの生成
            DSXObject.DrawToMemoryWithXPSCreatePreview(ref pa);

            // The first render's previews are captured here so the second render's results can be
            // compared against them.
            DSXImageMemory leftImg = pa.left.preview;
            DSXImageMemory rightImg = pa.right.preview;

            if (leftPath != null)
            {
                pa.left.pageImage.FilePath = leftPath.Split('|')[2];
            }
            if (rightPath != null)
            {
                pa.right.pageImage.FilePath = rightPath.Split('|')[2];
            }

            //前側(比較元)のbitmapの生成
            DSXObject.DrawToMemoryWithXPSCreatePreview(ref pa);
            
            // The later render's preview is passed first and the earlier one second, for each
            // side.
            FastMultiViewerControl.DiffImage(pa.left.preview, leftImg);
            FastMultiViewerControl.DiffImage(pa.right.preview, rightImg);
        }

        private void toolStripButtonPageNum_Click(object sender, EventArgs e)
        {
            // Only one slider is opened at a time, and only while the viewer has a zoom object.
            if (jumpPageSlider == null)
            {
                if (fastMultiViewerControl1.getZoomObject() != null)
                {
                    jumpPageSlider = new JumpPageSlider(fastMultiViewerControl1);
                    jumpPageSlider.Show(this);
                }
            }
        }

        private void toolStripButtonFavorite_Click(object sender, EventArgs e)
        {
            treeView1.SelectedNode = favoriteNode;
            treeView1.Select();
        }

        /// <summary>
        /// Compares each toolbar group (open-page mode, display mode or file list, binding side)
        /// with the viewer's state. On any mismatch it calls ChangeSelectedMark, which rebuilds
        /// every group, so that method may run up to three times here.
        /// </summary>
        private void SetSelectedMark()
        {
            switch (fastMultiViewerControl1.GetOpenPageMode())
            {
                case FastMultiViewerControl.OpenPageMode.Complete:
                    if (!toolStripButtonCompleteOpen.Checked)
                    {
                        ChangeSelectedMark();
                    }
                    break;

                case FastMultiViewerControl.OpenPageMode.Uncomplete:
                    if (!toolStripButtonUncompleteOpen.Checked)
                    {
                        ChangeSelectedMark();
                    }
                    break;

                case FastMultiViewerControl.OpenPageMode.Single:
                    if (!toolStripButtonSingleOpen.Checked)
                    {
                        ChangeSelectedMark();
                    }
                    break;

                default:
                    break;
            }

            if (mNowDispSelect == DispSelect.PageViewer)
            {
                switch (fastMultiViewerControl1.DispMode)
                {
                    // Saisetsu mode has no toolbar button, so there is nothing to check.
                    case FastMultiViewerControl.DisplayMode.Saisetsu:
                        break;

                    case FastMultiViewerControl.DisplayMode.Single:
                        if (!toolStripButtonFlipPage.Checked)
                        {
                            ChangeSelectedMark();
                        }
                        break;

                    case FastMultiViewerControl.DisplayMode.Bind:
                        if (!toolStripButtonBindUpFlip.Checked)
                        {
                            ChangeSelectedMark();
                        }
                        break;

                    case FastMultiViewerControl.DisplayMode.Organize:
                        if (!toolStripButtonArrangePage.Checked)
                        {
                            ChangeSelectedMark();
                        }
                        break;

                    default:
                        break;
                }
            }
            else if (mNowDispSelect == DispSelect.ListViewer)
            {
                if (!toolStripButtonFileName.Checked)
                {
                    ChangeSelectedMark();
                }
            }

            // Any binding direction other than left is treated as right.
            if (fastMultiViewerControl1.GetDocumentStitch() == DSXDispParamsDir.left)
            {
                if (!toolStripButtonLeftSideBook.Checked)
                {
                    ChangeSelectedMark();
                }
            }
            else
            {
                if (!toolStripButtonRightSideBook.Checked)
                {
                    ChangeSelectedMark();
                }
            }
        }

        /// <summary>
        /// Unchecks every button in a group, then checks the one matching the viewer. A group can
        /// end with no button checked, e.g. in Saisetsu mode or with an unlisted open-page mode.
        /// </summary>
        private void ChangeSelectedMark()
        {
            toolStripButtonCompleteOpen.Checked = false;
            toolStripButtonUncompleteOpen.Checked = false;
            toolStripButtonSingleOpen.Checked = false;

            switch (fastMultiViewerControl1.GetOpenPageMode())
            {
                case FastMultiViewerControl.OpenPageMode.Complete:
                    toolStripButtonCompleteOpen.Checked = true;
                    break;

                case FastMultiViewerControl.OpenPageMode.Uncomplete:
                    toolStripButtonUncompleteOpen.Checked = true;
                    break;

                case FastMultiViewerControl.OpenPageMode.Single:
                    toolStripButtonSingleOpen.Checked = true;
                    break;

                default:
                    break;
            }

            toolStripButtonFlipPage.Checked = false;
            toolStripButtonBindUpFlip.Checked = false;
            toolStripButtonArrangePage.Checked = false;
            toolStripButtonFileName.Checked = false;
            if (mNowDispSelect == DispSelect.PageViewer)
            {
                switch (fastMultiViewerControl1.DispMode)
                {
                    case FastMultiViewerControl.DisplayMode.Saisetsu:
                        break;

                    case FastMultiViewerControl.DisplayMode.Single:
                        toolStripButtonFlipPage.Checked = true;
                        break;

                    case FastMultiViewerControl.DisplayMode.Bind:
                        toolStripButtonBindUpFlip.Checked = true;
                        break;

                    case FastMultiViewerControl.DisplayMode.Organize:
                        toolStripButtonArrangePage.Checked = true;
                        break;

                    default:
                        break;
                }
            }
            else if (mNowDispSelect == DispSelect.ListViewer)
            {
                toolStripButtonFileName.Checked = true;
            }

            toolStripButtonLeftSideBook.Checked = false;
            toolStripButtonRightSideBook.Checked = false;
            if (fastMultiViewerControl1.GetDocumentStitch() == DSXDispParamsDir.left)
            {
                toolStripButtonLeftSideBook.Checked = true;
            }
            else
            {
                toolStripButtonRightSideBook.Checked = true;
            }
        }

        /// <summary>
        /// Reads a Base64 value under the current user's registry key and decrypts it with DPAPI in
        /// CurrentUser scope. The entropy is the MAC address of one named network interface.
        /// Missing keys, values or interfaces return "", and exceptions are shown in a message box
        /// and also return "".
        /// </summary>
        public string GetLTBUserIDFromRegistry()
        {
            String ltbUserID = "";
            try
            {
                //	レジストリを開く
                //	Ex HKEY_LOCAL_MACHINE	システム全体
                //	Ex HKEY_CURRENT_USER	ユーザーのみ

                String ltbUserIDBase64 = null;

                Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Velsarix Screen Mfg.Co.,Ltd.\\LeafThroughCV_LTB\\UserID");
                if (regkey != null)
                {
                    // The value is stored under the name "string".
                    ltbUserIDBase64 = (String)regkey.GetValue("string");
                    regkey.Close();

                    if (String.IsNullOrEmpty(ltbUserIDBase64))
                    {
                        return ltbUserID;
                    }

                    String physicalAddress = null;
                    // Only an interface with exactly this name is used, and the first match wins.
                    // With no such interface the method returns "".
                    foreach (NetworkInterface networkinterface in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        PhysicalAddress pa = networkinterface.GetPhysicalAddress();
                        String name = networkinterface.Name;
                        if (name == "ローカル エリア接続")
                        {
                            // BitConverter formats the MAC as hyphen-separated hex pairs, e.g.
                            // "00-1A-2B-3C-4D-5E". Its UTF-8 bytes must match the entropy used
                            // when the value was encrypted.
                            physicalAddress = BitConverter.ToString(pa.GetAddressBytes());
                            break;
                        }
                    }
                    if (String.IsNullOrEmpty(physicalAddress))
                    {
                        return ltbUserID;
                    }

                    // 物理アドレス bytes
                    byte[] entropyBytes = Encoding.UTF8.GetBytes(physicalAddress);
                    // 暗号化されたユーザーID bytes
                    byte[] encryptedLtbUserID = Convert.FromBase64String(ltbUserIDBase64);
                    // 復号して返す
                    byte[] decLtbUserID = ProtectedData.Unprotect(encryptedLtbUserID, entropyBytes, DataProtectionScope.CurrentUser);
                    ltbUserID = Encoding.UTF8.GetString(decLtbUserID);
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
            return ltbUserID;
        }

        /// <summary>
        /// Starts UpdateDialog.exe from the application folder with "true", the product version and
        /// this executable's name. Nothing happens if the file is absent.
        /// </summary>
        private void UpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // セットアッププログラムの場所
            String exeDir = Application.StartupPath;
            String exePath = exeDir + @"\UpdateDialog.exe";

            if (File.Exists(exePath))
            {
                //実行
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = exePath;
                p.StartInfo.Arguments = "true " + System.Windows.Forms.Application.ProductVersion + " " + Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                p.Start();
            }
        }

        /// <summary>
        /// Clears the temp LTDownload folder, then starts the same updater with "false" as its
        /// first argument.
        /// </summary>
        private void UpdateDialog()
        {
            DeleteFolder();

            // セットアッププログラムの場所
            String exeDir = Application.StartupPath;
            String exePath = exeDir + @"\UpdateDialog.exe";

            if (File.Exists(exePath))
            {
                //実行
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = exePath;
                p.StartInfo.Arguments = "false " + System.Windows.Forms.Application.ProductVersion + " " + Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                p.Start();
            }
        }

        /// <summary>
        /// Read-only attributes are cleared first because recursive delete fails on read-only
        /// entries. Any error, such as a missing folder, is ignored.
        /// </summary>
        private void DeleteFolder()
        {
            try
            {
                String tempDir = System.IO.Path.GetTempPath() + @"LTDownload";
                DirectoryInfo dirInfo = new DirectoryInfo(tempDir);
                RemoveReadonlyAttribute(dirInfo);
                dirInfo.Delete(true);
            }
            catch
            {
            }
        }

        //DirectoryInfoオブジェクトを渡し、下位のすべてのファイルとフォルダの属性を削除する
        private void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            //基のディレクトリの属性を削除
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Setting Normal removes all other attributes as well, not just read-only.
                dirInfo.Attributes = FileAttributes.Normal;
            }
            //ディレクトリの中のファイルの属性を削除
            foreach (FileInfo fileInfo in dirInfo.GetFiles())
            {
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes = FileAttributes.Normal;
                }
            }

            //ディレクトリの中のディレクトリに対して、再帰を呼び出す
            foreach (DirectoryInfo directoryInfo in dirInfo.GetDirectories())
            {
                RemoveReadonlyAttribute(directoryInfo);
            }
        }

        /// <summary>
        /// Toggles whether clickable link areas are active and mirrors the new state on the button
        /// that raised the event.
        /// </summary>
        private void toolStripButtonLink_Click(object sender, EventArgs e)
        {
            Boolean backup = fastMultiViewerControl1.ClickableMapEnable;
            fastMultiViewerControl1.ClickableMapEnable = !(backup);

            ((ToolStripButton)sender).Checked = fastMultiViewerControl1.ClickableMapEnable;
        }

        /// <summary>
        /// Toggles link-area editing in the same way as the link button.
        /// </summary>
        private void toolStripButtonLinkEdit_Click(object sender, EventArgs e)
        {
            Boolean backup = fastMultiViewerControl1.ClickableMapEditEnable;
            fastMultiViewerControl1.ClickableMapEditEnable = !(backup);

            ((ToolStripButton)sender).Checked = fastMultiViewerControl1.ClickableMapEditEnable;
        }

        /// <summary>
        /// Scans every element of the loaded page for the HTML root element and returns null if
        /// none is found.
        /// </summary>
        private HtmlElement InitActiveElement()
        {
            for (int i = 0; i < webBrowser1.Document.All.Count; i++)
            {
                if (webBrowser1.Document.All[i].TagName == "HTML")
                {
                    return webBrowser1.Document.All[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Gets or sets the browser's vertical scroll as a percentage from 0 to 100. With scroll
        /// height 3000 and client height 1000, the range is 2000, so ScrollTop 500 reads as 25 and
        /// setting 25 gives ScrollTop 500.
        /// </summary>
        private int WebBrowserScrollValue
        {
            get
            {
                HtmlElement element = InitActiveElement();
                if (element != null)
                {
                    int height = element.ScrollRectangle.Height - element.ClientRectangle.Height;
                    // A page that fits its window has no scroll range, so 0 is returned and
                    // division by zero is avoided.
                    if (height <= 0)
                    {
                        return 0;   // スクロールしないページ
                    }
                    return (int)System.Math.Round((double)element.ScrollTop * 100 / height);
                }
                return 0;
            }
            set
            {
                HtmlElement element = InitActiveElement();
                if (element != null)
                {
                    int height = element.ScrollRectangle.Height - element.ClientRectangle.Height;
                    element.ScrollTop = (int)System.Math.Round((double)height * value / 100);
                }
            }
        }

        /// <summary>
        /// Keeps the page viewer and web browser at the same scroll percentage. It does nothing
        /// when the setting is off or either pane is 20 px wide or less.
        /// </summary>
        public void DoSyncScroll(DoSyncScrollEnum type)
        {
            if (!startSetup.getSyncScrollSW())
            {
                return;
            }
            // Registers the viewer's scroll callback on the first call, so later viewer scrolls
            // call back into this method.
            if (fastMultiViewerControl1.callbackAfterVScroll == null)
            {
                fastMultiViewerControl1.callbackAfterVScroll =
                    new FastMultiViewerControl.CallbackAfterVScroll(callBackFastMultiViewerVScroll);
            }

            if (this.webBrowser1.Width <= 20)
            {
                return;
            }
            if (this.fastMultiViewerControl1.Width <= 20)
            {
                return;
            }

            if (type == DoSyncScrollEnum.CalledFromFastMultiViewerControl)
            {
                // A viewer scroll sets lastScrollValue and pushes the same percentage into the
                // browser.
                lastScrollValue = fastMultiViewerControl1.ScrollValue;
                WebBrowserScrollValue = lastScrollValue;
            }
            else
            {
                // A browser-side change is copied only when it differs by more than 1. This
                // absorbs the one-point rounding the percent-to-pixel round trip can leave.
                if (System.Math.Abs(lastScrollValue - WebBrowserScrollValue) > 1)
                {
                    lastScrollValue = WebBrowserScrollValue;
                    fastMultiViewerControl1.ScrollValue = lastScrollValue;
                }
            }
        }

        public void callBackFastMultiViewerVScroll()
        {
            DoSyncScroll(DoSyncScrollEnum.CalledFromFastMultiViewerControl);
        }

        private void notesContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Only the root "Notes" node allows adding, and any other node allows only deleting.
            if (NowSelectedNode.FullPath.CompareTo("Notes") == 0)
            {
                NotesAddToolStripMenuItem.Enabled = true;
                NotesDeleteToolStripMenuItem.Enabled = false;
            }
            else
            {
                NotesAddToolStripMenuItem.Enabled = false;
                NotesDeleteToolStripMenuItem.Enabled = true;
            }
        }

        private void NotesDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // After the removal, selection returns to the Notes root and the saved list is
                // rebuilt from the remaining nodes.
                NowSelectedNode.Remove(); // Mono の TreeView.Nodes.Remove はトップのノードしか外さない
                treeView1.Refresh();
                treeView1.SelectedNode = NotesNode;
                treeView1.Select();
                SetNotesFolderToStartSetup();
            }
            catch
            {
            }

        }

        private void NotesAddToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is modal. The node is added only if its connection test succeeded.
            InputNotesDlg input = new InputNotesDlg(startSetup);
            input.ShowDialog();

            // The wait cursor is shown only after the dialog closes, and the saved cursor is
            // restored at the end in every case.
            Cursor cur = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            if ((input.GetResultOfConnectionTest()))
            {
                // The tag stores server and database as "Notes|server|db".
                // SetNotesFolderToStartSetup reads this format back.
                String tag = "Notes|" + input.GetNotesServer() + "|" + input.GetNotesDB();                
                String notesName = "TEST";

                try
                {
                    TreeNode newNode = new TreeNode(notesName);
                    newNode.SelectedImageIndex = 12;
                    newNode.ImageIndex = 11;

                    newNode.Tag = tag;
                    AddNode(NotesNode.Nodes, newNode);
                    treeView1.Refresh();
                    treeView1.SelectedNode = newNode;
                    treeView1.Select();
                    SetNotesFolderToStartSetup();

                }
                catch
                {
                }               
            }
            input.Dispose();
            this.Cursor = cur;
        }

        /// <summary>
        /// Serialises each Notes child as "server|db|text" in double quotes, joined with no
        /// separator, then saves. Two nodes give "\"s1|d1|TEST\"\"s2|d2|TEST\"", and no nodes give
        /// "".
        /// </summary>
        private void SetNotesFolderToStartSetup()
        {
            String notesFolder = "";
            TreeNodeCollection nodes = NotesNode.Nodes;
            
            foreach (TreeNode node in nodes)
            {
                notesFolder += "\"";
                // Empty fields are dropped by the split, so an empty server or database would
                // shift fields 1 and 2. Both must be non-empty.
                String[] paramTag = ((String)node.Tag).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                notesFolder += paramTag[1] + "|" + paramTag[2] + "|" + node.Text + "\"";
            }
            startSetup.setNotesFolder(notesFolder);
            startSetup.writeParam();
        }
    }
}
