// 代替: ホストプログラムが描画する文書 (Office の Word/Excel/PowerPoint、CAD、DocuWorks、XPS) のページ。
// それらの描画プログラムはこの環境に無いので、ファイル名と種類だけを書いた白紙のページを１枚描く。
using System;
using System.Drawing;
using System.IO;

namespace LeafThrough
{
    /// <summary>
    /// ホストプログラムで描画する文書の代わりのページ(ファイル名と種類を書いた白紙)
    /// </summary>
    internal static class HostRenderedPage
    {
        /// <summary>代わりのページの大きさ(A4縦、96dpi)</summary>
        public static readonly Size PageSize = new Size(794, 1123);

        /// <summary>
        /// ホストプログラムで描画する種類の名前(該当しなければ null)
        /// </summary>
        public static string KindOf(string path)
        {
            switch (Path.GetExtension(path ?? "").ToLower())
            {
                case ".doc": case ".docx": case ".rtf": return "Word";
                case ".xls": case ".xlsx": case ".csv": return "Excel";
                case ".ppt": case ".pptx": return "PowerPoint";
                case ".dwg": case ".dxf": return FastMultiViewerControl.EnableCAD ? "CAD" : null;
                case ".xdw": case ".xbd": return "DocuWorks";
                case ".xps": return "XPS";
                default: return null;
            }
        }

        /// <summary>
        /// 代わりのページを描く
        /// </summary>
        public static Bitmap Draw(string path, string kind, int width, int height)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, width / 24f)))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Gray, 0, 0, bmp.Width - 1, bmp.Height - 1);
                RectangleF r = new RectangleF(width * 0.08f, height * 0.3f, width * 0.84f, height * 0.4f);
                StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                g.DrawString(Path.GetFileName(path) + "\n\n" + (kind ?? Path.GetExtension(path)), font, Brushes.Black, r, sf);
            }
            return bmp;
        }
    }
}
