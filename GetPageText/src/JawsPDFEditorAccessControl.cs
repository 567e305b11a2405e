using System.Drawing;
using IPDFEDITORLib;

namespace LeafThrough
{
    /// <summary>
    /// PDF エディタ部品の座標の受け渡し
    /// </summary>
    public static class JawsPDFEditorAccessControl
    {
        /// <summary>
        /// ページ座標 (左下原点、上 &gt; 下) で見つかった範囲を、表示領域 (左上原点) の矩形にする
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="pageNo">ページ番号</param>
        /// <param name="pageArea">ページの範囲 (ページ座標)</param>
        /// <param name="viewArea">表示領域</param>
        /// <returns>表示領域での矩形</returns>
        public static Rectangle CreateTextAreaFunc(PDFEditorDocPage page, int pageNo, Rectangle pageArea, Rectangle viewArea, double left, double top, double right, double bottom)
        {
            double scaleX = (double)viewArea.Width / pageArea.Width;
            double scaleY = (double)viewArea.Height / pageArea.Height;

            int x = viewArea.X + (int)((left - pageArea.X) * scaleX);
            int y = viewArea.Y + (int)((pageArea.Y + pageArea.Height - top) * scaleY);
            int w = (int)((right - left) * scaleX);
            int h = (int)((top - bottom) * scaleY);

            return new Rectangle(x, y, w, h);
        }
    }
}
