/*
 * Wraps the native PDFium library for page count, page size, rendering and text search on PDF
 * files. All of these share one open document held in static fields. Each public method takes the
 * sync lock and calls Open, which reuses that document when the same path is asked for again and
 * otherwise closes it and loads the new one. RenderPage draws straight into the pixel buffer of a
 * GDI+ Bitmap. FindText returns match rectangles as fractions of the page size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace LeafThrough
{
    /// <summary>
    /// PDFの描画ライブラリの選択と、PDFium (libpdfium、パッケージ bblanchon.PDFium.Linux) によるPDFのページ描画・文字検索。
    /// MuPDF_Lt と WDSAPI の描画ライブラリはこの環境に無いので、どの選択でも PDFium で描画する。
    /// PDFium はスレッドセーフではないので、呼び出しはすべて sync でロックする。
    /// </summary>
    public class PDFAccessControl
    {
        /// <summary>
        /// PDFの描画ライブラリ
        /// </summary>
        public enum PDFLibraryName
        {
            MuPDF_Lt,
            WDSAPI,
            PDFium
        }

        /// <summary>
        /// 使用するPDFの描画ライブラリ
        /// </summary>
        public static PDFLibraryName pdfLibraryName;

        /// <summary>
        /// Library name that DllImport resolves through the runtime's native library search.
        /// </summary>
        private const string PDFIUM = "pdfium";
        private static readonly object sync = new object();
        /// <summary>
        /// Set once FPDF_InitLibrary has run, so the library is initialised only on first use.
        /// </summary>
        private static bool initialized;
        private static string openedPath;
        /// <summary>
        /// Handle of the cached document, or IntPtr.Zero when none is open or the last load failed.
        /// </summary>
        private static IntPtr openedDoc = IntPtr.Zero;

        [DllImport(PDFIUM)] private static extern void FPDF_InitLibrary();
        /// <summary>
        /// Both the path and the password are passed as raw bytes, so the caller must add the
        /// terminating NUL itself.
        /// </summary>
        [DllImport(PDFIUM)] private static extern IntPtr FPDF_LoadDocument(byte[] path, byte[] password);
        [DllImport(PDFIUM)] private static extern void FPDF_CloseDocument(IntPtr doc);
        [DllImport(PDFIUM)] private static extern int FPDF_GetPageCount(IntPtr doc);
        [DllImport(PDFIUM)] private static extern int FPDF_GetPageSizeByIndex(IntPtr doc, int index, out double width, out double height);
        [DllImport(PDFIUM)] private static extern IntPtr FPDF_LoadPage(IntPtr doc, int index);
        [DllImport(PDFIUM)] private static extern void FPDF_ClosePage(IntPtr page);
        [DllImport(PDFIUM)] private static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);
        [DllImport(PDFIUM)] private static extern int FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, ulong color);
        [DllImport(PDFIUM)] private static extern void FPDFBitmap_Destroy(IntPtr bitmap);
        [DllImport(PDFIUM)] private static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
        [DllImport(PDFIUM)] private static extern IntPtr FPDFText_LoadPage(IntPtr page);
        [DllImport(PDFIUM)] private static extern void FPDFText_ClosePage(IntPtr textPage);
        [DllImport(PDFIUM)] private static extern IntPtr FPDFText_FindStart(IntPtr textPage, byte[] findWhat, ulong flags, int startIndex);
        [DllImport(PDFIUM)] private static extern int FPDFText_FindNext(IntPtr find);
        [DllImport(PDFIUM)] private static extern int FPDFText_GetSchResultIndex(IntPtr find);
        [DllImport(PDFIUM)] private static extern int FPDFText_GetSchCount(IntPtr find);
        [DllImport(PDFIUM)] private static extern void FPDFText_FindClose(IntPtr find);
        [DllImport(PDFIUM)] private static extern int FPDFText_CountRects(IntPtr textPage, int start, int count);
        [DllImport(PDFIUM)] private static extern int FPDFText_GetRect(IntPtr textPage, int index, out double left, out double top, out double right, out double bottom);

        /// <summary>
        /// 文書を開く(直前に開いた文書は開いたままにして使い回す)。sync をロックして呼ぶ。
        /// </summary>
        private static IntPtr Open(string path)
        {
            if (!initialized)
            {
                FPDF_InitLibrary();
                initialized = true;
            }
            // Reusing the handle keeps repeated page calls on one file from reloading it each
            // time.
            if (openedPath == path && openedDoc != IntPtr.Zero)
            {
                return openedDoc;
            }
            // Close takes sync again; this works because the caller already holds the lock on the
            // same thread and Monitor locks are reentrant.
            Close();
            // 検索結果などの \ 区切りのパスは、ネイティブの PDFium には MONO_IOMAP が効かないのでこの OS の区切りにする
            openedDoc = FPDF_LoadDocument(Encoding.UTF8.GetBytes(path.Replace('\\', Path.DirectorySeparatorChar) + "\0"), null);
            // On failure the path is forgotten, so the next call with the same path tries to load
            // it again instead of returning a zero handle.
            openedPath = openedDoc == IntPtr.Zero ? null : path;
            return openedDoc;
        }

        /// <summary>
        /// 開いたままの文書を閉じる(Preview.ClearPDFCacheData から)
        /// </summary>
        public static void Close()
        {
            lock (sync)
            {
                if (openedDoc != IntPtr.Zero)
                {
                    // Closing releases the native document; the fields below are reset even when
                    // nothing was open.
                    FPDF_CloseDocument(openedDoc);
                }
                openedDoc = IntPtr.Zero;
                openedPath = null;
            }
        }

        /// <summary>
        /// ページ数(読めなければ 0)
        /// </summary>
        public static int GetPageCount(string path)
        {
            lock (sync)
            {
                IntPtr doc = Open(path);
                // An unreadable file gives 0 here, not an exception.
                return doc == IntPtr.Zero ? 0 : FPDF_GetPageCount(doc);
            }
        }

        /// <summary>
        /// ページの大きさ(ポイント)
        /// </summary>
        public static SizeF GetPageSize(string path, int pageIndex)
        {
            lock (sync)
            {
                double w, h;
                IntPtr doc = Open(path);
                // The size call returns 0 for a page index that does not exist, which also gives
                // SizeF.Empty.
                if (doc == IntPtr.Zero || FPDF_GetPageSizeByIndex(doc, pageIndex, out w, out h) == 0)
                {
                    return SizeF.Empty;
                }
                return new SizeF((float)w, (float)h);
            }
        }

        /// <summary>
        /// ページを幅 width ピクセル、高さ height ピクセルに描画する(白地)
        /// </summary>
        public static Bitmap RenderPage(string path, int pageIndex, int width, int height)
        {
            // Sizes below 1 are raised to 1, so a request of 0 x 0 still returns a 1 x 1 bitmap.
            Bitmap bmp = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            lock (sync)
            {
                IntPtr doc = Open(path);
                // If the document does not open, page stays zero and the method returns a plain
                // white bitmap.
                IntPtr page = doc == IntPtr.Zero ? IntPtr.Zero : FPDF_LoadPage(doc, pageIndex);
                // The locked buffer stays pinned while PDFium writes into it; the finally block
                // releases it even if a native call throws.
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                try
                {
                    // The PDFium bitmap wraps bmp's own pixels through Scan0 and Stride, so
                    // rendering fills bmp directly with no copy.
                    IntPtr pdfBitmap = FPDFBitmap_CreateEx(bmp.Width, bmp.Height, 4, data.Scan0, data.Stride);
                    // Painting the whole area opaque white first gives a white background wherever
                    // the page draws nothing.
                    FPDFBitmap_FillRect(pdfBitmap, 0, 0, bmp.Width, bmp.Height, 0xFFFFFFFF);
                    if (page != IntPtr.Zero)
                    {
                        // The page is scaled to fill the whole bitmap, so the caller sets the
                        // aspect ratio through width and height.
                        FPDF_RenderPageBitmap(pdfBitmap, page, 0, 0, bmp.Width, bmp.Height, 0, 0x01);
                        FPDF_ClosePage(page);
                    }
                    // Destroying the wrapper leaves the GDI+ pixel memory to bmp, which still owns
                    // it.
                    FPDFBitmap_Destroy(pdfBitmap);
                }
                finally
                {
                    bmp.UnlockBits(data);
                }
            }
            return bmp;
        }

        /// <summary>
        /// ページ上の語の位置(ページに対する 0～1 の割合、左上原点)。語は改行で区切る。大文字小文字は区別しない。
        /// </summary>
        public static List<RectangleF> FindText(string path, int pageIndex, string words)
        {
            List<RectangleF> rects = new List<RectangleF>();
            // A null or empty search string returns an empty list without opening the file.
            if (string.IsNullOrEmpty(words))
            {
                return rects;
            }
            lock (sync)
            {
                IntPtr doc = Open(path);
                double pw, ph;
                // Asking for the page size also checks that pageIndex exists and gives pw and ph
                // for the scaling below.
                if (doc == IntPtr.Zero || FPDF_GetPageSizeByIndex(doc, pageIndex, out pw, out ph) == 0)
                {
                    return rects;
                }
                IntPtr page = FPDF_LoadPage(doc, pageIndex);
                IntPtr text = FPDFText_LoadPage(page);
                // Each line of words is searched on its own, and blank lines are skipped.
                foreach (string word in words.Split('\n'))
                {
                    if (word.Trim().Length == 0)
                    {
                        continue;
                    }
                    // The word is passed as NUL-terminated UTF-16; flags 0 makes the search ignore
                    // case, and it starts at character 0.
                    IntPtr find = FPDFText_FindStart(text, Encoding.Unicode.GetBytes(word.Trim() + "\0"), 0, 0);
                    while (FPDFText_FindNext(find) != 0)
                    {
                        // CountRects lays out the rectangles of the matched character range, and
                        // GetRect then reads them by index 0 to n-1.
                        int n = FPDFText_CountRects(text, FPDFText_GetSchResultIndex(find), FPDFText_GetSchCount(find));
                        for (int i = 0; i < n; i++)
                        {
                            double l, t, r, b;
                            FPDFText_GetRect(text, i, out l, out t, out r, out b);
                            // PDF coordinates start at the lower left, so the top edge is flipped.
                            // Example: on a 612 x 792 page, l=72, t=720, r=144, b=708 gives x
                            // 0.118, y (792-720)/792 = 0.091, width 0.118 and height 12/792 =
                            // 0.015.
                            rects.Add(new RectangleF((float)(l / pw), (float)((ph - t) / ph), (float)((r - l) / pw), (float)((t - b) / ph)));
                        }
                    }
                    FPDFText_FindClose(find);
                }
                // The text page is closed before the page it was loaded from.
                FPDFText_ClosePage(text);
                FPDF_ClosePage(page);
            }
            return rects;
        }
    }
}
