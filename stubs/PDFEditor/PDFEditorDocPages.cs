// PDF エディタ ActiveX (IPDFEDITORLib の Pages コレクション) の代わり
namespace IPDFEDITORLib
{
    /// <summary>
    /// 文書のページ (番号は 1 から)
    /// </summary>
    public class PDFEditorDocPages
    {
        private readonly PDFEditorDocument document;

        internal PDFEditorDocPages(PDFEditorDocument document)
        {
            this.document = document;
        }

        public PDFEditorDocPage this[int pageNo]
        {
            get { return document.GetPage(pageNo); }
        }
    }
}
