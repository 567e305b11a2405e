/*
 * Models one document in the viewer and turns its pages into bitmaps. A document with a Target has
 * pages 1 to n of that file, while one without takes its pages from DisplayList, where each entry
 * names a file and a page. Page count, size and rendering try, in turn, page images registered
 * from an .ltf, PDF through PDFAccessControl, image files and preview data, and otherwise fall
 * back to HostRenderedPage. Static caches of bitmaps, page counts and text hits are shared by all
 * instances under cacheLock. The "-cm" methods read a parameter file, render a left and a right
 * page to PNG bytes, and then draw highlight boxes onto them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace LeafThrough
{
    /// <summary>
    /// ビュアーに表示する１つの文書(またはフォルダ)。
    /// Target のある文書はそのファイルのページを、Target が null の文書は DisplayList の各ページ
    /// (FilePath の文書の PageNum ページ)を順に持つ(綴じ表示・比較表示)。
    /// ページは .ltf から読んだプレビュー、画像・PDF のファイル、プレビューデータ、代わりのページの順に探して描く。
    /// </summary>
    public class DSXObject
    {
        /// <summary>
        /// 点が文書のどこにあるか
        /// </summary>
        public enum InsidePosition
        {
            Out,
            LEFT,
            RIGHT
        }

        /// <summary>
        /// "-cm" 描画プロセスの片側(左/右)のページ
        /// </summary>
        public class DrawToMemoryWithXPSPage
        {
            /// <summary>ページ画像</summary>
            public DSXImage pageImage;
            /// <summary>描画結果(PNG)</summary>
            public DSXImageMemory preview;
            /// <summary>表示範囲(ページを幅 pageWidth で描いた画像の中の範囲。空ならページ全体)</summary>
            public Rectangle viewArea;
            /// <summary>ページを描く幅(ピクセル)</summary>
            internal int pageWidth;
        }

        /// <summary>
        /// "-cm" 描画プロセスのパラメータ
        /// </summary>
        public class DrawToMemoryWithXPSParams
        {
            public DrawToMemoryWithXPSPage left = new DrawToMemoryWithXPSPage();
            public DrawToMemoryWithXPSPage right = new DrawToMemoryWithXPSPage();
        }

        /// <summary>サイズの違うページもすべて描画するか</summary>
        public static bool DrawAllDiffSizePage = true;
        /// <summary>ハイライトする文字列(改行区切り)</summary>
        public static string HighLightingText;

        /// <summary>対象のパス</summary>
        public string Target { get; set; }
        /// <summary>表示名</summary>
        public string DisplayName { get; set; }
        /// <summary>フリップ表示するページ(Target が null のとき)</summary>
        public List<DSXImage> DisplayList { get; set; }
        /// <summary>ファイルの種類</summary>
        public Preview.FileType FileType { get; set; }
        /// <summary>表示中の見開きの先頭ページ(0～)</summary>
        public int FlipPage { get; set; }
        /// <summary>拡大表示を始めたマウスの位置</summary>
        public Point Position { get; set; }

        /// <summary>表示しているビュアー</summary>
        internal FastMultiViewerControl Owner;
        /// <summary>比較表示(左右に２つの文書の同じページ)</summary>
        internal bool IsDiff;
        /// <summary>画面上の見開き・左右ページ・一覧表示の各ページの位置(ビュアーが配置する)</summary>
        internal Rectangle Area, LeftRect, RightRect;
        internal int LeftIndex = -1, RightIndex = -1;
        internal List<Rectangle> TileRects = new List<Rectangle>();
        /// <summary>付箋</summary>
        internal List<FastMultiViewerControl.Sticky> Stickies = new List<FastMultiViewerControl.Sticky>();
        /// <summary>ReadThumbnail で読んだページ数</summary>
        internal int ThumbnailPages;

        /// <summary>.ltf から読んだ文書のページ画像(文書のパス → ページ画像のファイル)</summary>
        internal static Dictionary<string, List<string>> ContainerPages = new Dictionary<string, List<string>>();
        /// <summary>
        /// Guards pageCache, cacheOrder, pageCountCache and hitCache; ContainerPages is locked on
        /// its own instance instead.
        /// </summary>
        private static readonly object cacheLock = new object();
        /// <summary>
        /// Rendered pages keyed by path, page and width joined with "|". The bitmaps are shared and
        /// owned by the cache.
        /// </summary>
        private static Dictionary<string, Bitmap> pageCache = new Dictionary<string, Bitmap>();
        /// <summary>
        /// Holds keys in insertion order. Once more than CACHE_MAX are held, the oldest is evicted
        /// first, and reading a cached page does not move it.
        /// </summary>
        private static Queue<string> cacheOrder = new Queue<string>();
        private static Dictionary<string, int> pageCountCache = new Dictionary<string, int>();
        /// <summary>
        /// Hit rectangles keyed by path, page and search words.
        /// </summary>
        private static Dictionary<string, List<RectangleF>> hitCache = new Dictionary<string, List<RectangleF>>();
        private const int CACHE_MAX = 160;

        /// <summary>
        /// -1 means not yet counted. The count is kept for this instance's lifetime and is not
        /// reset by ClearCache.
        /// </summary>
        private int pageCount = -1;

        public DSXObject(string target)
            : this(target, null, null)
        {
        }

        public DSXObject(string target, string displayName, List<DSXImage> displayList)
        {
            Target = target;
            DisplayName = displayName;
            DisplayList = displayList;
            // A null target means a DisplayList document with type Unknown.
            FileType = target == null ? Preview.FileType.Unknown : Preview.GetFileTypeRaw(target);
        }

        /// <summary>フォルダか</summary>
        public bool IsDirectory()
        {
            return Target != null && Directory.Exists(Target);
        }

        /// <summary>対象が存在するか</summary>
        public bool IsExist()
        {
            return Target != null && (File.Exists(Target) || Directory.Exists(Target));
        }

        /// <summary>印刷できるか(ページのある文書)</summary>
        public bool IsPrintable()
        {
            return !IsDirectory() && GetTotalPageNum() > 0;
        }

        /// <summary>表示領域</summary>
        public Rectangle GetArea()
        {
            return Area;
        }

        /// <summary>点が左右どちらのページにあるか</summary>
        public InsidePosition IsInside(Point point)
        {
            // The left page is tested first, so a point inside both rectangles counts as LEFT.
            if (LeftRect.Contains(point))
            {
                return InsidePosition.LEFT;
            }
            if (RightRect.Contains(point))
            {
                return InsidePosition.RIGHT;
            }
            return InsidePosition.Out;
        }

        /// <summary>表示中の左右のページ(無い側は null)</summary>
        public void GetLeftRightPage(ref DSXImage leftPage, ref DSXImage rightPage)
        {
            int l, r;
            GetSpread(out l, out r);
            // A side that GetSpread marks with -1 comes back as null.
            leftPage = l < 0 ? null : PageAt(l);
            rightPage = r < 0 ? null : PageAt(r);
        }

        /// <summary>総ページ数</summary>
        public int GetTotalPageNum()
        {
            if (Target == null)
            {
                // DisplayList documents are counted by their entries, and a null list counts as
                // zero pages.
                return DisplayList == null ? 0 : DisplayList.Count;
            }
            if (pageCount < 0)
            {
                // The shared page-count cache is consulted only on the first call for this
                // instance.
                pageCount = PageCountOf(Target);
            }
            return pageCount;
        }

        /// <summary>
        /// サムネイルを読む(maxPage ページまで)。ページのある文書なら true、allRead は全ページを読めたか。
        /// </summary>
        public bool ReadThumbnail(int maxPage, ref bool allRead)
        {
            int total = GetTotalPageNum();
            // Example: 30 pages with maxPage 10 gives ThumbnailPages 10 and allRead false, and
            // DSXContainer.Save later embeds only those 10 pages.
            ThumbnailPages = Math.Min(total, maxPage);
            if (ThumbnailPages > 0)
            {
                // Only the first page is rendered, at width 200, which leaves its bitmap in the
                // shared page cache.
                PageImage(PageAt(0), 200);
            }
            allRead = total <= maxPage;
            return ThumbnailPages > 0;
        }

        /// <summary>index 番目(0～)のページ</summary>
        internal DSXImage PageAt(int index)
        {
            if (Target == null)
            {
                // DisplayList entries are returned as they are, so each keeps its own file and
                // page number.
                return DisplayList[index];
            }
            // A fresh page object is built on each call with a one-based page number, so index 0
            // is page 1.
            return new DSXImage { PageNum = index + 1, FilePath = Target };
        }

        /// <summary>
        /// 表示中の見開きの左右のページ番号(0～、無い側は -1)。開き方と綴じ方向はビュアーの設定による。
        /// </summary>
        internal void GetSpread(out int left, out int right)
        {
            left = right = -1;
            int total = GetTotalPageNum();
            if (total <= 0)
            {
                return;
            }
            // Without an owning viewer, the spread is laid out as complete pairs with left
            // binding.
            FastMultiViewerControl.OpenPageMode mode = Owner == null ? FastMultiViewerControl.OpenPageMode.Complete : Owner.GetOpenPageMode();
            bool rightBinding = Owner != null && Owner.GetDocumentStitch() == DSXDispParamsDir.DSCPARAM_DIR_RIGHT;
            // FlipPage is clamped into range, so 99 in a 10-page document gives page 9.
            int page = Math.Max(0, Math.Min(FlipPage, total - 1));
            int first = page, second = -1;
            // Complete pairs start on even pages, so page 5 gives pages 4 and 5. Comparison views
            // always pair this way.
            if (IsDiff || mode == FastMultiViewerControl.OpenPageMode.Complete)
            {
                first = page - page % 2;
                second = first + 1;
            }
            else if (mode == FastMultiViewerControl.OpenPageMode.Uncomplete && page > 0)
            {
                // Uncomplete mode keeps page 0 alone and pairs 1–2 and 3–4: page 2 gives 1 and 2,
                // and page 3 gives 3 and 4. Any other mode shows the page alone.
                first = page - (page - 1) % 2;
                second = first + 1;
            }
            // A pair running past the end is cut to a single page, so page 4 of 5 in complete mode
            // shows only page 4.
            if (second >= total)
            {
                second = -1;
            }
            if (second < 0)
            {
                // 単ページ: 表紙は綴じ側の反対、単頁表示は左
                bool onRight = mode == FastMultiViewerControl.OpenPageMode.Uncomplete && first == 0 && !rightBinding;
                left = onRight ? -1 : first;
                right = onRight ? first : -1;
            }
            else if (rightBinding && !IsDiff)
            {
                // Right binding puts the later page on the left, so pages 4 and 5 show as 5 | 4.
                // Comparison views never swap.
                left = second;
                right = first;
            }
            else
            {
                left = first;
                right = second;
            }
        }

        /// <summary>表示中の見開きのページ番号(0～)の最小と最大</summary>
        internal void GetSpreadRange(out int min, out int max)
        {
            int l, r;
            GetSpread(out l, out r);
            // The missing side (-1) is ignored, so left -1 and right 0 give a range of 0 to 0.
            // With no pages, both are -1.
            min = l < 0 ? r : (r < 0 ? l : Math.Min(l, r));
            max = Math.Max(l, r);
        }

        /// <summary>ページ上の語の位置(ページに対する割合)</summary>
        internal List<RectangleF> HitRects(int index, string words)
        {
            DSXImage page = PageAt(index);
            // Searches the file and page number the page itself names, so DisplayList pages search
            // the file they point to.
            return HitRectsOf(page.FilePath, page.PageNum, words);
        }

        #region ページの読み込み(文書のパスとページ番号から)

        /// <summary>キャッシュを消す</summary>
        internal static void ClearCache()
        {
            // Bitmaps handed out earlier by PageImage are disposed here, so callers must not keep
            // using them after this call. ContainerPages itself is left as it is.
            lock (cacheLock)
            {
                foreach (Bitmap bmp in pageCache.Values)
                {
                    bmp.Dispose();
                }
                pageCache.Clear();
                cacheOrder.Clear();
                pageCountCache.Clear();
                hitCache.Clear();
            }
        }

        /// <summary>WebDAV の文書 (http://…) はキャッシュに取ってきたファイル、ほかはそのまま</summary>
        private static string LocalFileOf(string file)
        {
            return file.StartsWith("http://") || file.StartsWith("https://") ? WebDAVPreview.GetLocalFile(file) : file;
        }

        /// <summary>文書のページ数</summary>
        internal static int PageCountOf(string file)
        {
            // The lock covers only the lookup and the store, and counting runs outside it, so two
            // threads may count the same file and both store the same result.
            lock (cacheLock)
            {
                int count;
                if (pageCountCache.TryGetValue(file, out count))
                {
                    return count;
                }
            }
            int n = 0;
            try
            {
                file = LocalFileOf(file);
                List<string> images = PageImageFiles(file);
                // A folder always counts as zero pages; this test comes before the image list.
                if (Directory.Exists(file))
                {
                    n = 0;
                }
                else if (images != null)
                {
                    n = images.Count;
                }
                else if (File.Exists(file) && Preview.GetFileTypeRaw(file) == Preview.FileType.PDF)
                {
                    n = PDFAccessControl.GetPageCount(file);
                }
                else if (File.Exists(file) && Preview.GetFileTypeRaw(file) == Preview.FileType.FT_Image)
                {
                    using (Image img = LoadImage(file))
                    {
                        // TIFF files count their frames, and every other image is one page.
                        n = IsTiff(file) ? img.GetFrameCount(FrameDimension.Page) : 1;
                    }
                }
                else
                {
                    // Other files count as one page, which RenderPage draws through its
                    // HostRenderedPage fallback.
                    n = 1;
                }
            }
            catch (Exception)
            {
                // Any failure while counting, including inside the PDF library, also gives one
                // page.
                n = 1;
            }
            lock (cacheLock)
            {
                pageCountCache[file] = n;
            }
            return n;
        }

        /// <summary>ページの大きさ(96dpi のピクセル)</summary>
        internal static Size PageSizeOf(DSXImage page)
        {
            try
            {
                List<string> images = PageImageFiles(page.FilePath);
                if (images != null)
                {
                    // Page images are indexed by PageNum - 1, so page 1 reads the first file.
                    using (Image img = LoadImage(images[page.PageNum - 1]))
                    {
                        return img.Size;
                    }
                }
                if (File.Exists(page.FilePath) && Preview.GetFileTypeRaw(page.FilePath) == Preview.FileType.PDF)
                {
                    SizeF s = PDFAccessControl.GetPageSize(page.FilePath, page.PageNum - 1);
                    if (!s.IsEmpty)
                    {
                        // PDF points become 96 dpi pixels, so a 595 × 842 pt page gives 793 ×
                        // 1122.
                        return new Size((int)(s.Width * 96 / 72), (int)(s.Height * 96 / 72));
                    }
                }
                else if (File.Exists(page.FilePath) && Preview.GetFileTypeRaw(page.FilePath) == Preview.FileType.FT_Image)
                {
                    using (Image img = LoadImage(page.FilePath))
                    {
                        return img.Size;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Used for an empty PDF size, for other file types and after any failure.
            return HostRenderedPage.PageSize;
        }

        /// <summary>
        /// ページを幅 width で描いた画像(高さはページの縦横比から)。キャッシュするので呼び出し側で Dispose しない。
        /// </summary>
        internal static Bitmap PageImage(DSXImage page, int width)
        {
            // Widths below 8 are raised to 8 and become part of the cache key, so each width is
            // cached separately.
            width = Math.Max(8, width);
            string key = page.FilePath + "|" + page.PageNum + "|" + width;
            lock (cacheLock)
            {
                Bitmap cached;
                if (pageCache.TryGetValue(key, out cached))
                {
                    return cached;
                }
            }
            Size size = PageSizeOf(page);
            // Height follows the page aspect, using long arithmetic for the product: width 200 on
            // a 793 × 1122 page gives 282.
            int height = Math.Max(8, (int)((long)width * size.Height / Math.Max(1, size.Width)));
            // Rendering runs outside the lock, so several threads may render the same page at
            // once.
            Bitmap bmp = RenderPage(page, width, height);
            lock (cacheLock)
            {
                // If another thread cached this key in the meantime, its bitmap is kept and
                // returned, and the one rendered here is not stored.
                if (!pageCache.ContainsKey(key))
                {
                    pageCache[key] = bmp;
                    cacheOrder.Enqueue(key);
                    while (cacheOrder.Count > CACHE_MAX)
                    {
                        string old = cacheOrder.Dequeue();
                        // 描画中の画像を壊さないよう Dispose はしない(GC に任せる)
                        pageCache.Remove(old);
                    }
                }
                return pageCache[key];
            }
        }

        /// <summary>ページを width × height に描く(新しい画像)</summary>
        internal static Bitmap RenderPage(DSXImage page, int width, int height)
        {
            // Returns a new bitmap that the caller owns and must dispose, unlike the result of
            // PageImage.
            string file = page.FilePath;
            try
            {
                file = LocalFileOf(file);
                List<string> images = PageImageFiles(file);
                if (images != null)
                {
                    // Pages held as image files are drawn from the file for that page, using frame
                    // 0.
                    return DrawImageFile(images[page.PageNum - 1], 0, width, height);
                }
                if (File.Exists(file) && Preview.GetFileTypeRaw(file) == Preview.FileType.PDF)
                {
                    // PDF and image page numbers are passed zero-based.
                    return PDFAccessControl.RenderPage(file, page.PageNum - 1, width, height);
                }
                if (File.Exists(file) && Preview.GetFileTypeRaw(file) == Preview.FileType.FT_Image)
                {
                    return DrawImageFile(file, page.PageNum - 1, width, height);
                }
            }
            catch (Exception)
            {
            }
            // Reached for other types and after any failure. The path passed on is the local one
            // when LocalFileOf succeeded.
            return HostRenderedPage.Draw(file, HostRenderedPage.KindOf(file), width, height);
        }

        /// <summary>
        /// 画像として持つページ(.ltf から読んだ文書、.ltf、プレビューデータ)のファイル一覧。無ければ null。
        /// PDF と画像はファイルから直接読む。
        /// </summary>
        private static List<string> PageImageFiles(string file)
        {
            List<string> images;
            // Container pages registered by DSXContainer.ReadPreviews take priority, matched by
            // the exact path string.
            lock (ContainerPages)
            {
                if (ContainerPages.TryGetValue(file, out images))
                {
                    return images;
                }
            }
            Preview.FileType type = Preview.GetFileTypeRaw(file);
            // Existing PDFs and images return null, so callers render them directly.
            if (File.Exists(file) && (type == Preview.FileType.PDF || type == Preview.FileType.FT_Image))
            {
                return null;
            }
            if (type == Preview.FileType.FT_Leafdata && File.Exists(file))
            {
                // An .ltf opened as a document shows its embedded pages, which are extracted to
                // the temp folder on first use.
                return DSXContainer.PagesOf(file);
            }
            try
            {
                Preview preview = new Preview(file);
                if (preview.ExistPreview(Preview.PreviewFileType.PFT_Data))
                {
                    images = new List<string>();
                    // Preview pages are numbered from 1 up to the document info count, and an
                    // empty preview yields null.
                    int n = preview.GetDocumentInfo().Count;
                    for (int i = 1; i <= n; i++)
                    {
                        images.Add(preview.GetPreviewFileName(i));
                    }
                    return images.Count > 0 ? images : null;
                }
            }
            catch (Exception)
            {
                // プレビューデータが読めない(まだ無い)
            }
            return null;
        }

        private static bool IsTiff(string file)
        {
            // Checks the extension only, ignoring case.
            string ext = Path.GetExtension(file).ToLower();
            return ext == ".tif" || ext == ".tiff";
        }

        /// <summary>画像ファイルを(ファイルをロックせずに)読む</summary>
        private static Image LoadImage(string file)
        {
            // The file is read into memory so it is not kept locked. The MemoryStream is left open
            // because GDI+ needs its source stream for the image's lifetime.
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(file)));
        }

        /// <summary>画像ファイルの frame 枚目を width × height に描く</summary>
        private static Bitmap DrawImageFile(string file, int frame, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Image img = LoadImage(file))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Frame selection applies only to TIFF files, and frame 0 is already the active
                // frame.
                if (frame > 0 && IsTiff(file))
                {
                    img.SelectActiveFrame(FrameDimension.Page, frame);
                }
                // White shows under transparent images. The image is stretched to exactly width ×
                // height, so callers pass a height matching its aspect.
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, 0, 0, width, height);
            }
            return bmp;
        }

        /// <summary>PDF のページ上の語の位置(キャッシュ)</summary>
        private static List<RectangleF> HitRectsOf(string file, int pageNum, string words)
        {
            List<RectangleF> rects;
            // Only existing PDFs are searched. For anything else, or for empty words, a new empty
            // list is returned and nothing is cached.
            if (string.IsNullOrEmpty(words) || !File.Exists(file) || Preview.GetFileTypeRaw(file) != Preview.FileType.PDF)
            {
                return new List<RectangleF>();
            }
            // The words are part of the key, so each search text is cached separately per page.
            string key = file + "|" + pageNum + "|" + words;
            lock (cacheLock)
            {
                if (hitCache.TryGetValue(key, out rects))
                {
                    return rects;
                }
            }
            // The library takes a zero-based page index.
            rects = PDFAccessControl.FindText(file, pageNum - 1, words);
            lock (cacheLock)
            {
                hitCache[key] = rects;
            }
            return rects;
        }

        #endregion

        #region "-cm" 描画プロセス

        /// <summary>
        /// "-cm" 描画プロセス: パラメータファイルを読む。
        /// ファイルは UTF-8 の行 "highlight=語|語…"、"left=パス\tページ\t幅\tx\ty\tw\th"、"right=…"。
        /// パスが "DIFF|比較先|比較元" なら２つのページの差分を描く。
        /// </summary>
        public static bool DrawToMemoryWithXPSParamsRead(ref DrawToMemoryWithXPSParams pa, FileStream stream, ref string highLightingText)
        {
            // The reader is not disposed, so the stream stays open for the caller.
            string text = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            bool found = false;
            foreach (string line in text.Split('\n'))
            {
                // Lines without '=' are skipped, and the key is the text before the first '='.
                int eq = line.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string key = line.Substring(0, eq).Trim();
                // CR is trimmed so files with CRLF line endings parse the same way.
                string value = line.Substring(eq + 1).TrimEnd('\r');
                if (key == "highlight")
                {
                    // The pipe-separated list is turned into the newline-separated form that
                    // HighLightingText uses.
                    highLightingText = value.Replace('|', '\n');
                    continue;
                }
                DrawToMemoryWithXPSPage side = key == "left" ? pa.left : key == "right" ? pa.right : null;
                string[] f = value.Split('\t');
                if (side == null || f.Length < 3)
                {
                    continue;
                }
                // Example: left=a.pdf, 2, 800, 0, 100, 800, 600 (separated by tabs) sets page 2 at
                // width 800 with a view area at 0, 100 of 800 × 600. A malformed number throws.
                side.pageImage = new DSXImage { FilePath = f[0], PageNum = int.Parse(f[1]) };
                side.pageWidth = int.Parse(f[2]);
                if (f.Length >= 7)
                {
                    // With fewer than seven fields the view area keeps its previous value; an
                    // empty one means the whole page.
                    side.viewArea = new Rectangle(int.Parse(f[3]), int.Parse(f[4]), int.Parse(f[5]), int.Parse(f[6]));
                }
                // Later lines for the same side overwrite earlier ones. The result is true once
                // any left or right line has been read.
                found = true;
            }
            return found;
        }

        /// <summary>"-cm" 描画プロセス: 左右のページを描画して preview に PNG で持つ</summary>
        public static void DrawToMemoryWithXPSCreatePreview(ref DrawToMemoryWithXPSParams pa)
        {
            foreach (DrawToMemoryWithXPSPage side in new DrawToMemoryWithXPSPage[] { pa.left, pa.right })
            {
                // A side without a page keeps a null preview.
                if (side.pageImage == null || side.pageImage.FilePath == null)
                {
                    continue;
                }
                Size size = PageSizeOf(side.pageImage);
                // A width of 0 or less means the page's natural width in 96 dpi pixels.
                int width = side.pageWidth > 0 ? side.pageWidth : size.Width;
                int height = Math.Max(1, (int)((long)width * size.Height / Math.Max(1, size.Width)));
                using (Bitmap page = RenderPage(side.pageImage, width, height))
                {
                    Rectangle area = side.viewArea.IsEmpty ? new Rectangle(0, 0, width, height) : side.viewArea;
                    using (Bitmap view = new Bitmap(Math.Max(1, area.Width), Math.Max(1, area.Height)))
                    {
                        using (Graphics g = Graphics.FromImage(view))
                        {
                            g.Clear(Color.White);
                            // The page is drawn shifted back by the view area's origin, so only
                            // that area lands in the bitmap; a view area at 0, 100 of 800 × 600
                            // keeps rows 100 to 699.
                            g.DrawImage(page, -area.X, -area.Y, width, height);
                        }
                        side.preview = new DSXImageMemory { Memory = ToPng(view) };
                    }
                }
            }
        }

        /// <summary>
        /// "-cm" 描画プロセス: HighLightingText の語の位置に四角を描く(offsetX, offsetY は表示範囲のずらし)
        /// </summary>
        public static void DrawToMemoryHightLightRects(DSXImageMemory memory, DrawToMemoryWithXPSPage page, int offsetX, int offsetY)
        {
            if (memory == null || memory.Memory == null || page.pageImage == null)
            {
                return;
            }
            // Uses the static HighLightingText, so it must be set before this call. The text read
            // by DrawToMemoryWithXPSParamsRead arrives only through that method's ref parameter.
            List<RectangleF> rects = HitRectsOf(page.pageImage.FilePath, page.pageImage.PageNum, HighLightingText);
            if (rects.Count == 0)
            {
                return;
            }
            Size size = PageSizeOf(page.pageImage);
            int width = page.pageWidth > 0 ? page.pageWidth : size.Width;
            // Width and height repeat the sizing in DrawToMemoryWithXPSCreatePreview, so the
            // rectangles scale to the same rendered page.
            int height = (int)((long)width * size.Height / Math.Max(1, size.Width));
            // The PNG bytes are decoded and copied into a new bitmap, which is drawn on and then
            // encoded back into memory.Memory, replacing the previous bytes.
            using (Bitmap bmp = new Bitmap(new MemoryStream(memory.Memory)))
            using (Bitmap copy = new Bitmap(bmp))
            {
                using (Graphics g = Graphics.FromImage(copy))
                {
                    // The whole page is placed at the given offsets. For a preview cropped to a
                    // view area, offsets of minus its X and Y line the boxes up with the crop.
                    FastMultiViewerControl.DrawHitRects(g, rects, new Rectangle(offsetX, offsetY, width, height));
                }
                memory.Memory = ToPng(copy);
            }
        }

        /// <summary>画像を PNG のバイト列にする</summary>
        internal static byte[] ToPng(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        #endregion
    }
}
