namespace LeafThrough
{
    /// <summary>
    /// PDFの描画ライブラリの選択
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
    }
}
