// PDF エディタ ActiveX (IPDFEDITORLib.PDFEditorDocument) の代わり: PdfPig の文書に処理を渡す
using System;
using System.Collections.Generic;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;

namespace IPDFEDITORLib
{
    /// <summary>
    /// 開いた PDF 文書
    /// </summary>
    public class PDFEditorDocument
    {
        private readonly PdfDocument pdf;
        private readonly Dictionary<int, PDFEditorDocPage> pages = new Dictionary<int, PDFEditorDocPage>();
        private int lastFindPage;
        private int lastFindEnd;

        /// <summary>読めないファイルは、ビューが空の文書を示すように、ページの無い文書として開く</summary>
        public PDFEditorDocument(string fileName)
        {
            try
            {
                pdf = PdfDocument.Open(fileName);
            }
            catch (Exception)
            {
                pdf = null;
            }
            Pages = new PDFEditorDocPages(this);
        }

        /// <summary>ページ数</summary>
        public int PageCount
        {
            get { return pdf == null ? 0 : pdf.NumberOfPages; }
        }

        /// <summary>ページ (1 から)</summary>
        public PDFEditorDocPages Pages { get; private set; }

        internal PDFEditorDocPage GetPage(int pageNo)
        {
            PDFEditorDocPage page;
            if (!pages.TryGetValue(pageNo, out page))
            {
                page = new PDFEditorDocPage(pdf.GetPage(pageNo));
                pages[pageNo] = page;
            }
            return page;
        }

        /// <summary>
        /// ページ上の文字列を探し、見つかった範囲をページ座標 (左下原点、上 &gt; 下) で返す。
        /// MatchTextSearchResults なら同じページの前回見つかった位置の次から探す。n 番目に見つかったものを返す。
        /// </summary>
        public bool FindTextOnPage(string text, int pageNo, int n, tagPDFEditor_FindTextOnPageType flags, ref double left, ref double top, ref double right, ref double bottom)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            PDFEditorDocPage page = GetPage(pageNo);
            int start = ((flags & tagPDFEditor_FindTextOnPageType.peFindTextOnPage_MatchTextSearchResults) != 0 && lastFindPage == pageNo) ? lastFindEnd : 0;
            StringComparison comparison = (flags & tagPDFEditor_FindTextOnPageType.peFindTextOnPage_MatchCase) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

            int found = -1;
            for (int i = 0; i < Math.Max(n, 1); i++)
            {
                found = page.Chars.IndexOf(text, start, comparison);
                if (found < 0)
                {
                    return false;
                }
                start = found + text.Length;
            }
            lastFindPage = pageNo;
            lastFindEnd = start;

            PdfRectangle box = page.Boxes[found];
            left = box.Left;
            top = box.Top;
            right = box.Right;
            bottom = box.Bottom;
            for (int i = found + 1; i < start; i++)
            {
                box = page.Boxes[i];
                left = Math.Min(left, box.Left);
                top = Math.Max(top, box.Top);
                right = Math.Max(right, box.Right);
                bottom = Math.Min(bottom, box.Bottom);
            }
            return true;
        }

        /// <summary>文書を閉じる</summary>
        public void Close()
        {
            pages.Clear();
            if (pdf != null)
            {
                pdf.Dispose();
            }
        }
    }
}
