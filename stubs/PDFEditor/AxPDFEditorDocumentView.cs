// PDF エディタ ActiveX (AxIPDFEDITORLib.AxPDFEditorDocumentView) の代わり: URL に置いた PDF を PdfPig で開く
using System.ComponentModel;
using System.Windows.Forms;
using IPDFEDITORLib;

namespace AxIPDFEDITORLib
{
    /// <summary>
    /// PDF 文書を開いて持つビュー
    /// </summary>
    public class AxPDFEditorDocumentView : Control, ISupportInitialize
    {
        private string url;

        /// <summary>デザイナが設定する ActiveX の状態 (リソースに無ければ null)</summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>開いている文書</summary>
        public PDFEditorDocument Document { get; private set; }

        /// <summary>文書のパス。設定するとその場で開く。</summary>
        public string URL
        {
            get { return url; }
            set
            {
                if (Document != null)
                {
                    Document.Close();
                }
                Document = null;
                url = value;
                Document = new PDFEditorDocument(value);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
