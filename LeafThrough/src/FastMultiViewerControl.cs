/*
 * A WinForms user control that shows a set of documents and switches between a grid of page
 * spreads, tiles of every page, one book bound from all documents, and a single document zoomed to
 * fit the view. SetFiles, AddFiles and SelectObject fill the objects list, which is always used
 * under its own lock because loading may run on another thread. OnPaint calls LayoutObjects, which
 * writes each DSXObject's Area, LeftRect, RightRect and TileRects, then draws from them. The mouse
 * handlers hit-test those same rectangles, so hits always follow the last paint. Setters call
 * RequestRedraw, which marshals repaints to the UI thread, and a background thread creates preview
 * data one file at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LeafThrough
{
    /// <summary>
    /// ファストマルチビュアー(フォルダの文書のページを並べて表示するビュアー)
    /// </summary>
    public class FastMultiViewerControl : UserControl
    {
        /// <summary>表示モード</summary>
        public enum DisplayMode
        {
            LINE_UP,
            BIND_UP,
            TILE_UP,
            /// <summary>
            /// Single, Bind and Organize reuse the values of the first three members, so a test
            /// against LINE_UP, BIND_UP or TILE_UP also matches them.
            /// </summary>
            Single = LINE_UP,
            Bind = BIND_UP,
            Organize = TILE_UP,
            /// <summary>
            /// LayoutObjects treats only TILE_UP and BIND_UP specially; every other mode, including
            /// the default DoublePage, is laid out as the grid of spreads.
            /// </summary>
            Saisetsu,
            DoublePage,
            FourDirection,
            FourDirectionEx
        }

        /// <summary>ページめくりの動作</summary>
        public enum FlipAction
        {
            /// <summary>
            /// Flip1Page maps LEFT and RIGHT to backward or forward according to the stitch
            /// direction, and steps 1, 10 or as many spreads as possible for the END actions.
            /// </summary>
            ONE_LEFT,
            ONE_RIGHT,
            TEN_LEFT,
            TEN_RIGHT,
            TO_LEFT_END,
            TO_RIGHT_END
        }

        /// <summary>検索ヒットページへの移動</summary>
        public enum FlipToSearchEnum
        {
            /// <summary>
            /// AnyWhere scans every page starting at the current spread and wrapping around; Next
            /// and Prev scan only after or before the current spread and stop at the ends.
            /// </summary>
            AnyWhere,
            Next,
            Prev
        }

        /// <summary>表示効果</summary>
        public enum GuiEffectModeEnum
        {
            NoGuiEffect,
            FromGrayToColor
        }

        /// <summary>比較表示のリストの作り方</summary>
        public enum MakeDiffDisplayListMode
        {
            DEFAULT,
            REVIEW_REVISION
        }

        /// <summary>ページの開き方(完全/不完全/単頁)</summary>
        public enum OpenPageMode
        {
            Complete,
            Uncomplete,
            Single
        }

        /// <summary>リサイズの方法</summary>
        public enum ResizeModeEnum
        {
            None,
            Down,
            FullResize
        }

        /// <summary>
        /// The drop handler calls this with the shown virtual folder first and the dropped file
        /// second.
        /// </summary>
        public delegate bool AddBookmarkFunc(string target, string folder);
        public delegate void CallbackAfterVScroll();
        public delegate void CallbackAfterZoomDownObject(MouseEventArgs e);
        public delegate void UpdateMenuClickFunc(object sender, EventArgs e);
        /// <summary>
        /// Asked on each click that would zoom a document; returning false cancels the zoom.
        /// </summary>
        public delegate bool ZoomUpObjectHandler();

        /// <summary>背景色(ARGB)</summary>
        public static uint BkgndColor;
        public static bool EnableCAD;
        public static GuiEffectModeEnum GuiEffectMode;
        /// <summary>
        /// Static. The drop handler uses it as the destination folder, and the bound view uses its
        /// last path segment as the book name; while it is null, drops are ignored.
        /// </summary>
        public static string lastSetFolderFiles;

        public AddBookmarkFunc addBookmarkFunc;
        public CallbackAfterVScroll callbackAfterVScroll;
        public UpdateMenuClickFunc updateMenuClickFunc;
        public MakeDiffDisplayListMode makeDiffDisplayListMode;

        public ResizeModeEnum ResizeMode { get; set; }
        public bool DragAndDropSw { get; set; }
        public bool EnableCreatePreviewDataByClick { get; set; }
        public bool HighLightingTextSW { get; set; }
        public bool MakeDiffObjectSw { get; set; }
        public int ProgressCnt { get; set; }
        public string ProgressText { get; set; }
        /// <summary>
        /// A click on a folder entry stores that folder's path here instead of zooming it.
        /// </summary>
        public string RequestMoveFolder { get; set; }
        /// <summary>
        /// Set to true after a link has been opened in the browser.
        /// </summary>
        public bool RequestReActivateMainWindow { get; set; }
        public int SearchFilesCnt { get; set; }
        /// <summary>
        /// OnPaint shifts all drawing down by this many pixels; the rectangles used for hit-testing
        /// are laid out without the shift.
        /// </summary>
        public int ShiftSetDIBitsToDevice { get; set; }
        public bool ShowPreviewFilesOnlySW { get; set; }
        /// <summary>
        /// Point.Empty puts the zoom navigator in the bottom-right corner.
        /// </summary>
        public Point ZoomNaviPoint { get; set; }
        /// <summary>
        /// When set, SetFiles zooms the first document if no earlier zoom target is found in the
        /// new list.
        /// </summary>
        public bool ZoomUpFirstSw { get; set; }
        public bool ZoonUpWithNewWindow { get; set; }
        /// <summary>
        /// Updated on every mouse move; the loupe is centred on it.
        /// </summary>
        public Point MouseLastLocation { get; set; }
        /// <summary>
        /// Refreshed by UpdatePageExpression from the zoomed or else the selected document; null
        /// when there is neither.
        /// </summary>
        public string NowPageExpression { get; set; }

        /// <summary>背景色の赤</summary>
        public int BkgndColorR { get { return (int)((BkgndColor >> 16) & 0xFF); } }
        /// <summary>背景色の緑</summary>
        public int BkgndColorG { get { return (int)((BkgndColor >> 8) & 0xFF); } }
        /// <summary>背景色の青</summary>
        public int BkgndColorB { get { return (int)(BkgndColor & 0xFF); } }

        /// <summary>
        /// 付箋(ページ上の位置はページに対する割合)
        /// </summary>
        public class Sticky
        {
            /// <summary>
            /// Page is a zero-based page index within the document. At is a fraction of that page's
            /// rectangle: a click 50 px into a 200 px wide page gives X 0.25.
            /// </summary>
            public int Page;
            public PointF At;
            public string Text = "";
        }

        /// <summary>
        /// Shared with loader threads. Every access takes lock(objects), and ObjectList hands out a
        /// copy so callers can iterate without holding the lock.
        /// </summary>
        private readonly List<DSXObject> objects = new List<DSXObject>();
        /// <summary>
        /// Set by hover and click in the list view; drawn with a blue outline and used as the
        /// fallback document for page expression, search and printing.
        /// </summary>
        private DSXObject selectedObject;
        /// <summary>
        /// While non-null the control is in zoom view: layout, flipping, hit-testing and the wheel
        /// all act on this one document.
        /// </summary>
        private DSXObject zoomObject;
        /// <summary>
        /// Cached book built from every page of every non-folder document for BIND_UP. It is set to
        /// null whenever the list or the mode changes, so VisibleObjects rebuilds it.
        /// </summary>
        private DSXObject bindObject;
        private DisplayMode dispMode = DisplayMode.DoublePage;
        private OpenPageMode openPageMode = OpenPageMode.Uncomplete;
        /// <summary>
        /// DSCPARAM_DIR_RIGHT reverses which way the left and right actions move through the pages.
        /// </summary>
        private DSXDispParamsDir documentStitch = DSXDispParamsDir.DSCPARAM_DIR_LEFT;
        /// <summary>
        /// List-view size factor, kept between 0.3 and 5.0 by AddScale.
        /// </summary>
        private double thumbScale = 1.0;
        /// <summary>
        /// 0 means fit to the view; any positive value is a fixed scale, kept between 0.05 and 8.0
        /// by AddScale.
        /// </summary>
        private double zoomScale;
        /// <summary>
        /// The fit scale from the last zoom layout; AddScale multiplies it when zooming in or out
        /// from fit.
        /// </summary>
        private double lastFitScale = 1.0;
        /// <summary>
        /// Pan in pixels added to the centred zoom position; ZoomUpObject and ZoomAllPage reset it.
        /// </summary>
        private Point zoomOffset;
        private int scrollY;
        /// <summary>
        /// Height in pixels of the whole laid-out list, independent of scrolling; 0 in zoom view.
        /// </summary>
        private int contentHeight;
        /// <summary>
        /// -1 means no saved position; SetFiles uses a saved value once and then resets it.
        /// </summary>
        private int savedScrollValue = -1;
        private readonly VScrollBar vScroll = new VScrollBar();
        /// <summary>
        /// A WinForms timer, so AutoFlip runs on the UI thread.
        /// </summary>
        private readonly Timer autoFlipTimer = new Timer();
        private bool autoFlipSW;
        private bool loupeSW;
        private bool zoomNaviSW;
        private bool printingFlag;
        /// <summary>
        /// When true, CollectFiles lists every file, not only those Preview reports as supported.
        /// </summary>
        private bool visibleNotSupportedFile = true;
        /// <summary>
        /// True while this control's own drag is in progress, so the control refuses its own drop.
        /// </summary>
        private bool ownDrag;
        private bool mouseDragging;
        private bool clickableMapEnable;
        private bool clickableMapEditEnable;
        /// <summary>
        /// Volatile so that a cancel set from another thread is seen by a running CollectFiles.
        /// </summary>
        private volatile bool cancelGetFolderFiles;
        private string highLightingText;
        private Point rightClickPoint;
        private Point mouseDownPoint;
        private Point mousePrevPoint;
        /// <summary>
        /// Rebuilt on every paint and empty while the navigator is hidden; OnMouseUp tests clicks
        /// against it.
        /// </summary>
        private Rectangle naviRect;
        /// <summary>
        /// Screen capture drawn under a dark veil behind the zoomed document.
        /// </summary>
        private Bitmap zoomBkgnd;
        private TextBox stickyEditor;
        private ZoomUpObjectHandler zoomUpObjectHandler;
        private CallbackAfterZoomDownObject callbackAfterZoomDownObject;
        private readonly List<ClickableMap> clickableMaps = new List<ClickableMap>();
        /// <summary>
        /// Marked right-hand diff pages keyed by both pages and render width; cleared by SetFiles
        /// and DrawObjectsToMemory(true).
        /// </summary>
        private readonly Dictionary<string, Bitmap> diffCache = new Dictionary<string, Bitmap>();

        /// <summary>表示モード</summary>
        public DisplayMode DispMode
        {
            get { return dispMode; }
            // Drops the bound book, leaves zoom view and returns to the top so the next layout
            // starts clean.
            set { dispMode = value; bindObject = null; zoomObject = null; scrollY = 0; RequestRedraw(); }
        }

        /// <summary>クリッカブルマップのリンクを表示してクリックで開くか</summary>
        public bool ClickableMapEnable
        {
            get { return clickableMapEnable; }
            set { clickableMapEnable = value; RequestRedraw(); }
        }

        /// <summary>拡大表示中のドラッグでリンクを作るか</summary>
        public bool ClickableMapEditEnable
        {
            get { return clickableMapEditEnable; }
            set { clickableMapEditEnable = value; RequestRedraw(); }
        }

        /// <summary>ハイライトする文字列(改行区切り)</summary>
        public string HighLightingText
        {
            get { return highLightingText; }
            set { highLightingText = value; RequestRedraw(); }
        }

        /// <summary>縦スクロール位置(%)</summary>
        public int ScrollValue
        {
            // Pixels are mapped to a percentage of the scrollable range with integer division:
            // contentHeight 3000, view 1000 and scrollY 500 give 500*100/2000 = 25, and setting 25
            // gives back 2000*25/100 = 500.
            get { return contentHeight > ViewHeight ? scrollY * 100 / (contentHeight - ViewHeight) : 0; }
            set { scrollY = Math.Max(0, (contentHeight - ViewHeight) * value / 100); RequestRedraw(); }
        }

        /// <summary>表示中の文書の一覧</summary>
        public List<DSXObject> ObjectList
        {
            get { lock (objects) { return new List<DSXObject>(objects); } }
        }

        public FastMultiViewerControl()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            vScroll.Dock = DockStyle.Right;
            // Copies the bar's value into scrollY; LayoutObjects then reads scrollY.
            vScroll.Scroll += delegate
            {
                scrollY = vScroll.Value;
                Invalidate();
                if (callbackAfterVScroll != null)
                {
                    callbackAfterVScroll();
                }
            };
            Controls.Add(vScroll);
            // Default auto-flip interval in milliseconds; SetFlipSpeed changes it.
            autoFlipTimer.Interval = 500;
            autoFlipTimer.Tick += delegate { AutoFlip(); };
            DragDrop += FastMultiViewerControl_DragDrop;
            DragEnter += FastMultiViewerControl_DragEnter;
            DragOver += FastMultiViewerControl_DragOver;
            QueryContinueDrag += FastMultiViewerControl_QueryContinueDrag;
            GiveFeedback += FastMultiViewerControl_GiveFeedback;
        }

        #region 文書の設定

        /// <summary>
        /// 表示する文書を設定する(files が null なら空にする)。別スレッドからも呼ばれる。
        /// MakeDiffObjectSw で２つの文書なら比較表示の１つの文書にする。searchKeyword があれば各文書を最初のヒットページで開く。
        /// </summary>
        public bool SetFiles(List<DisplayFile> files, bool createPreviewSW, bool addFileFlag = false, bool sortFlag = false, string searchKeyword = null)
        {
            // The new objects are built and prepared before objects is locked, then swapped in as
            // one locked block.
            List<DSXObject> list = new List<DSXObject>();
            if (files != null)
            {
                foreach (DisplayFile file in files)
                {
                    if (file.filePath == null)
                    {
                        continue;
                    }
                    DSXObject obj = new DSXObject(file.filePath, file.name, null);
                    // openPage is 1-based and FlipPage zero-based: openPage 3 gives FlipPage 2,
                    // and 0 or 1 both give 0.
                    obj.FlipPage = Math.Max(0, file.openPage - 1);
                    list.Add(obj);
                }
            }
            if (sortFlag)
            {
                // The sort is case-insensitive by path and runs before the diff step, so it
                // decides which file becomes the left page.
                list.Sort(delegate(DSXObject a, DSXObject b) { return string.Compare(a.Target, b.Target, StringComparison.OrdinalIgnoreCase); });
            }
            // Exactly two documents are replaced by one object whose spreads pair their pages side
            // by side.
            if (MakeDiffObjectSw && list.Count == 2)
            {
                list = new List<DSXObject> { MakeDiffObject(list[0], list[1]) };
            }
            if (searchKeyword != null && highLightingText == null)
            {
                highLightingText = string.Join("\n", searchKeyword.Split(new char[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries));
            }
            foreach (DSXObject obj in list)
            {
                obj.Owner = this;
                // Only PDF documents are opened at a hit. FlipToHit searches highLightingText as
                // it stands after the step above.
                if (searchKeyword != null && obj.FileType == Preview.FileType.PDF)
                {
                    FlipToHit(obj, FlipToSearchEnum.AnyWhere);
                }
            }
            lock (objects)
            {
                // When the zoomed document is still in the new list, it stays zoomed on the same
                // page.
                DSXObject oldZoom = zoomObject;
                objects.Clear();
                objects.AddRange(list);
                bindObject = null;
                selectedObject = null;
                zoomObject = null;
                diffCache.Clear();
                if (oldZoom != null && oldZoom.Target != null)
                {
                    DSXObject same = list.Find(delegate(DSXObject o) { return o.Target == oldZoom.Target; });
                    if (same != null)
                    {
                        same.FlipPage = oldZoom.FlipPage;
                        zoomObject = same;
                    }
                }
                if (ZoomUpFirstSw && zoomObject == null && list.Count > 0)
                {
                    zoomObject = list[0];
                }
                // A position saved by SaveScrollValueForThreadPreviewReader survives one refresh;
                // without one the list starts at the top.
                scrollY = savedScrollValue >= 0 ? savedScrollValue : 0;
                savedScrollValue = -1;
            }
            if (createPreviewSW && files != null && files.Count > 0)
            {
                // Queued for the background preview thread; this call does not wait.
                CreatePreviewDataByTargetList(DisplayFile.NewFileList(files));
            }
            UpdatePageExpression();
            RequestRedraw();
            return true;
        }

        /// <summary>文書を１つ追加する(別スレッドから順に呼ばれる)</summary>
        public void AddFiles(string file)
        {
            // Runs on the caller's thread; only the list change is locked. Resetting bindObject
            // makes the bound book include the new document.
            DSXObject obj = new DSXObject(file);
            obj.Owner = this;
            lock (objects)
            {
                objects.Add(obj);
                bindObject = null;
            }
            RequestRedraw();
        }

        /// <summary>表示中の文書とファイルの一覧が違うか</summary>
        public bool IsDifferent(List<DisplayFile> files)
        {
            lock (objects)
            {
                // The comparison is order-sensitive and by exact path, so a reordered list or a
                // merged diff object counts as different.
                if (files.Count != objects.Count)
                {
                    return true;
                }
                for (int i = 0; i < files.Count; i++)
                {
                    if (files[i].filePath != objects[i].Target)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>文書をすべて外す</summary>
        public void ClearObjects()
        {
            lock (objects)
            {
                objects.Clear();
                bindObject = null;
                selectedObject = null;
                zoomObject = null;
            }
            RequestRedraw();
        }

        /// <summary>
        /// 文書を選択する(表示中に無ければその文書を作る)。target が null なら選択を外す。
        /// 拡大する (zoomUp) ときフォルダは null を返す (フォルダへはダブルクリックで移る)。
        /// </summary>
        public DSXObject SelectObject(string target, bool zoomUp)
        {
            // Clears the selection without repainting.
            if (target == null)
            {
                selectedObject = null;
                return null;
            }
            lock (objects)
            {
                DSXObject obj = objects.Find(delegate(DSXObject o) { return o.Target == target; });
                if (obj == null)
                {
                    // A path not yet shown becomes a new object, but it joins the list only when
                    // it is zoomed and is not a folder; otherwise it is selected without being
                    // listed.
                    obj = new DSXObject(target);
                    obj.Owner = this;
                    if (zoomUp && !obj.IsDirectory())
                    {
                        objects.Add(obj);
                    }
                }
                selectedObject = obj;
                return (zoomUp && obj.IsDirectory()) ? null : obj;
            }
        }

        public DSXObject getSelectedObject()
        {
            return selectedObject;
        }

        public void setSelectedObject(DSXObject obj)
        {
            selectedObject = obj;
            RequestRedraw();
        }

        public DSXObject getZoomObject()
        {
            return zoomObject;
        }

        /// <summary>
        /// ファイルを集める。サブフォルダを含めないときはフォルダも文書として並べる。addFileFunc があれば見つけるたびに渡す。
        /// </summary>
        public void GetFolderFiles(List<string> files, string folder, bool subFolderSW, int maxFiles, Action<string> addFileFunc)
        {
            // Clears any earlier cancel before the recursive walk starts.
            cancelGetFolderFiles = false;
            CollectFiles(files, folder, subFolderSW, maxFiles, addFileFunc);
        }

        private void CollectFiles(List<string> files, string folder, bool subFolderSW, int maxFiles, Action<string> addFileFunc)
        {
            // Names are sorted case-insensitively in each folder. Without recursion the subfolders
            // come first as entries of their own; with recursion a folder's files are added before
            // its subfolders are walked, depth first.
            string[] dirs = Directory.GetDirectories(folder);
            string[] names = Directory.GetFiles(folder);
            Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            List<string> found = new List<string>();
            if (!subFolderSW)
            {
                found.AddRange(dirs);
            }
            foreach (string name in names)
            {
                if (visibleNotSupportedFile || Preview.IsSupportedFile(name))
                {
                    // This check opens a Preview for every candidate file when only files with
                    // preview data are to be shown.
                    if (!ShowPreviewFilesOnlySW || new Preview(name).ExistPreview(Preview.PreviewFileType.PFT_Data))
                    {
                        found.Add(name);
                    }
                }
            }
            foreach (string path in found)
            {
                // Names starting with a dot are skipped. Once maxFiles is reached or a cancel
                // arrives, later entries are passed over without being added.
                if (cancelGetFolderFiles || files.Count >= maxFiles || Path.GetFileName(path).StartsWith("."))
                {
                    continue;
                }
                files.Add(path);
                if (addFileFunc != null)
                {
                    addFileFunc(path);
                }
            }
            if (subFolderSW)
            {
                foreach (string dir in dirs)
                {
                    if (!cancelGetFolderFiles && files.Count < maxFiles && !Path.GetFileName(dir).StartsWith("."))
                    {
                        CollectFiles(files, dir, true, maxFiles, addFileFunc);
                    }
                }
            }
        }

        public void CancelGetFolderFiles()
        {
            cancelGetFolderFiles = true;
        }

        /// <summary>
        /// ビュアーの読み込みが休止中か。ページは描画のたびに読むので、読み込みのスレッドは無く、常に休止中。
        /// </summary>
        public static bool GetThreadSleepFlag()
        {
            return true;
        }

        /// <summary>処理できないファイルも表示するか</summary>
        public void SetIsVisibleNotSupportedFile(bool sw)
        {
            visibleNotSupportedFile = sw;
        }

        /// <summary>フォルダのフルパス(フォルダでなければ、検索ノードの文字列などはそのまま返す)</summary>
        public static string GetFullPath(string path)
        {
            if (path == null)
            {
                return null;
            }
            // Names of search or mail nodes starting with these prefixes come back unchanged, as
            // does any path that is not a real folder. A real folder comes back absolute with the
            // trailing separator trimmed, e.g. "C:\Docs\" becomes "C:\Docs".
            if (path.StartsWith("Outlook") || path.StartsWith("Notes"))
            {
                return path;
            }
            if (!IsFolder(path))
            {
                return path;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath == Path.GetPathRoot(fullPath) ? fullPath : fullPath.TrimEnd(Path.DirectorySeparatorChar);    // ルート("/"、"C:\")は区切り文字を残す
        }

        /// <summary>実際のフォルダか(お気に入りなどのノード名は作業フォルダに同名のフォルダがあってもフォルダではない)</summary>
        private static bool IsFolder(string path)
        {
            return Path.IsPathRooted(path) && Directory.Exists(path);
        }

        /// <summary>このプロセスの一時フォルダ(区切り文字で終わる)</summary>
        public static string GetTempPath()
        {
            // Built from the system temp folder, a LeafThrough folder and the process id; the
            // folder is not created here.
            return Path.Combine(Path.Combine(Path.GetTempPath(), "LeafThrough"), Process.GetCurrentProcess().Id.ToString()) + Path.DirectorySeparatorChar;
        }

        private DSXObject MakeDiffObject(DSXObject a, DSXObject b)
        {
            // In review mode the second document becomes the left page.
            if (makeDiffDisplayListMode == MakeDiffDisplayListMode.REVIEW_REVISION)
            {
                DSXObject t = a; a = b; b = t;
            }
            int na = a.GetTotalPageNum(), nb = b.GetTotalPageNum();
            List<DSXImage> list = new List<DSXImage>();
            // Even indices hold pages of a and odd indices pages of b, so DrawPage diffs each odd
            // page against the one before it. A shorter document repeats its last page: with 3 and
            // 5 pages, step 3 pairs a page 3 with b page 4.
            for (int i = 0; i < Math.Max(na, nb); i++)
            {
                list.Add(new DSXImage { FilePath = a.Target, PageNum = Math.Max(1, Math.Min(i + 1, na)) });
                list.Add(new DSXImage { FilePath = b.Target, PageNum = Math.Max(1, Math.Min(i + 1, nb)) });
            }
            // The merged object has no path, only a display name "a ⇔ b".
            DSXObject diff = new DSXObject(null, Path.GetFileName(a.Target) + " ⇔ " + Path.GetFileName(b.Target), list);
            diff.IsDiff = true;
            return diff;
        }

        #endregion

        #region 表示の設定

        /// <summary>
        /// Each of these three methods stores the mode, refreshes NowPageExpression and repaints.
        /// </summary>
        public void CompleteOpenPage()
        {
            openPageMode = OpenPageMode.Complete;
            UpdatePageExpression();
            RequestRedraw();
        }

        public void UnCompleteOpenPage()
        {
            openPageMode = OpenPageMode.Uncomplete;
            UpdatePageExpression();
            RequestRedraw();
        }

        public void SingleOpenPage()
        {
            openPageMode = OpenPageMode.Single;
            UpdatePageExpression();
            RequestRedraw();
        }

        public OpenPageMode GetOpenPageMode()
        {
            return openPageMode;
        }

        /// <summary>綴じ方向(左綴じ/右綴じ)</summary>
        public void SetDocumentStitch(DSXDispParamsDir dir)
        {
            documentStitch = dir;
            RequestRedraw();
        }

        public DSXDispParamsDir GetDocumentStitch()
        {
            return documentStitch;
        }

        public bool getIsLoupeSW()
        {
            return loupeSW;
        }

        public void setIsLoupeSW(bool sw)
        {
            loupeSW = sw;
            RequestRedraw();
        }

        public bool getIsZoomNaviSW()
        {
            return zoomNaviSW;
        }

        public void setIsZoomNaviSW(bool sw)
        {
            zoomNaviSW = sw;
            RequestRedraw();
        }

        public void Loupe_Click(object sender, EventArgs e)
        {
            setIsLoupeSW(!loupeSW);
        }

        public void zoomNavi_Click(object sender, EventArgs e)
        {
            setIsZoomNaviSW(!zoomNaviSW);
        }

        public Point getRightClickPoint()
        {
            return rightClickPoint;
        }

        public void SetZoomUpObjectHandler(ZoomUpObjectHandler handler)
        {
            zoomUpObjectHandler = handler;
        }

        public void SetCallbackAfterZoomDownObject(CallbackAfterZoomDownObject callback)
        {
            callbackAfterZoomDownObject = callback;
        }

        /// <summary>いま画面に出ているもの(リスト表示など)を拡大表示の背景にする</summary>
        public void SetZoomObjectBkgndFromScreen(DSXObject obj)
        {
            try
            {
                // Captures whatever is on screen over the control's area, at least 1×1. On any
                // failure the zoom view is drawn without a background.
                Bitmap bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(PointToScreen(Point.Empty), Point.Empty, bmp.Size);
                }
                zoomBkgnd = bmp;
            }
            catch (Exception)
            {
                zoomBkgnd = null;
            }
        }

        /// <summary>ページを描き直す(redraw ならページのキャッシュも読み直す)</summary>
        public void DrawObjectsToMemory(bool redraw)
        {
            if (redraw)
            {
                // The page cache is static, so clearing it also affects other instances of this
                // control.
                DSXObject.ClearCache();
                diffCache.Clear();
            }
            RequestRedraw();
        }

        /// <summary>更新の後でスクロール位置を戻すため、いまの位置を覚える</summary>
        public void SaveScrollValueForThreadPreviewReader()
        {
            savedScrollValue = scrollY;
        }

        public void EndProcess()
        {
            // Stops auto-flip, cancels a running folder walk and closes PDF access.
            autoFlipTimer.Stop();
            cancelGetFolderFiles = true;
            PDFAccessControl.Close();
        }

        #endregion

        #region 拡大・縮小

        /// <summary>文書を拡大表示する(page が 1 以上ならそのページを開く)</summary>
        public void ZoomUpObject(DSXObject obj, int page)
        {
            if (obj == null)
            {
                return;
            }
            // page is 1-based; 0 or less keeps the document's current page.
            if (page > 0)
            {
                obj.FlipPage = page - 1;
            }
            obj.Owner = this;
            zoomObject = obj;
            selectedObject = obj;
            // Zoom always starts at fit size with no pan.
            zoomScale = 0;
            zoomOffset = Point.Empty;
            UpdatePageExpression();
            RequestRedraw();
        }

        public void ZoomDownObject()
        {
            ZoomDownObject(null);
        }

        private void ZoomDownObject(MouseEventArgs e)
        {
            zoomObject = null;
            zoomBkgnd = null;
            UpdatePageExpression();
            RequestRedraw();
            if (callbackAfterZoomDownObject != null)
            {
                // The callback fires once: it is cleared before being called, so it can register
                // itself again.
                CallbackAfterZoomDownObject callback = callbackAfterZoomDownObject;
                callbackAfterZoomDownObject = null;
                callback(e);
            }
        }

        /// <summary>拡大率を掛ける(拡大表示中はその文書、それ以外は一覧の大きさ)</summary>
        public void AddScale(double scale)
        {
            if (zoomObject != null)
            {
                // Starting from fit, the last fit scale is the base: fit 0.4 times 1.25 gives 0.5.
                // The result stays between 0.05 and 8.0.
                zoomScale = Math.Max(0.05, Math.Min(8.0, (zoomScale > 0 ? zoomScale : lastFitScale) * scale));
            }
            else
            {
                thumbScale = Math.Max(0.3, Math.Min(5.0, thumbScale * scale));
            }
            RequestRedraw();
        }

        /// <summary>等倍(96dpi)</summary>
        public void Zoom100()
        {
            if (zoomObject != null)
            {
                zoomScale = 1.0;
            }
            else
            {
                thumbScale = 1.0;
            }
            RequestRedraw();
        }

        /// <summary>全体表示</summary>
        public void ZoomAllPage()
        {
            // Returns to fit and centre; in the list view it also resets the thumbnail size.
            zoomScale = 0;
            zoomOffset = Point.Empty;
            if (zoomObject == null)
            {
                thumbScale = 1.0;
            }
            RequestRedraw();
        }

        #endregion

        #region ページめくり

        public void Flip1Page(FlipAction action)
        {
            bool toRight = action == FlipAction.ONE_RIGHT || action == FlipAction.TEN_RIGHT || action == FlipAction.TO_RIGHT_END;
            // Moving right is forward under left stitching and backward under right stitching.
            // ONE_RIGHT with DSCPARAM_DIR_LEFT gives toRight true and forward true; with
            // DSCPARAM_DIR_RIGHT it gives forward false.
            bool forward = toRight == (documentStitch != DSXDispParamsDir.DSCPARAM_DIR_RIGHT);
            int count = action == FlipAction.ONE_LEFT || action == FlipAction.ONE_RIGHT ? 1
                : action == FlipAction.TEN_LEFT || action == FlipAction.TEN_RIGHT ? 10 : int.MaxValue;
            foreach (DSXObject obj in FlipTargets())
            {
                // Stops as soon as Step cannot move, so int.MaxValue steps simply run to the first
                // or last spread. In the list view every visible document is flipped.
                for (int i = 0; i < count && Step(obj, forward); i++)
                {
                }
            }
            UpdatePageExpression();
            RequestRedraw();
        }

        /// <summary>ページ page(1～)を開く(JumpPageSlider から)</summary>
        internal void FlipToPage(DSXObject obj, int page)
        {
            // Clamped to the document's pages, then aligned to the start of its spread: page 0
            // gives FlipPage 0, and a page past the end gives the last page.
            obj.FlipPage = Math.Max(0, Math.Min(page - 1, obj.GetTotalPageNum() - 1));
            Normalize(obj);
            UpdatePageExpression();
            RequestRedraw();
        }

        public void ToggleAutoFlipSW()
        {
            autoFlipSW = !autoFlipSW;
            autoFlipTimer.Enabled = autoFlipSW;
        }

        public bool GetToggleAutoFlipSW()
        {
            return autoFlipSW;
        }

        /// <summary>自動めくりの速さ(40 最速 ～ 5 最低速)</summary>
        public void SetFlipSpeed(int speed)
        {
            // Interval in milliseconds is 10000 / speed with a floor of 50: speed 40 gives 250,
            // speed 5 gives 2000, and 0 is treated as 1.
            autoFlipTimer.Interval = Math.Max(50, 10000 / Math.Max(1, speed));
        }

        /// <summary>自動めくり: １見開き進め、最後まで来たら最初に戻る</summary>
        private void AutoFlip()
        {
            foreach (DSXObject obj in FlipTargets())
            {
                // A document that cannot advance goes back to its first page.
                if (!Step(obj, true))
                {
                    obj.FlipPage = 0;
                }
            }
            UpdatePageExpression();
            Invalidate();
        }

        /// <summary>検索語のあるページへ移る</summary>
        public void FlipToSearchedPage(FlipToSearchEnum direction)
        {
            // Uses the zoomed document, or else the selected one.
            DSXObject obj = zoomObject ?? selectedObject;
            if (obj != null && FlipToHit(obj, direction))
            {
                UpdatePageExpression();
                RequestRedraw();
            }
        }

        private bool FlipToHit(DSXObject obj, FlipToSearchEnum direction)
        {
            if (string.IsNullOrEmpty(highLightingText))
            {
                return false;
            }
            int total = obj.GetTotalPageNum(), min, max;
            obj.GetSpreadRange(out min, out max);
            for (int n = 0; n < total; n++)
            {
                // With 10 pages and the spread 4-5 (min 4, max 5), Next tries 6 to 9, Prev tries 3
                // to 0, and AnyWhere tries 4 to 9 and then 0 to 3. A page outside 0..total-1 ends
                // the scan.
                int i = direction == FlipToSearchEnum.Next ? max + 1 + n
                    : direction == FlipToSearchEnum.Prev ? min - 1 - n
                    : (Math.Max(min, 0) + n) % total;
                if (i < 0 || i >= total)
                {
                    break;
                }
                // The first page with at least one hit rectangle wins, and FlipPage is aligned to
                // the start of its spread.
                if (obj.HitRects(i, highLightingText).Count > 0)
                {
                    obj.FlipPage = i;
                    Normalize(obj);
                    return true;
                }
            }
            return false;
        }

        private List<DSXObject> FlipTargets()
        {
            if (zoomObject != null)
            {
                return new List<DSXObject> { zoomObject };
            }
            return VisibleObjects();
        }

        /// <summary>見開きを１つ進める/戻す(動けなければ false)</summary>
        private static bool Step(DSXObject obj, bool forward)
        {
            int min, max;
            obj.GetSpreadRange(out min, out max);
            if (forward)
            {
                // max < 0 means there is no spread, e.g. a document with no pages.
                if (max < 0 || max + 1 >= obj.GetTotalPageNum())
                {
                    return false;
                }
                // Jumps to the page just past the current spread (or just before it when going
                // back); Normalize then aligns FlipPage to the spread that page belongs to.
                obj.FlipPage = max + 1;
            }
            else
            {
                if (min <= 0)
                {
                    return false;
                }
                obj.FlipPage = min - 1;
            }
            Normalize(obj);
            return true;
        }

        /// <summary>FlipPage を見開きの先頭ページにそろえる</summary>
        private static void Normalize(DSXObject obj)
        {
            int min, max;
            obj.GetSpreadRange(out min, out max);
            // When there is no spread (min < 0), FlipPage is left as it is.
            if (min >= 0)
            {
                obj.FlipPage = min;
            }
        }

        /// <summary>表示中のページ("3-4" や "1")</summary>
        public string GetPageExpression(DSXObject obj)
        {
            int min, max;
            obj.GetSpreadRange(out min, out max);
            if (min < 0)
            {
                return "";
            }
            // The zero-based range becomes 1-based: min 2 and max 3 give "3-4"; a single page 2
            // gives "3".
            return min == max ? (min + 1).ToString() : (min + 1) + "-" + (max + 1);
        }

        /// <summary>ページボタンの文字("3-4 / 10")</summary>
        public string GetPageExpressionString(DSXObject obj)
        {
            string page = GetPageExpression(obj);
            // An empty expression stays empty; otherwise the total is appended, e.g. "3-4 / 10".
            return page.Length == 0 ? "" : page + " / " + obj.GetTotalPageNum();
        }

        private void UpdatePageExpression()
        {
            DSXObject obj = zoomObject ?? selectedObject;
            NowPageExpression = obj == null ? null : GetPageExpression(obj);
        }

        #endregion

        #region 付箋・クリッカブルマップ・比較・印刷

        /// <summary>拡大表示中の文書の、点 point のページに付箋を貼り、文字を入力させる</summary>
        public void AddSticky(Point point)
        {
            DSXObject obj = zoomObject;
            if (obj == null)
            {
                return;
            }
            // Sticky notes work only in zoom view and only on a page of the shown spread;
            // LeftIndex and RightIndex come from the last layout.
            DSXObject.InsidePosition pos = obj.IsInside(point);
            if (pos == DSXObject.InsidePosition.Out)
            {
                return;
            }
            Rectangle r = pos == DSXObject.InsidePosition.LEFT ? obj.LeftRect : obj.RightRect;
            Sticky sticky = new Sticky
            {
                Page = pos == DSXObject.InsidePosition.LEFT ? obj.LeftIndex : obj.RightIndex,
                At = new PointF((point.X - r.X) / (float)r.Width, (point.Y - r.Y) / (float)r.Height)
            };
            // The note is added before its text is typed; the text is copied in when the editor
            // loses focus.
            obj.Stickies.Add(sticky);
            // Only one editor is kept; an earlier one is disposed before the next is created.
            if (stickyEditor != null)
            {
                stickyEditor.Dispose();
            }
            stickyEditor = new TextBox { Multiline = true, BackColor = Color.LightYellow, Bounds = new Rectangle(point, new Size(140, 80)) };
            TextBox editor = stickyEditor;
            editor.Leave += delegate
            {
                sticky.Text = editor.Text;
                Controls.Remove(editor);
                Invalidate();
            };
            Controls.Add(editor);
            editor.Focus();
            Invalidate();
        }

        /// <summary>クリッカブルマップを加える</summary>
        public void AddClickableMap(ClickableMap map, string path = null)
        {
            if (map == null)
            {
                return;
            }
            // Locked because paint and the link tests read the maps.
            lock (clickableMaps)
            {
                clickableMaps.Add(map);
            }
            RequestRedraw();
        }

        /// <summary>ページ上のリンク(画面上の位置と共に)</summary>
        private List<KeyValuePair<Rectangle, ClickableMap.Link>> LinksOn(DSXImage page, Rectangle pageRect)
        {
            List<KeyValuePair<Rectangle, ClickableMap.Link>> links = new List<KeyValuePair<Rectangle, ClickableMap.Link>>();
            lock (clickableMaps)
            {
                foreach (ClickableMap map in clickableMaps)
                {
                    foreach (ClickableMap.Link link in map.Links)
                    {
                        // Links match by page number and by file name without folder, compared
                        // case-insensitively, so files of the same name in different folders share
                        // links.
                        if (link.Page == page.PageNum && string.Compare(Path.GetFileName(link.Target), Path.GetFileName(page.FilePath), true) == 0)
                        {
                            links.Add(new KeyValuePair<Rectangle, ClickableMap.Link>(ToScreen(link.Area, pageRect), link));
                        }
                    }
                }
            }
            return links;
        }

        /// <summary>点にあるリンク(無ければ null)</summary>
        private ClickableMap.Link LinkAt(DSXObject obj, Point p)
        {
            // Returns the first link that contains the point, going through the pages in PageRects
            // order and then through the maps in the order they were added.
            foreach (KeyValuePair<int, Rectangle> page in PageRects(obj))
            {
                foreach (KeyValuePair<Rectangle, ClickableMap.Link> link in LinksOn(obj.PageAt(page.Key), page.Value))
                {
                    if (link.Key.Contains(p))
                    {
                        return link.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>リンクを開く: "#n" は同じ文書の n ページ、URL はブラウザ、文書はその文書の拡大表示</summary>
        private void FollowLink(DSXObject obj, ClickableMap.Link link)
        {
            int page;
            // "#12" zooms this document and opens page 12.
            if (link.Url.StartsWith("#") && int.TryParse(link.Url.Substring(1), out page))
            {
                ZoomUpObject(obj, 0);
                FlipToPage(obj, page);
            }
            else if (link.Url.StartsWith("http://") || link.Url.StartsWith("https://"))
            {
                try
                {
                    // Hands the URL to the shell; a failure is ignored and the flag stays unset.
                    Process.Start(link.Url);
                    RequestReActivateMainWindow = true;
                }
                catch (Exception)
                {
                }
            }
            else
            {
                DSXObject target;
                lock (objects)
                {
                    // Looks first among the shown documents, by full path or by file name alone.
                    target = objects.Find(delegate(DSXObject o) { return o.Target != null && (o.Target == link.Url || Path.GetFileName(o.Target) == link.Url); });
                }
                if (target == null && File.Exists(link.Url))
                {
                    target = SelectObject(link.Url, true);
                }
                // ZoomUpObject ignores null, so a link to an unknown file does nothing.
                ZoomUpObject(target, 0);
            }
        }

        /// <summary>拡大表示中のドラッグした範囲にリンクを作る</summary>
        private void AddLinkByDrag(Rectangle dragged)
        {
            DSXObject obj = zoomObject;
            foreach (KeyValuePair<int, Rectangle> page in PageRects(obj))
            {
                // Only the page under the mouse-down point gets the link.
                if (!page.Value.Contains(mouseDownPoint))
                {
                    continue;
                }
                string url = Microsoft.VisualBasic.Interaction.InputBox("リンク先 (#ページ番号 / 文書のパス / URL)", "LeafThrough", "", -1, -1);
                // An empty answer, which is also what a cancelled InputBox returns, creates
                // nothing.
                if (url.Length == 0)
                {
                    return;
                }
                Rectangle r = Rectangle.Intersect(dragged, page.Value);
                DSXImage p = obj.PageAt(page.Key);
                ClickableMap map;
                lock (clickableMaps)
                {
                    // New links go into the first map that has a file path, or into a new map
                    // added to the list.
                    map = clickableMaps.Find(delegate(ClickableMap m) { return m.FilePath != null; });
                    if (map == null)
                    {
                        map = new ClickableMap();
                        clickableMaps.Add(map);
                    }
                }
                // The area is clipped to the page and stored as fractions of the page: page
                // (100,50,200,300) and clipped drag (150,110,40,30) give (0.25,0.2,0.2,0.1).
                // Target keeps only the file name, matching the test in LinksOn.
                map.Links.Add(new ClickableMap.Link
                {
                    Target = Path.GetFileName(p.FilePath),
                    Page = p.PageNum,
                    Area = new RectangleF((r.X - page.Value.X) / (float)page.Value.Width, (r.Y - page.Value.Y) / (float)page.Value.Height,
                        r.Width / (float)page.Value.Width, r.Height / (float)page.Value.Height),
                    Url = url
                });
                map.Save();
                Invalidate();
                return;
            }
        }

        /// <summary>
        /// 比較: image の画像のうち other と違う画素を赤く塗る(両方とも PNG)。image.Memory を書き換える。
        /// </summary>
        public static void DiffImage(DSXImageMemory image, DSXImageMemory other)
        {
            if (image == null || other == null || image.Memory == null || other.Memory == null)
            {
                return;
            }
            // The PNG bytes are decoded, marked, and encoded again to PNG in place of
            // image.Memory.
            using (Bitmap a = new Bitmap(new Bitmap(new MemoryStream(image.Memory))))
            using (Bitmap b = new Bitmap(new MemoryStream(other.Memory)))
            {
                MarkDifferences(a, b);
                image.Memory = DSXObject.ToPng(a);
            }
        }

        /// <summary>image のうち other と違う画素を赤くする(重なる範囲)。違う画素の数を返す。</summary>
        internal static int MarkDifferences(Bitmap image, Bitmap other)
        {
            // Only the overlapping w×h area is compared. LockBits gives 32-bit ARGB pixels, and
            // each row is Stride/4 ints long.
            int w = Math.Min(image.Width, other.Width), h = Math.Min(image.Height, other.Height), count = 0;
            Rectangle r = new Rectangle(0, 0, w, h);
            BitmapData da = image.LockBits(r, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            BitmapData db = other.LockBits(r, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] pa = new int[da.Stride / 4 * h], pb = new int[db.Stride / 4 * h];
            Marshal.Copy(da.Scan0, pa, 0, pa.Length);
            Marshal.Copy(db.Scan0, pb, 0, pb.Length);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int ca = pa[y * da.Stride / 4 + x], cb = pb[y * db.Stride / 4 + x];
                    // The distance is the sum of the absolute RGB differences, with alpha ignored.
                    // (200,200,200) against (180,190,200) gives 30 and is kept; against
                    // (150,200,200) it gives 50 and turns red.
                    int d = Math.Abs(((ca >> 16) & 0xFF) - ((cb >> 16) & 0xFF)) + Math.Abs(((ca >> 8) & 0xFF) - ((cb >> 8) & 0xFF)) + Math.Abs((ca & 0xFF) - (cb & 0xFF));
                    if (d > 48)
                    {
                        pa[y * da.Stride / 4 + x] = unchecked((int)0xFFFF0000);
                        count++;
                    }
                }
            }
            // Only image's pixels are written back; other is read only.
            Marshal.Copy(pa, 0, da.Scan0, pa.Length);
            image.UnlockBits(da);
            other.UnlockBits(db);
            return count;
        }

        public bool getIsPrintingFlag()
        {
            return printingFlag;
        }

        /// <summary>選択中(拡大表示中)の文書の全ページを印刷する(印刷プレビューから)</summary>
        public void Print_Click(object sender, EventArgs e)
        {
            DSXObject obj = zoomObject ?? selectedObject;
            if (obj == null || !obj.IsPrintable())
            {
                return;
            }
            int next = 0;
            using (PrintDocument doc = new PrintDocument())
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                doc.DocumentName = obj.DisplayName ?? Path.GetFileName(obj.Target);
                // A preview dialog may render the document more than once, so the page counter is
                // reset at each start.
                doc.BeginPrint += delegate { next = 0; };
                doc.PrintPage += delegate(object s, PrintPageEventArgs pe)
                {
                    DSXImage page = obj.PageAt(next);
                    Size size = DSXObject.PageSizeOf(page);
                    Rectangle m = pe.MarginBounds;
                    // The page is scaled to fit the margins and keep its aspect. Margins 650×900
                    // and a 1000×1400 page give scale min(0.65, 0.643), so the page is drawn
                    // 643×900.
                    double scale = Math.Min(m.Width / (double)size.Width, m.Height / (double)size.Height);
                    Rectangle r = new Rectangle(m.X, m.Y, (int)(size.Width * scale), (int)(size.Height * scale));
                    // Rendered at twice the target size before being drawn into it.
                    using (Bitmap bmp = DSXObject.RenderPage(page, r.Width * 2, r.Height * 2))
                    {
                        pe.Graphics.DrawImage(bmp, r);
                    }
                    next++;
                    pe.HasMorePages = next < obj.GetTotalPageNum();
                };
                dialog.Document = doc;
                // True only while the preview dialog is open.
                printingFlag = true;
                try
                {
                    dialog.ShowDialog(FindForm());
                }
                finally
                {
                    printingFlag = false;
                }
            }
        }

        #endregion

        #region ドラッグ＆ドロップ

        /// <summary>選択中の文書をドラッグする</summary>
        public void DoDragDrop(MouseEventArgs e)
        {
            DSXObject obj = selectedObject;
            if (!DragAndDropSw || obj == null || obj.Target == null || !obj.IsExist())
            {
                return;
            }
            // The drag is modal, so ownDrag is true for the whole drag and this control's drop
            // handlers refuse it.
            ownDrag = true;
            try
            {
                // Calls the inherited DoDragDrop overload with the file path.
                DoDragDrop(new DataObject(DataFormats.FileDrop, new string[] { obj.Target }), DragDropEffects.Copy | DragDropEffects.Link);
            }
            finally
            {
                ownDrag = false;
            }
        }

        /// <summary>
        /// ファイルのドロップ: 表示中のフォルダが実際のフォルダならそこへコピーして表示に加え、
        /// お気に入りなどのフォルダなら addBookmarkFunc で登録する。
        /// </summary>
        public void FastMultiViewerControl_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (ownDrag || files == null || lastSetFolderFiles == null)
            {
                return;
            }
            string folder = lastSetFolderFiles;
            foreach (string file in files)
            {
                // A virtual folder (not a real rooted folder) registers each dropped item through
                // addBookmarkFunc.
                if (!IsFolder(folder))
                {
                    if (addBookmarkFunc != null)
                    {
                        addBookmarkFunc(folder, file);
                    }
                }
                else if (File.Exists(file) && string.Compare(Path.GetDirectoryName(Path.GetFullPath(file)), GetFullPath(folder), true) != 0)
                {
                    string dest = Path.Combine(folder, Path.GetFileName(file));
                    if (!File.Exists(dest))
                    {
                        File.Copy(file, dest);
                        AddFiles(dest);
                    }
                }
            }
        }

        public void FastMultiViewerControl_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered only for file drops that come from outside this control.
            e.Effect = !ownDrag && e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public void FastMultiViewerControl_DragOver(object sender, DragEventArgs e)
        {
            FastMultiViewerControl_DragEnter(sender, e);
        }

        public void FastMultiViewerControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
            }
        }

        public void FastMultiViewerControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = true;
        }

        #endregion

        #region 配置と描画

        /// <summary>
        /// Width left for pages once the visible scroll bar is subtracted.
        /// </summary>
        private int ViewWidth { get { return ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0); } }
        private int ViewHeight { get { return ClientSize.Height; } }

        private void RequestRedraw()
        {
            // From another thread the repaint is posted to the UI thread; before the handle exists
            // nothing happens.
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Invalidate));
            }
            else if (IsHandleCreated)
            {
                Invalidate();
            }
        }

        /// <summary>一覧に並べる文書(並列めくりではすべての文書を綴じた１冊)</summary>
        private List<DSXObject> VisibleObjects()
        {
            lock (objects)
            {
                // Every mode except BIND_UP shows a copy of the document list.
                if (dispMode != DisplayMode.BIND_UP)
                {
                    return new List<DSXObject>(objects);
                }
                if (bindObject == null)
                {
                    List<DSXImage> pages = new List<DSXImage>();
                    foreach (DSXObject obj in objects)
                    {
                        if (!obj.IsDirectory())
                        {
                            for (int i = 0; i < obj.GetTotalPageNum(); i++)
                            {
                                pages.Add(obj.PageAt(i));
                            }
                        }
                    }
                    // The book is named after the last folder segment, e.g. "C:\Docs\" gives
                    // "Docs".
                    bindObject = new DSXObject(null, lastSetFolderFiles == null ? "" : Path.GetFileName(lastSetFolderFiles.TrimEnd(Path.DirectorySeparatorChar)), pages);
                    bindObject.Owner = this;
                }
                return NonEmpty(bindObject);
            }
        }

        private static List<DSXObject> NonEmpty(DSXObject obj)
        {
            // An empty book gives an empty list, so nothing is drawn or flipped.
            return obj.GetTotalPageNum() > 0 ? new List<DSXObject> { obj } : new List<DSXObject>();
        }

        /// <summary>見開きの左右ページを、高さ pageHeight で x, y から並べる</summary>
        private void PlaceSpread(DSXObject obj, int x, int y, int maxWidth, int pageHeight)
        {
            int l, r;
            // l and r are page indices, with -1 for an empty side.
            obj.GetSpread(out l, out r);
            int wl = l < 0 ? 0 : PageWidthFor(obj, l, pageHeight);
            int wr = r < 0 ? 0 : PageWidthFor(obj, r, pageHeight);
            // Too wide spreads are scaled down: height 300 with widths 210+210 in 300 px gives
            // height 300*300/420 = 214, and the widths are worked out again at that height.
            if (wl + wr > maxWidth)
            {
                pageHeight = Math.Max(1, pageHeight * maxWidth / (wl + wr));
                wl = l < 0 ? 0 : PageWidthFor(obj, l, pageHeight);
                wr = r < 0 ? 0 : PageWidthFor(obj, r, pageHeight);
            }
            // Centres the spread in maxWidth and records the rectangles that hit-testing and
            // drawing use.
            int x0 = x + (maxWidth - wl - wr) / 2;
            obj.LeftIndex = l;
            obj.RightIndex = r;
            obj.LeftRect = l < 0 ? Rectangle.Empty : new Rectangle(x0, y, wl, pageHeight);
            obj.RightRect = r < 0 ? Rectangle.Empty : new Rectangle(x0 + wl, y, wr, pageHeight);
            obj.Area = new Rectangle(x0, y, wl + wr, pageHeight);
        }

        private static int PageWidthFor(DSXObject obj, int index, int height)
        {
            Size s = DSXObject.PageSizeOf(obj.PageAt(index));
            // The aspect is kept and long avoids overflow; a 595×842 page at height 1000 is 706
            // wide, and sizes of 0 give at least 1.
            return Math.Max(1, (int)((long)height * s.Width / Math.Max(1, s.Height)));
        }

        /// <summary>配置する(拡大表示、一覧表示、並べて表示)</summary>
        private List<DSXObject> LayoutObjects()
        {
            List<DSXObject> list;
            int width = ViewWidth, height = ViewHeight;
            if (zoomObject != null)
            {
                DSXObject obj = zoomObject;
                int l, r;
                obj.GetSpread(out l, out r);
                Size sl = l < 0 ? Size.Empty : DSXObject.PageSizeOf(obj.PageAt(l));
                Size sr = r < 0 ? Size.Empty : DSXObject.PageSizeOf(obj.PageAt(r));
                int h = Math.Max(1, Math.Max(sl.Height, sr.Height));
                int w = Math.Max(1, sl.Width + sr.Width);
                // Fit leaves a 20 px margin around the spread. With ResizeMode Down and a fixed
                // zoom, the earlier fit scale is kept.
                lastFitScale = zoomScale > 0 && ResizeMode == ResizeModeEnum.Down ? lastFitScale : Math.Min((width - 20) / (double)w, (height - 20) / (double)h);
                double scale = zoomScale > 0 ? zoomScale : lastFitScale;
                int ph = Math.Max(1, (int)(h * scale));
                // A very large maximum width keeps PlaceSpread from shrinking the spread; it is
                // then moved to the centre of the view plus the pan offset.
                PlaceSpread(obj, 0, 0, int.MaxValue / 4, ph);
                Rectangle a = obj.Area;
                int dx = (width - a.Width) / 2 + zoomOffset.X - a.X, dy = (height - a.Height) / 2 + zoomOffset.Y;
                obj.Area.Offset(dx, dy);
                obj.LeftRect.Offset(dx, dy);
                obj.RightRect.Offset(dx, dy);
                // No list height in zoom view, so the scroll bar hides.
                contentHeight = 0;
                return new List<DSXObject> { obj };
            }
            list = VisibleObjects();
            int y = 8 - scrollY;
            if (dispMode == DisplayMode.TILE_UP)
            {
                // Each document gets a 20 px title row, then rows of thumbnails 110*thumbScale
                // high, wrapping when the next one would pass the right edge unless it is first in
                // its row.
                int th = (int)(110 * thumbScale);
                foreach (DSXObject obj in list)
                {
                    int x = 8, rowTop = y;
                    y += 20;
                    obj.TileRects.Clear();
                    for (int i = 0; i < obj.GetTotalPageNum(); i++)
                    {
                        int w = PageWidthFor(obj, i, th);
                        if (x + w > width - 8 && x > 8)
                        {
                            x = 8;
                            y += th + 8;
                        }
                        obj.TileRects.Add(new Rectangle(x, y, w, th));
                        x += w + 8;
                    }
                    y += (obj.GetTotalPageNum() > 0 || obj.IsDirectory() ? th : 0) + 16;
                    // A folder gets a small box under its title; a document's Area spans its whole
                    // block.
                    obj.Area = obj.IsDirectory() ? new Rectangle(8, rowTop + 20, th, th * 2 / 3) : new Rectangle(4, rowTop, width - 8, y - rowTop - 4);
                    obj.LeftRect = obj.RightRect = Rectangle.Empty;
                }
            }
            else
            {
                bool bound = dispMode == DisplayMode.BIND_UP;
                // The bound book gets almost the full height and width of one cell. Other modes
                // use cells 1.5 pages wide plus 24 px, with 40 px below for the name. At width
                // 1000 and scale 1: page height 150, cell 249, 3 columns.
                int ph = bound ? (int)((height - 60) * thumbScale) : (int)(150 * thumbScale);
                int cellW = bound ? Math.Max(ph, width - 16) : ph * 3 / 2 + 24, cellH = ph + 40;
                int cols = Math.Max(1, (width - 8) / cellW);
                for (int i = 0; i < list.Count; i++)
                {
                    DSXObject obj = list[i];
                    int x = 8 + (i % cols) * cellW, cy = y + (i / cols) * cellH;
                    if (obj.IsDirectory())
                    {
                        obj.Area = new Rectangle(x + cellW / 2 - ph * 3 / 8, cy + ph / 4, ph * 3 / 4, ph / 2);
                        obj.LeftRect = obj.RightRect = Rectangle.Empty;
                    }
                    else
                    {
                        PlaceSpread(obj, x, cy, cellW - 16, ph);
                    }
                }
                y += (list.Count + cols - 1) / cols * cellH;
            }
            // scrollY is added back so contentHeight does not depend on scrolling.
            contentHeight = y + scrollY;
            return list;
        }

        /// <summary>文書の、画面に出ているページ(番号と位置)</summary>
        private static List<KeyValuePair<int, Rectangle>> PageRects(DSXObject obj)
        {
            List<KeyValuePair<int, Rectangle>> rects = new List<KeyValuePair<int, Rectangle>>();
            if (obj == null)
            {
                return rects;
            }
            // Indices are zero-based. Spread rectangles come first; tile rectangles are used only
            // when both spread rectangles are empty.
            if (obj.LeftIndex >= 0 && !obj.LeftRect.IsEmpty)
            {
                rects.Add(new KeyValuePair<int, Rectangle>(obj.LeftIndex, obj.LeftRect));
            }
            if (obj.RightIndex >= 0 && !obj.RightRect.IsEmpty)
            {
                rects.Add(new KeyValuePair<int, Rectangle>(obj.RightIndex, obj.RightRect));
            }
            for (int i = 0; i < obj.TileRects.Count && obj.LeftRect.IsEmpty && obj.RightRect.IsEmpty; i++)
            {
                rects.Add(new KeyValuePair<int, Rectangle>(i, obj.TileRects[i]));
            }
            return rects;
        }

        private static Rectangle ToScreen(RectangleF rel, Rectangle page)
        {
            // Turns a fractional rectangle into pixels of the page rectangle, with at least 2 px
            // each way so tiny areas stay visible.
            return new Rectangle(page.X + (int)(rel.X * page.Width), page.Y + (int)(rel.Y * page.Height),
                Math.Max(2, (int)(rel.Width * page.Width)), Math.Max(2, (int)(rel.Height * page.Height)));
        }

        /// <summary>語の位置(ページに対する割合)に四角を描く</summary>
        internal static void DrawHitRects(Graphics g, List<RectangleF> rects, Rectangle page)
        {
            using (Brush b = new SolidBrush(Color.FromArgb(110, 255, 230, 0)))
            {
                foreach (RectangleF rel in rects)
                {
                    Rectangle r = ToScreen(rel, page);
                    g.FillRectangle(b, r);
                    g.DrawRectangle(Pens.DarkOrange, r);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The order matters: layout sets the rectangles used later by hit-testing, the scroll
            // bar follows the new content height, and the loupe and navigator are drawn last, over
            // the pages.
            g.Clear(BkgndColor != 0 ? Color.FromArgb(BkgndColorR, BkgndColorG, BkgndColorB) : BackColor);
            g.TranslateTransform(0, ShiftSetDIBitsToDevice);
            List<DSXObject> list = LayoutObjects();
            UpdateScrollBar();
            if (zoomObject != null && zoomBkgnd != null)
            {
                g.DrawImage(zoomBkgnd, 0, 0);
                using (Brush dim = new SolidBrush(Color.FromArgb(160, 0, 0, 0)))
                {
                    g.FillRectangle(dim, ClientRectangle);
                }
            }
            using (Font font = new Font(Font.FontFamily, 8.5f))
            {
                foreach (DSXObject obj in list)
                {
                    // Documents wholly out of view are skipped, with 20 px allowed for the name
                    // below.
                    if (obj.Area.Bottom + 20 < 0 || obj.Area.Top > ViewHeight)
                    {
                        continue;
                    }
                    DrawObject(g, obj, font);
                }
            }
            DrawLoupe(g);
            DrawZoomNavi(g);
        }

        private void DrawObject(Graphics g, DSXObject obj, Font font)
        {
            string name = obj.DisplayName ?? Path.GetFileName(obj.Target);
            if (obj.IsDirectory())
            {
                Rectangle a = obj.Area;
                g.FillRectangle(Brushes.Khaki, a);
                // A folder is drawn as a box with a tab on its upper left.
                g.FillRectangle(Brushes.Khaki, a.X, a.Y - a.Height / 5, a.Width / 3, a.Height / 5);
                g.DrawRectangle(Pens.DarkGoldenrod, a);
            }
            foreach (KeyValuePair<int, Rectangle> page in PageRects(obj))
            {
                DrawPage(g, obj, page.Key, page.Value);
            }
            if (obj == selectedObject && obj != zoomObject)
            {
                using (Pen pen = new Pen(Color.RoyalBlue, 3))
                {
                    g.DrawRectangle(pen, Rectangle.Inflate(obj.Area, 3, 3));
                }
            }
            if (obj != zoomObject)
            {
                // In the tile view the name sits above the block on the left; otherwise it is
                // centred under the spread in a 300 px box.
                Rectangle label = dispMode == DisplayMode.TILE_UP ? new Rectangle(obj.Area.X + 4, obj.Area.Y - (obj.IsDirectory() ? 20 : 0), ViewWidth - 16, 18)
                    : new Rectangle(obj.Area.X + obj.Area.Width / 2 - 150, obj.Area.Bottom + 4, 300, 18);
                StringFormat sf = new StringFormat { Alignment = dispMode == DisplayMode.TILE_UP ? StringAlignment.Near : StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
                g.DrawString(name, font, Brushes.Black, label, sf);
            }
        }

        private void DrawPage(Graphics g, DSXObject obj, int index, Rectangle rect)
        {
            DSXImage page = obj.PageAt(index);
            // Rendering is capped at 3000 px wide.
            int renderWidth = Math.Min(rect.Width, 3000);
            Bitmap bmp = DSXObject.PageImage(page, renderWidth);
            // In a diff object the odd indices hold the second document, which is compared against
            // the page before it.
            if (obj.IsDiff && index % 2 == 1)
            {
                bmp = DiffPage(obj, index, renderWidth, bmp);
            }
            g.DrawImage(bmp, rect);
            g.DrawRectangle(Pens.DimGray, rect);
            if (HighLightingTextSW && !string.IsNullOrEmpty(highLightingText))
            {
                DrawHitRects(g, obj.HitRects(index, highLightingText), rect);
            }
            if (clickableMapEnable || clickableMapEditEnable)
            {
                using (Pen pen = new Pen(Color.Blue, 2))
                {
                    foreach (KeyValuePair<Rectangle, ClickableMap.Link> link in LinksOn(page, rect))
                    {
                        g.DrawRectangle(pen, link.Key);
                    }
                }
            }
            foreach (Sticky sticky in obj.Stickies)
            {
                if (sticky.Page == index)
                {
                    // The note is sized by page width, at least 12×10, and placed at its stored
                    // fraction of the page.
                    Rectangle r = new Rectangle(rect.X + (int)(sticky.At.X * rect.Width), rect.Y + (int)(sticky.At.Y * rect.Height), Math.Max(12, rect.Width / 5), Math.Max(10, rect.Width / 8));
                    g.FillRectangle(Brushes.Yellow, r);
                    g.DrawRectangle(Pens.Goldenrod, r);
                    g.DrawString(sticky.Text, Font, Brushes.Black, r);
                }
            }
        }

        /// <summary>比較表示の右ページ: 左ページと違う画素を赤くした画像</summary>
        private Bitmap DiffPage(DSXObject obj, int index, int width, Bitmap right)
        {
            string key = obj.PageAt(index).FilePath + "|" + obj.PageAt(index).PageNum + "|" + obj.PageAt(index - 1).FilePath + "|" + obj.PageAt(index - 1).PageNum + "|" + width;
            lock (diffCache)
            {
                Bitmap diff;
                if (!diffCache.TryGetValue(key, out diff))
                {
                    // A copy is marked, so the bitmap returned by PageImage stays as it was. The
                    // cache keeps one entry per pair and width until it is cleared.
                    diff = new Bitmap(right);
                    MarkDifferences(diff, DSXObject.PageImage(obj.PageAt(index - 1), width));
                    diffCache[key] = diff;
                }
                return diff;
            }
        }

        /// <summary>ルーペ: マウスの下のページを３倍にして見せる(一覧表示のとき)</summary>
        private void DrawLoupe(Graphics g)
        {
            if (!loupeSW || zoomObject != null)
            {
                return;
            }
            Point m = MouseLastLocation;
            foreach (DSXObject obj in ObjectListForHit())
            {
                foreach (KeyValuePair<int, Rectangle> page in PageRects(obj))
                {
                    if (!page.Value.Contains(m))
                    {
                        continue;
                    }
                    const int size = 220, mag = 3;
                    Bitmap big = DSXObject.PageImage(obj.PageAt(page.Key), Math.Min(page.Value.Width * mag, 3000));
                    // k maps page pixels to pixels of the large image. A 200 px page rendered at
                    // 600 gives k 3, so a mouse 50 px into the page reads from source x 150-110 =
                    // 40.
                    float k = big.Width / (float)page.Value.Width;
                    RectangleF src = new RectangleF((m.X - page.Value.X) * k - size / 2, (m.Y - page.Value.Y) * k - size / 2, size, size);
                    Rectangle dst = new Rectangle(m.X - size / 2, m.Y - size / 2, size, size);
                    g.FillRectangle(Brushes.White, dst);
                    g.DrawImage(big, dst, src, GraphicsUnit.Pixel);
                    g.DrawRectangle(Pens.Black, dst);
                    return;
                }
            }
        }

        /// <summary>ズームナビ: 拡大表示中の見開きの縮図と、画面に見えている範囲</summary>
        private void DrawZoomNavi(Graphics g)
        {
            naviRect = Rectangle.Empty;
            DSXObject obj = zoomObject;
            if (!zoomNaviSW || obj == null || obj.Area.Width <= 0)
            {
                return;
            }
            // The navigator is 160 px wide: a 1600 px spread gives s 0.1, so an 800 px view shows
            // as an 80 px red frame.
            double s = 160.0 / obj.Area.Width;
            Size size = new Size(160, Math.Max(1, (int)(obj.Area.Height * s)));
            Point at = ZoomNaviPoint != Point.Empty ? ZoomNaviPoint : new Point(ViewWidth - size.Width - 10, ViewHeight - size.Height - 10);
            naviRect = new Rectangle(at, size);
            g.FillRectangle(Brushes.White, naviRect);
            foreach (KeyValuePair<int, Rectangle> page in PageRects(obj))
            {
                Rectangle r = new Rectangle(at.X + (int)((page.Value.X - obj.Area.X) * s), at.Y, (int)(page.Value.Width * s), size.Height);
                g.DrawImage(DSXObject.PageImage(obj.PageAt(page.Key), Math.Max(8, r.Width)), r);
            }
            g.DrawRectangle(Pens.Black, naviRect);
            // The view frame starts at -Area.X*s because the view's origin is that far from the
            // spread's left edge; it is clipped to the navigator.
            Rectangle view = new Rectangle(at.X + (int)(-obj.Area.X * s), at.Y + (int)(-obj.Area.Y * s), (int)(ViewWidth * s), (int)(ViewHeight * s));
            using (Pen pen = new Pen(Color.Red, 2))
            {
                g.DrawRectangle(pen, Rectangle.Intersect(view, naviRect));
            }
        }

        private void UpdateScrollBar()
        {
            bool need = zoomObject == null && contentHeight > ViewHeight;
            if (vScroll.Visible != need)
            {
                vScroll.Visible = need;
            }
            if (need)
            {
                // WinForms lets the user scroll only to Maximum - LargeChange + 1, which keeps the
                // bar close to contentHeight - ViewHeight. scrollY is clamped before it is
                // assigned so Value stays in range.
                vScroll.Maximum = contentHeight;
                vScroll.LargeChange = Math.Max(1, ViewHeight);
                vScroll.SmallChange = 40;
                scrollY = Math.Max(0, Math.Min(scrollY, contentHeight - ViewHeight));
                vScroll.Value = scrollY;
            }
            else
            {
                scrollY = 0;
            }
        }

        private List<DSXObject> ObjectListForHit()
        {
            // In zoom view only the zoomed document can be hit.
            return zoomObject != null ? new List<DSXObject> { zoomObject } : VisibleObjects();
        }

        /// <summary>点にある文書(無ければ null)</summary>
        private DSXObject HitObject(Point p)
        {
            foreach (DSXObject obj in ObjectListForHit())
            {
                // The first document in list order whose last laid-out Area contains the point.
                if (obj.Area.Contains(p))
                {
                    return obj;
                }
            }
            return null;
        }

        #endregion

        #region マウスとキー

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus lets the arrow keys reach OnKeyDown.
            Focus();
            mouseDownPoint = mousePrevPoint = e.Location;
            mouseDragging = false;
            DSXObject hit = HitObject(e.Location);
            // In zoom view, a press outside the document keeps the current selection.
            if (hit != null || zoomObject == null)
            {
                selectedObject = hit;
            }
            if (e.Button == MouseButtons.Right)
            {
                rightClickPoint = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MouseLastLocation = e.Location;
            // A move of more than 4 px with the left button counts as a drag. In zoom view it pans
            // by the movement since the last event; in the list view it starts a file drag.
            if (e.Button == MouseButtons.Left && (Math.Abs(e.X - mouseDownPoint.X) > 4 || Math.Abs(e.Y - mouseDownPoint.Y) > 4))
            {
                mouseDragging = true;
                if (zoomObject != null && !clickableMapEditEnable)
                {
                    zoomOffset.Offset(e.X - mousePrevPoint.X, e.Y - mousePrevPoint.Y);
                    Invalidate();
                }
                else if (zoomObject == null)
                {
                    DoDragDrop(e);
                }
            }
            else if (e.Button == MouseButtons.None && zoomObject == null)
            {
                // Hover selects the document under the mouse and refreshes the page text.
                DSXObject hit = HitObject(e.Location);
                if (hit != selectedObject)
                {
                    selectedObject = hit;
                    UpdatePageExpression();
                    Invalidate();
                }
            }
            mousePrevPoint = e.Location;
            if (loupeSW && zoomObject == null)
            {
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            DSXObject obj = zoomObject;
            if (obj != null)
            {
                // A drag in zoom view never flips; in link-edit mode it creates a link over the
                // dragged box.
                if (mouseDragging)
                {
                    if (clickableMapEditEnable)
                    {
                        AddLinkByDrag(Rectangle.FromLTRB(Math.Min(e.X, mouseDownPoint.X), Math.Min(e.Y, mouseDownPoint.Y), Math.Max(e.X, mouseDownPoint.X), Math.Max(e.Y, mouseDownPoint.Y)));
                    }
                    return;
                }
                if (naviRect.Contains(e.Location))
                {
                    double s = obj.Area.Width / (double)naviRect.Width;
                    // The clicked navigator point is mapped to view coordinates and the pan moves
                    // it to the centre of the view.
                    zoomOffset.Offset(ViewWidth / 2 - (obj.Area.X + (int)((e.X - naviRect.X) * s)), ViewHeight / 2 - (obj.Area.Y + (int)((e.Y - naviRect.Y) * s)));
                    Invalidate();
                    return;
                }
                ClickableMap.Link link = clickableMapEnable ? LinkAt(obj, e.Location) : null;
                if (link != null)
                {
                    FollowLink(obj, link);
                    return;
                }
                // A click on the left page flips left, on the right page flips right, and outside
                // the spread leaves zoom view.
                switch (obj.IsInside(e.Location))
                {
                    case DSXObject.InsidePosition.LEFT:
                        Flip1Page(FlipAction.ONE_LEFT);
                        break;
                    case DSXObject.InsidePosition.RIGHT:
                        Flip1Page(FlipAction.ONE_RIGHT);
                        break;
                    default:
                        ZoomDownObject(e);
                        break;
                }
                return;
            }
            if (mouseDragging)
            {
                return;
            }
            DSXObject hit = HitObject(e.Location);
            if (hit == null)
            {
                return;
            }
            if (hit.IsDirectory())
            {
                RequestMoveFolder = hit.Target;
                return;
            }
            ClickableMap.Link hitLink = clickableMapEnable ? LinkAt(hit, e.Location) : null;
            if (hitLink != null)
            {
                FollowLink(hit, hitLink);
                return;
            }
            int page = 0;
            // In the tile view the clicked thumbnail picks the 1-based page to open; 0 keeps the
            // current page.
            for (int i = 0; i < hit.TileRects.Count && dispMode == DisplayMode.TILE_UP; i++)
            {
                if (hit.TileRects[i].Contains(e.Location))
                {
                    page = i + 1;
                }
            }
            if (zoomUpObjectHandler == null || zoomUpObjectHandler())
            {
                ZoomUpObject(hit, page);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (zoomObject != null && zoomObject.Area.Height <= ViewHeight)
            {
                // When the zoomed spread fits in height the wheel flips, and a roll down always
                // goes forward: ONE_RIGHT under left stitching, ONE_LEFT under right stitching.
                Flip1Page(e.Delta < 0 == (documentStitch != DSXDispParamsDir.DSCPARAM_DIR_RIGHT) ? FlipAction.ONE_RIGHT : FlipAction.ONE_LEFT);
            }
            else if (zoomObject != null)
            {
                // Otherwise it pans or scrolls half the wheel delta, e.g. 60 px for a notch of
                // 120; UpdateScrollBar clamps scrollY at the next paint.
                zoomOffset.Offset(0, e.Delta / 2);
                Invalidate();
            }
            else
            {
                scrollY = Math.Max(0, scrollY - e.Delta / 2);
                Invalidate();
                if (callbackAfterVScroll != null)
                {
                    callbackAfterVScroll();
                }
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys are claimed as input so they flip pages instead of moving focus.
            return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Left: Flip1Page(FlipAction.ONE_LEFT); break;
                case Keys.Right: Flip1Page(FlipAction.ONE_RIGHT); break;
                case Keys.Home: Flip1Page(FlipAction.TO_LEFT_END); break;
                case Keys.End: Flip1Page(FlipAction.TO_RIGHT_END); break;
                case Keys.Escape: if (zoomObject != null) { ZoomDownObject(); } break;
            }
        }

        #endregion

        #region プレビューデータの作成

        /// <summary>ページ画像の長辺(ピクセル、設定 PREVIEW_WH)</summary>
        private int previewWH = 1200;
        /// <summary>画像の形式 "ページ画像+サムネイル"(設定 PREVIEW_COMPRESS)</summary>
        private string previewCompress = "JPEG+GIF";
        /// <summary>JPEG の品質(設定 PREVIEW_JPEG_QUALITY)</summary>
        private int previewJpegQuality = 75;
        /// <summary>プレビューフォルダを上限まで片付けるか</summary>
        private bool cleanUpSW;
        /// <summary>片付けの上限(MB)</summary>
        private int cleanUpLimit;
        /// <summary>別スレッドで作るプレビューの残り(CreatePreviewDataByTargetList)</summary>
        private readonly List<string> createPreviewList = new List<string>();
        /// <summary>
        /// Null while no worker runs. It is set and cleared only under lock(createPreviewList), so
        /// at most one worker runs at a time.
        /// </summary>
        private System.Threading.Thread createPreviewThread;
        /// <summary>作成は一度に１つ</summary>
        private readonly object createPreviewLock = new object();
        /// <summary>作成中のファイルを中止する</summary>
        private volatile bool cancelCreatePreview;
        /// <summary>LeafThrough で作るページ数の上限(サムネイル、ページ画像とも 1000 ページまで)</summary>
        private const int CREATE_PREVIEW_PAGE_LIMIT = 1000;

        /// <summary>
        /// 選択した文書のプレビューを調べ、無いか古ければ作る(クリックでの作成が有効なとき)
        /// </summary>
        public void CheckPreviewOfSelectedObject(DSXObject obj)
        {
            // Creates the preview only if the file exists and Preview reports no current preview
            // for it.
            if (obj != null && obj.Target != null && File.Exists(obj.Target) && !new Preview(obj.Target).ExistCurrentPreview())
            {
                CreatePreviewDataByClick(obj);
            }
        }

        /// <summary>プレビューフォルダを設定する</summary>
        public void SetPreviewFolder(string folder)
        {
            Preview.PreviewFolder = folder;
        }

        /// <summary>ページ画像の長辺(ピクセル)を設定する</summary>
        public void SetPreviewWH(int wh)
        {
            previewWH = wh;
        }

        /// <summary>画像の形式 "ページ画像+サムネイル"(JPEG, GIF, PNG)と JPEG の品質を設定する</summary>
        public void SetPreviewImageFormat(string compress, int jpegQuality)
        {
            previewCompress = compress;
            previewJpegQuality = jpegQuality;
        }

        /// <summary>
        /// プレビューフォルダの片付けの設定
        /// </summary>
        /// <param name="cleanUpSW">上限を超えたら古いものから消すか</param>
        /// <param name="limit">上限(MB)</param>
        /// <param name="serverUri">サーバ(このフォルダの片付けには使わない)</param>
        public void SetCleanupParam(bool cleanUpSW, int limit, string serverUri = "")
        {
            this.cleanUpSW = cleanUpSW;
            cleanUpLimit = limit;
        }

        /// <summary>
        /// プレビューフォルダを片付ける(all ならすべて、ほかは上限を超えた分を古いプレビューデータから消す)
        /// </summary>
        public void cleanUpPreviewFolder(bool all)
        {
            if ((!all && !cleanUpSW) || !Directory.Exists(Preview.PreviewFolder))
            {
                return;
            }
            // Only subfolders of the preview folder are counted or removed, oldest last-write time
            // first.
            List<DirectoryInfo> dirs = new List<DirectoryInfo>(new DirectoryInfo(Preview.PreviewFolder).GetDirectories());
            dirs.Sort(delegate(DirectoryInfo a, DirectoryInfo b) { return a.LastWriteTimeUtc.CompareTo(b.LastWriteTimeUtc); });
            long total = 0;
            List<long> sizes = new List<long>();
            foreach (DirectoryInfo dir in dirs)
            {
                long size = 0;
                foreach (FileInfo file in dir.GetFiles("*", SearchOption.AllDirectories))
                {
                    size += file.Length;
                }
                sizes.Add(size);
                total += size;
            }
            // all sets the limit to -1, so every subfolder goes. Otherwise, with a limit of 100 MB
            // and folders of 60, 50 and 30 MB, deleting the 60 MB one leaves 80 MB and stops.
            long limit = all ? -1 : cleanUpLimit * 1024L * 1024L;
            for (int i = 0; i < dirs.Count && total > limit; i++)
            {
                dirs[i].Delete(true);
                total -= sizes[i];
            }
        }

        /// <summary>パスがプレビューフォルダの中(プレビューデータのファイル)か</summary>
        public bool IsPreviewFiles(string folder)
        {
            return Preview.IsInPreviewFolder(folder);
        }

        /// <summary>文書のプレビューを作る(クリックでの作成が有効なとき。作り終えるまで待つ)</summary>
        public void CreatePreviewDataByClick(DSXObject obj)
        {
            if (EnableCreatePreviewDataByClick && obj != null && obj.Target != null && File.Exists(obj.Target))
            {
                // Runs on the caller's thread and blocks until the file is done.
                CreatePreviewData(obj.Target, CREATE_PREVIEW_PAGE_LIMIT, 0, 0);
            }
        }

        /// <summary>文書のプレビューを別スレッドで順に作る(無いか古いものだけ)</summary>
        public void CreatePreviewDataByTargetList(List<string> targets)
        {
            lock (createPreviewList)
            {
                createPreviewList.AddRange(targets);
                // A new worker starts only when none is running; the lock makes sure a worker that
                // is just ending cannot miss the added targets.
                if (createPreviewThread == null)
                {
                    createPreviewThread = new System.Threading.Thread(CreatePreviewListThread);
                    createPreviewThread.IsBackground = true;
                    createPreviewThread.Priority = System.Threading.ThreadPriority.BelowNormal;
                    createPreviewThread.Start();
                }
            }
        }

        /// <summary>CreatePreviewDataByTargetList のスレッド</summary>
        private void CreatePreviewListThread()
        {
            while (true)
            {
                string target;
                lock (createPreviewList)
                {
                    if (createPreviewList.Count == 0)
                    {
                        // Clearing the field inside the lock lets the next call start a new
                        // worker.
                        createPreviewThread = null;
                        return;
                    }
                    target = createPreviewList[0];
                    createPreviewList.RemoveAt(0);
                }
                try
                {
                    // Missing files, leaf data files and files with a current preview are skipped.
                    // A failure is logged and the next file follows.
                    if (File.Exists(target) && Preview.GetFileTypeRaw(target) != Preview.FileType.FT_Leafdata && !new Preview(target).ExistCurrentPreview())
                    {
                        CreatePreviewData(target, CREATE_PREVIEW_PAGE_LIMIT, 0, 0);
                    }
                }
                catch (Exception ex)
                {
                    CSystemLogger.WriteLog(CSystemLogger.loggingTag.WARN, "FastMultiViewerControl::CreatePreviewDataByTargetList", target + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// 文書１つのプレビューデータを作る(作り終えるまで待つ)。PreviewCreator はファイルごとにこれで作る。
        /// </summary>
        /// <param name="target">元ファイル</param>
        /// <param name="pageLimit">作る最大ページ数</param>
        /// <param name="timeLimit">１ファイルにかける時間(秒、0 は無制限)</param>
        /// <param name="memoryLimit">プロセスのメモリの上限(MB、0 は無制限)</param>
        /// <returns>作ったページ数(CancelCreatePreview で中止したとき、読めないときは 0)</returns>
        public int CreatePreviewData(string target, int pageLimit, int timeLimit, int memoryLimit)
        {
            lock (createPreviewLock)
            {
                // The lock means the click path and the worker never create previews at the same
                // time. The cancel flag is reset here, so a cancel stops only a creation already
                // running.
                cancelCreatePreview = false;
                return PreviewDataWriter.Create(target, previewWH, previewCompress, previewJpegQuality, pageLimit, timeLimit, memoryLimit, delegate { return cancelCreatePreview; });
            }
        }

        /// <summary>作成をやめる(残りを捨て、作成中のファイルを中止する)</summary>
        public void CancelCreatePreview()
        {
            lock (createPreviewList)
            {
                // Emptying the queue makes the worker exit after its current file.
                createPreviewList.Clear();
            }
            cancelCreatePreview = true;
        }

        /// <summary>文書のプレビューデータを消す</summary>
        public void DeletePreviewFile(DSXObject obj)
        {
            if (obj != null && obj.Target != null)
            {
                new Preview(obj.Target).DeleteData();
            }
        }

        #endregion

        public void SetPreivewServerList(List<string> servers)
        {
            // Static, so the server list is shared by every instance.
            Preview.PreviewServerLIST = servers;
        }

        public void GetNotesDocuments(List<string> files, string notesPath, bool subFolderSW, int maxFiles, Action<string> addFileFunc)
        {
            // Same contract as GetFolderFiles, for a Notes path.
            FastMultiViewerNotes.GetDocuments(files, notesPath, subFolderSW, maxFiles, addFileFunc);
        }
    }
}
