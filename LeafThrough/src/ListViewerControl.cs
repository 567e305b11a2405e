/*
 * Shows a list of paths (files, folders, drive roots and http addresses) in a four-column details
 * view with shell icons, and hands the selected entry to a FastMultiViewerControl to be zoomed.
 * Callers queue paths through SetFiles, possibly from another thread; timer2 runs on the UI thread
 * and moves the queued paths into the list items. A left click, or a mouse move while an item is
 * selected, sends the item's path to the viewer. Drag events are passed on to the viewer. While
 * the viewer is zoomed, timer2 is stopped and a callback restarts it. A double-click on a folder
 * only stores its path in RequestMoveFolder.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Diagnostics;

namespace LeafThrough
{
    public class ListViewerControl : ListView
    {
        private Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
        /// <summary>
        /// Drains the request queue and replays deferred clicks on the UI thread; its Interval is
        /// never set, so it ticks at the WinForms default.
        /// </summary>
        private System.Windows.Forms.Timer timer2;
        private ResourceManager rm;
        private FastMultiViewerControl fastMultiViewerControl;

        /// <summary>
        /// Set on a folder double-click and never read here; some other code must poll it.
        /// </summary>
        private string requestMoveFolder = null;

        // list view でファイルやディレクトリを表示するのは、UI が反応しなくなる事があるので別のスレッドで処理する
        private List<string> mRequestFiles = null;
        /// <summary>
        /// True when the pending batch should be appended to the current items rather than replace
        /// them.
        /// </summary>
        private bool mRequestAddFlag = false;
        /// <summary>
        /// Read and written outside mRequestLock; SetFiles sets it and the timer tick clears it.
        /// </summary>
        private bool mRequestClearListFlag = false;
        private readonly object mRequestLock = new object();   // mRequestFiles と mRequestAddFlag を守る

        //マウスをクリック下indEXの保存
        private MouseEventArgs zoomUpArgs = null;
        /// <summary>
        /// Where the last button press happened; MouseMove and MouseUp use it to tell a click
        /// (within 2 pixels) from a drag.
        /// </summary>
        private Point mouseDownLocation;

        /// <summary>
        /// Static and filled once, on first use, from Directory.GetLogicalDrives, so every instance
        /// shares it and drives added later are not recognized.
        /// </summary>
        private static List<string> drives = null;            
        /// <summary>
        /// Static buffer that every SHGetFileInfo call writes into, so all instances share it.
        /// </summary>
        private static API.SHFILEINFO shfi;

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The icon list is created outside the designer container, so it has to be
                // disposed here.
                mIconImageList.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナ生成コード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // ListViewerControl
            // 
            this.Size = new System.Drawing.Size(296, 270);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.ListViewerControl_QueryContinueDrag);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ListViewerControl_MouseUp);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListViewerControl_DragDrop);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListViewerControl_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewerControl_MouseDown);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListViewerControl_DragEnter);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ListViewerControl_GiveFeedback);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.ListViewerControl_DragOver);
            this.ResumeLayout(false);
        }
 
        #endregion
        #region メソッド

        // アイコン保存用のImageList
        private ImageList mIconImageList = new ImageList();
        /// <summary>
        /// True means the next column click sorts ascending; each click flips it, whichever column
        /// was clicked.
        /// </summary>
        private bool mblnOrderFlg = true;

        /// <summary>Listビューの操作処理</summary>
        /// <remarks>Listビューの操作処理</remarks>
        public ListViewerControl()
        {
            InitializeComponent();
            //
            // リソースファイル(RESX)名の取得
            //
            string sCurrentCultureName = System.Globalization.CultureInfo.CurrentUICulture.ToString();
            // Any UI culture starting with "en" gets the English resources, and every other
            // culture gets the Japanese ones.
            if (sCurrentCultureName.StartsWith("en"))
            {
                rm = new ResourceManager("LeafThrough.LT_Resource.En_LT_Resource1",
                    thisExe);
            }
            else
            {
                rm = new ResourceManager("LeafThrough.LT_Resource.Ja_LT_Resource1",
                    thisExe);
            }
            //ViewStyle
            this.View = View.Details;

            //Header
            this.Columns.Add(rm.GetString("LIST_VIEW_COLUMN_NAME"), 200, HorizontalAlignment.Left);

            this.Columns.Add(rm.GetString("LIST_VIEW_COLUMN_FOLDERPATH"), 200, HorizontalAlignment.Left);

            // The column order (name, folder, size, last write time) must match the order in which
            // SetFileToList adds the subitems.
            this.Columns.Add(rm.GetString("LIST_VIEW_COLUMN_SIZE"), 75, HorizontalAlignment.Right);

            this.Columns.Add(rm.GetString("LIST_VIEW_COLUMN_LASTUPDATE_TIME"), 150, HorizontalAlignment.Left);

            // Listビューにイメージを関連付ける
            this.SmallImageList = this.mIconImageList;
            // The color depth is set after the list is attached but before any icon is added, so
            // every icon bitmap is stored at 32 bits.
            this.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            //ADD 20060222 SortぅEventHandlerを追加
            this.ColumnClick += new ColumnClickEventHandler(this._ColumnClick);
            // ADD 20060223 _DoubleClickのEventHandlerを追加
            this.DoubleClick += new System.EventHandler(this._DoubleClick);

            // Queued requests are only shown once this timer ticks, so SetFiles never touches the
            // items directly.
            timer2.Start();
            this.DoubleBuffered = true;
            this.AllowDrop = true;
        }


        public FastMultiViewerControl FastMultiViewerControl
        {
            get { return this.fastMultiViewerControl; }
            set { this.fastMultiViewerControl = value; }
        }

        public string RequestMoveFolder
        {
            get { return requestMoveFolder; }
            set { this.requestMoveFolder = value; }
        }


        /// <summary>
        /// The order matters here: a pending clear runs first, then the queued paths, then any
        /// click replay left by the zoom-down callback. Every exception is swallowed so that the
        /// timer keeps ticking.
        /// </summary>
        void timer2_Tick(object sender, EventArgs e)
        {
            try
            {
                //### AAAAAAAAAAA Form1 thread Access AAAAAAAAAAAAAAAAAAAAAA
                if (this.mRequestClearListFlag)
                {
                    // The flag is reset before the list is cleared, which also ends the wait loop
                    // in SetFiles.
                    this.mRequestClearListFlag = false;
                    this.SetFilesToListView(null, false);
                }

                if (this.mRequestFiles != null)
                {
                    // The count is read without the lock; a request that arrives just after this
                    // check is picked up on the next tick.
                    if (this.mRequestFiles.Count > 0)
                    {
                        List<string> allFiles = null;
                        lock (mRequestLock)
                        {
                            allFiles = new List<string>(this.mRequestFiles.Count + 1);
                            allFiles.AddRange(this.mRequestFiles);
                            // The items are filled while the lock is held, so a concurrent
                            // SetFiles blocks until the whole batch is shown.
                            this.SetFilesToListView(allFiles, mRequestAddFlag);
                            // The same list object is emptied rather than set to null, so a later
                            // append request sees Count 0 and is treated as an append to the shown
                            // items.
                            this.mRequestFiles.Clear();
                        }
                    }
                }

                if (zoomUpArgs != null)
                {
                    MouseEventArgs tmpArgs = zoomUpArgs;
                    zoomUpArgs = null;
                    // A null sender makes MouseUp skip its 2-pixel click test, because the stored
                    // location belongs to the zoom view and not to the last press here.
                    ListViewerControl_MouseUp(null, tmpArgs);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary> 表示するファイルをセットする(リストの場合) </summary>
        public bool SetFiles(List<string> inFiles)
        {
            // Replaces the shown list.
            return this.SetFiles(inFiles, false);
        }

        /// <summary> 表示するファイルをセットする(リストの場合) </summary>
        /// <param name="inAddFileFlag">表示を追加するかしないか</param>
        public bool SetFiles(List<string> inFiles, bool inAddFileFlag)
        {
            try
            {
                //スレッドリクエスト続けれらると画面にやりきれないので
                if (inFiles == null || inFiles.Count == 0)
                {
                    // An empty or null list asks the timer to clear the items, and an empty list
                    // is used from here on.
                    mRequestClearListFlag = true;
                    inFiles = inFiles ?? new List<string>();
                }
                // Waits up to 10 × 100 ms for the timer to perform the clear. When this runs on
                // the UI thread the timer cannot tick, so the wait lasts the full second.
                for (int i = 0; i < 10 && this.mRequestClearListFlag; i++)
                {
                    Thread.Sleep(100);
                }
                lock (mRequestLock)
                {
                    // 表示待ちの置き換え要求に追加するときは、置き換えのまま
                    mRequestAddFlag = inAddFileFlag && (mRequestAddFlag || mRequestFiles == null || mRequestFiles.Count == 0);
                    if (inAddFileFlag)
                    {
                        if (this.mRequestFiles != null)
                        {
                            foreach (string fileName in inFiles)
                            {
                                mRequestFiles.Add(fileName);
                            }
                        }
                        else
                        {
                            // On the first append, the caller's list object itself becomes the
                            // queue.
                            mRequestFiles = inFiles;
                        }
                    }
                    else
                    {
                        // A replace request takes a copy, so the caller's list is not changed
                        // later.
                        mRequestFiles = new List<string>(inFiles);
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// 現在選択されているリストのオブジェクトを取得する
        /// </summary>
        /// <returns></returns>
        public string GetSelectedObject()
        {
            try
            {
                if (this.SelectedItems.Count <= 0)
                {
                    return "";
                }

                // Tag holds the full path that SetFileToList stored.
                return Convert.ToString(this.SelectedItems[0].Tag);
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary> 表示するファイルをセットする </summary>
        private bool SetFilesToListView(List<string> inFiles, bool inAddFileFlag)
        {
            try
            {
                // Locks on the Items collection object. Only this method takes that lock here.
                lock (this.Items)
                {
                    if (inFiles == null)
                    {
                        // Clearing is the only point where the icon cache is trimmed: it is
                        // dropped once it holds more than 400 icons.
                        if (mIconImageList.Images.Count > 400)
                        {
                            mIconImageList.Images.Clear();
                        }
                        this.Items.Clear();
                    }
                    else
                    {
                        // When appending, the items already shown stay in place and the new ones
                        // follow them.
                        if (inAddFileFlag == false) this.Items.Clear();
                        this.BeginUpdate();

                        //Item追加

                        foreach (string strfileName in inFiles)
                        {
                            try
                            {
                                this.SetFileToList(strfileName);
                            }
                            catch (Exception)
                            {
                                // 表示できないパスは飛ばして、残りを表示する
                            }
                        }

                        this.EndUpdate();
                        // Returns true only when a list was applied. The clear path falls through
                        // to false.
                        return true;
                    }
                    this.Update();
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary> fileを表示する </summary>
        private void SetFileToList(string inTargetPath)
        {
            ListViewItem lvItem = new ListViewItem();

            // Entries with this prefix are skipped and get no item.
            if (inTargetPath.StartsWith("Outlook\\"))
            {
                return;
            }
            else if (inTargetPath.StartsWith("http"))
            {
                lvItem.ImageIndex = GetIconIndex(inTargetPath, false);
                string tempStr = inTargetPath.TrimEnd('/');
                lvItem.Text = Path.GetFileName(tempStr);
                // The folder column is everything before the last occurrence of the name. For a
                // path ending in "/docs/", the name is "docs" and the folder is the text up to
                // that "docs".
                lvItem.SubItems.Add(inTargetPath.Remove(inTargetPath.LastIndexOf(lvItem.Text)));
                lvItem.Tag = inTargetPath;
                this.Items.Add(lvItem);
                return;
            }

            FileInfo inFile = new FileInfo(inTargetPath);

            // ファイルが無い場合（論理ドライブ）
            if (!inFile.Exists && this.IsLogicalDrive(inTargetPath))
            {
                // A drive root such as "C:\\" fails FileInfo.Exists but matches an entry from
                // GetLogicalDrives exactly. It passes false to GetIconIndex, so its icon is cached
                // under the whole path, because a path with no dot yields itself as the extension.
                DirectoryInfo inDir = new DirectoryInfo(inTargetPath);
                lvItem.ImageIndex = GetIconIndex(inDir.FullName, false);
                lvItem.Text = inDir.Name;
                // A root has no parent, so the folder column is left empty.
                if (inDir.Parent == null)
                {
                    lvItem.SubItems.Add("");
                }
                else
                {
                    lvItem.SubItems.Add(inDir.Parent.FullName);
                }
                lvItem.SubItems.Add("");			// サイズ
                lvItem.SubItems.Add(inDir.LastWriteTime.ToString());
                lvItem.Tag = inTargetPath;
                this.Items.Add(lvItem);
                return;
            }

            // Directryの場合
            if (Directory.Exists(inTargetPath))
            {
                DirectoryInfo inDir = new DirectoryInfo(inTargetPath);
                // The true flag makes every folder share the one cached "DirectryIcon" image.
                lvItem.ImageIndex = GetIconIndex(inDir.FullName, true);
                lvItem.Text = inDir.Name;
                if (inDir.Parent == null)
                {
                    lvItem.SubItems.Add("");
                }
                else
                {
                    lvItem.SubItems.Add(inDir.Parent.FullName);
                }
                lvItem.SubItems.Add("");			// サイズ
                lvItem.SubItems.Add(inDir.LastWriteTime.ToString());
                lvItem.Tag = inTargetPath;
                this.Items.Add(lvItem);
                return;
            }

            //ファイルの場合 
            if (!inFile.Exists)	// みつからない場合(NetDriveの場合)
            {
                // A path that is neither a folder nor an existing file gets only its name, with no
                // folder, size or date columns.
                lvItem.ImageIndex = GetIconIndex(inFile.FullName, false);
                lvItem.Text = inFile.Name;
                lvItem.Tag = inTargetPath;
                this.Items.Add(lvItem);
                return;
            }
            lvItem.ImageIndex = GetIconIndex(inFile.FullName, false);
            lvItem.Text = inFile.Name;
            lvItem.SubItems.Add(inFile.DirectoryName);
            // Rounds to the nearest KB: 1535 bytes gives (1535+512)/1024 = 1 KB, 1536 bytes gives
            // 2 KB, and 0 bytes gives 0 KB.
            lvItem.SubItems.Add(Convert.ToString((inFile.Length + 512) / 1024) + " KB");
            lvItem.SubItems.Add(inFile.LastWriteTime.ToString());
            lvItem.Tag = inTargetPath;
            this.Items.Add(lvItem);
            return;
        }

        private bool IsLogicalDrive(string inFolderPath)
        {
            try
            {
                if (drives == null)
                {
                    drives = new List<string>(Directory.GetLogicalDrives());
                }
                // The match is an exact string comparison, so "C:\\" matches but "C:" does not.
                if (drives.Contains(inFolderPath))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary> ファイルパスからImageList内のインデックスを取得 </summary>
        private int GetIconIndex(string inFilePath, bool IsDirectryFlag)
        {
            if (inFilePath == null || inFilePath == "")
            {
                // 999 is the fallback index returned whenever no icon can be found or added.
                return 999;
            }
            // The extension is the text after the last dot: "a.txt" gives "txt". A path with no
            // dot gives the whole path, and a path ending in a dot gives "".
            string ext = inFilePath.Substring(inFilePath.LastIndexOf('.') + 1);
            try
            {
                Int32 iconIndex = -1;
                if (ext != null && ext != "" && !IsDirectryFlag) // 拡張子がある場合
                {
                    Icon ico = null;
                    // Icons are cached by extension, so every ".txt" entry reuses the icon fetched
                    // for the first one.
                    iconIndex = mIconImageList.Images.IndexOfKey(ext);

                    if (iconIndex < 0)
                    {
                        ico = GetSmallFileIcon(inFilePath);
                        if (ico == null)
                        {
                            return 999;
                        }

                        mIconImageList.Images.Add(ext, ico.ToBitmap());
                        // Add appends at the end, so the new icon's index is Count - 1.
                        iconIndex = mIconImageList.Images.Count - 1;
                    }
                    return iconIndex;
                }
                else if (IsDirectryFlag) // Directryの場合
                {
                    iconIndex = mIconImageList.Images.IndexOfKey("DirectryIcon");
                    if (iconIndex < 0)
                    {
                        Icon tmp = GetSmallFileIcon(inFilePath);
                        if (tmp == null)
                        {
                            return 999;
                        }
                        mIconImageList.Images.Add("DirectryIcon", tmp.ToBitmap());
                        iconIndex = mIconImageList.Images.Count - 1;
                    }
                    return iconIndex;
                }
                else // 拡張子がない場合
                {
                    // This branch is reached only when the extension is empty, and the icon is
                    // then cached under the full path.
                    iconIndex = mIconImageList.Images.IndexOfKey(inFilePath);
                    if (iconIndex < 0)
                    {
                        Icon tmp = GetSmallFileIcon(inFilePath);
                        if (tmp == null)
                        {
                            return 999;
                        }
                        mIconImageList.Images.Add(inFilePath, tmp.ToBitmap());
                        iconIndex = mIconImageList.Images.Count - 1;
                        return iconIndex;
                    }
                    return iconIndex;
                }
            }
            catch (Exception)
            {
            }
            return 999;
        }

        /// <summary> View上の順番入れ替え </summary>
        public void SortFolder(SortOrder inSortOrder)
        {
            // Moves the folder items out of the sorted list. Ascending puts them at the bottom,
            // and any other order puts them at the top.
            if (inSortOrder == SortOrder.Ascending)	// 昇順
            {
                Queue<ListViewItem> dirQ = new Queue<ListViewItem>();
                for (int i = 0; i < Items.Count; i++)
                {
                    if (this.IsDirectry(Items[i]))
                    {
                        // Clones are queued because the originals are removed from the list next.
                        dirQ.Enqueue((ListViewItem)Items[i].Clone());
                        Items.RemoveAt(i);
                        // The index steps back so that the item which moved into slot i after the
                        // removal is still checked.
                        i--;
                    }
                }
                this.Update();
                while (dirQ.Count > 0)
                {
                    Items.Add(dirQ.Dequeue());
                }
                return;
            }

            Stack<ListViewItem> dirS = new Stack<ListViewItem>();
            for (int i = 0; i < Items.Count; i++)
            {
                if (this.IsDirectry(Items[i]))
                {
                    dirS.Push((ListViewItem)Items[i].Clone());
                    Items.RemoveAt(i);
                    i--;
                }
            }
            this.Update();
            while (dirS.Count > 0)
            {
                // Popping and inserting at 0 keeps the folders in their original order: pushing
                // d1, d2, d3 and then inserting d3, d2, d1 at 0 gives d1, d2, d3 at the top.
                Items.Insert(0, dirS.Pop());
            }
        }

        /// <summary> ファイルのアイコンを取りだす </summary>
        public static System.Drawing.Icon GetSmallFileIcon(string filePath)
        {
            // Only checked in debug builds. Drive roots, folders and missing paths also reach this
            // method.
            Debug.Assert(System.IO.File.Exists(filePath), "ファイルパスがありません", "ファイルパスがありません");

            try
            {
                // Windowsのシステムモジュールから、アイコンを取得する
                API.ShellFileInfoFlags flags = 0;
                flags |= API.ShellFileInfoFlags.SHGFI_ICON;		// Icon を得る
                flags |= API.ShellFileInfoFlags.SHGFI_SMALLICON;	// 小さいアイコン

                // The first attempt asks the shell for the icon of the actual path.
                API.SHGetFileInfo(filePath, 0, out shfi, Marshal.SizeOf(typeof(API.SHFILEINFO)), flags);
                if ((int)(shfi.hIcon) == 0 && System.IO.Path.GetExtension(filePath) != "")
                {
                    // With SHGFI_USEFILEATTRIBUTES and only the extension, the shell gives the
                    // generic icon for that file type without opening the file.
                    flags = API.ShellFileInfoFlags.SHGFI_USEFILEATTRIBUTES;
                    flags |= API.ShellFileInfoFlags.SHGFI_ICON;		// Icon を得る
                    flags |= API.ShellFileInfoFlags.SHGFI_SMALLICON;	// 小さいアイコン

                    API.SHGetFileInfo(System.IO.Path.GetExtension(filePath), 0, out shfi, Marshal.SizeOf(typeof(API.SHFILEINFO)), flags);
                }
                else if ((int)(shfi.hIcon) == 0)
                {
                    flags = API.ShellFileInfoFlags.SHGFI_ICON;		// Icon を得る
                    flags |= API.ShellFileInfoFlags.SHGFI_SMALLICON;	// 小さいアイコン

                    API.SHGetFileInfo(System.IO.Path.GetExtension(filePath), 0, out shfi, Marshal.SizeOf(typeof(API.SHFILEINFO)), flags);
                }
                // FromHandle はハンドルを持たないので、複製を返してシェルのアイコンは破棄する
                System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();
                API.DestroyIcon(shfi.hIcon);
                return icon;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary> 対象のエントリーがフォルダかファイルか判定 </summary>
        private bool IsDirectry(ListViewItem inListViewItem)
        {
            try
            {
                // Directory.Exists checks the disk for every item, and a missing Tag gives false.
                string path = Convert.ToString(inListViewItem.Tag);

                // Taguに格納しているファイル名がディレクトリの場合
                if (Directory.Exists(path))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }	


        private void _ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // ListViewSort receives the column index and the order that Sort uses.
                ListViewSort lvs = new ListViewSort();

                if (this.mblnOrderFlg == true)
                {
                    lvs.Order = SortOrder.Ascending;
                }
                else
                {
                    lvs.Order = SortOrder.Descending;
                }
                lvs.Key = e.Column;

                this.ListViewItemSorter = lvs;
                this.mblnOrderFlg = !this.mblnOrderFlg;

                this.BeginUpdate();
                
                this.Sort();
                // The sorter is removed right after sorting, so items added later are not
                // re-sorted automatically.
                this.ListViewItemSorter = null;

                // After a sort on the name column, the folders are regrouped, below the files when
                // ascending and above them when descending.
                if (e.Column == 0)
                {
                    this.SortFolder(lvs.Order);
                }

                this.EndUpdate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only folders react: their path is stored in RequestMoveFolder. A double-click on a file
        /// does nothing here.
        /// </summary>
        private void _DoubleClick(object sender, System.EventArgs e)
        {
            if (this.SelectedItems.Count > 0)
            {
                ListViewItem itm = this.SelectedItems[0];
                // 選択アイテムのファイル名がディレクトリの場合
                if (this.IsDirectry(itm))	// フォルダ
                {
                    //ファイラーの画面を戻す
                    RequestMoveFolder = Convert.ToString(itm.Tag);
                    return;
                }
            }
        }

        private void ListViewerControl_DragDrop(object sender, DragEventArgs e)
        {
            // FastMultiViewerControl must be assigned before any drag or mouse event arrives.
            // These handlers do not check it for null.
            fastMultiViewerControl.FastMultiViewerControl_DragDrop(sender, e);
        }

        private void ListViewerControl_DragEnter(object sender, DragEventArgs e)
        {
            fastMultiViewerControl.FastMultiViewerControl_DragEnter(sender, e);
        }

        private void ListViewerControl_DragOver(object sender, DragEventArgs e)
        {
            fastMultiViewerControl.FastMultiViewerControl_DragOver(sender, e);
        }

        private void ListViewerControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            fastMultiViewerControl.FastMultiViewerControl_QueryContinueDrag(sender, e);
        }

        private void ListViewerControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            fastMultiViewerControl.FastMultiViewerControl_GiveFeedback(sender, e);
        }

        private void ListViewerControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Each mouse move sends the current selection to the viewer, or null when nothing is
            // selected.
            if (this.GetSelectedObject().Length > 0)
            {
                fastMultiViewerControl.SelectObject(this.GetSelectedObject(), false);
                if (e.Button == MouseButtons.Left)
                {
                    // Example: a press at (10,10) and a move to (13,10) gives |3| > 2, so the drag
                    // starts.
                    if (Math.Abs(e.X - mouseDownLocation.X) > 2 || Math.Abs(e.Y - mouseDownLocation.Y) > 2)
                    {
                        fastMultiViewerControl.DoDragDrop(e);
                        return;
                    }
                }
            }
            else
            {
                fastMultiViewerControl.SelectObject(null, false);
            }
        }

        private void ListViewerControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Saved so that MouseMove and MouseUp can measure how far the pointer has travelled.
            mouseDownLocation = e.Location;
        }

        private void ListViewerControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // A real mouse-up counts only if it is within 2 pixels of the press, so the release at
            // the end of a drag does not zoom.
            if (sender != null)
            {
                if (Math.Abs(e.X - mouseDownLocation.X) > 2 || Math.Abs(e.Y - mouseDownLocation.Y) > 2)
                {
                    return;
                }
            }

            if (this.GetSelectedObject().Length < 1)
            {
                return;
            }

            //全部の霧を晴らす
            fastMultiViewerControl.ClearObjects();
            DSXObject anObject = null;

            // The viewer is first given the selection with false so that it can check the preview,
            // and then with true to get the object to zoom. A null result means there is nothing
            // to zoom.
            anObject = fastMultiViewerControl.SelectObject(this.GetSelectedObject(), false);
            fastMultiViewerControl.CheckPreviewOfSelectedObject(anObject);

            anObject = fastMultiViewerControl.SelectObject(this.GetSelectedObject(), true);
            if (anObject == null)
            {
                return;
            }

            // Blocks the UI thread for half a second before the screen is captured as the zoom
            // background.
            Thread.Sleep(500);
            fastMultiViewerControl.SetZoomObjectBkgndFromScreen(anObject);
            // Stops queue updates and click replays until callAfterZoomDownObject turns the timer
            // back on.
            timer2.Enabled = false;
            
            Form1.threadForm1.SpecifyDispMode(Form1.DispSelect.FastMultiViewer, false);
            fastMultiViewerControl.SetCallbackAfterZoomDownObject(new FastMultiViewerControl.CallbackAfterZoomDownObject(this.callAfterZoomDownObject));
            // The zoom starts from the click position.
            anObject.Position = e.Location;
            fastMultiViewerControl.ZoomUpObject(anObject, 0);
        }

        /// <summary>
        /// Runs when the viewer zooms back down, with the mouse position from the viewer, or null.
        /// </summary>
        private void callAfterZoomDownObject(MouseEventArgs e)
        {
            if (e != null)
            {
                // Every item is deselected, and then only the item under the pointer, if there is
                // one, is selected again.
                ListViewHitTestInfo hitInfo = HitTest(e.Location);
                foreach (ListViewItem item in this.Items)
                {
                    item.Selected = false;
                }
                if (hitInfo.Item != null)
                {
                    hitInfo.Item.Selected = true;
                    // Stored for the next tick to replay as a mouse-up, so that the item under the
                    // pointer is zoomed next. The background takes the viewer's color while it
                    // waits.
                    zoomUpArgs = e;
                    BackColor = Color.FromArgb(FastMultiViewerControl.BkgndColorR,
                        FastMultiViewerControl.BkgndColorG,
                        FastMultiViewerControl.BkgndColorB);
                }
                else
                {
                    BackColor = Color.White;
                }
            }
            else
            {
                BackColor = Color.White;
            }

            Form1.threadForm1.SpecifyDispMode(Form1.DispSelect.ListViewer, false);
            // Turned back on last, so the replay stored above runs on the first tick after the
            // list view is shown again.
            timer2.Enabled = true;
        }

        #endregion

    }
}
