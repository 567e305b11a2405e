using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace LeafThrough
{
    /// <summary>
    /// 文書１つのプレビューデータ(ページ画像、サムネイル、文書情報)を作る。
    /// PDF は PDFium (PDFAccessControl)、画像はそのファイル、ホストプログラムで描く文書は代わりのページ (HostRenderedPage) から。
    /// </summary>
    internal static class PreviewDataWriter
    {
        /// <summary>サムネイルの長辺(ピクセル)</summary>
        private const int THUMBNAIL_WH = 160;

        /// <summary>
        /// プレビューデータを作る
        /// </summary>
        /// <param name="target">元ファイル</param>
        /// <param name="wh">ページ画像の長辺(ピクセル)</param>
        /// <param name="compress">画像の形式 "ページ画像+サムネイル"(JPEG, GIF, PNG。例 "JPEG+GIF")</param>
        /// <param name="quality">JPEG の品質</param>
        /// <param name="pageLimit">作る最大ページ数</param>
        /// <param name="timeLimit">１ファイルにかける時間(秒、0 は無制限)。超えたらそこまでのページで終える</param>
        /// <param name="memoryLimit">プロセスのメモリ(MB、0 は無制限)。超えたらそこまでのページで終える</param>
        /// <param name="cancelled">中止の問い合わせ(true なら作りかけのデータを消して終える)</param>
        /// <returns>作ったページ数(中止したとき、読めないときは 0)</returns>
        public static int Create(string target, int wh, string compress, int quality, int pageLimit, int timeLimit, int memoryLimit, Func<bool> cancelled)
        {
            string[] formats = (compress ?? "").Split('+');
            string pageExt = Extension(formats[0]);
            string thumbnailExt = Extension(formats[formats.Length - 1]);
            Preview preview = new Preview(target);
            string dir = preview.NewDataFolder();
            Stopwatch watch = Stopwatch.StartNew();
            List<int> pages = new List<int>();
            Image image = null;
            try
            {
                Preview.FileType type = Preview.GetFileTypeRaw(target);
                int count = 1;
                if (type == Preview.FileType.PDF)
                {
                    count = PDFAccessControl.GetPageCount(target);
                }
                else if (type == Preview.FileType.FT_Image)
                {
                    image = Image.FromStream(new MemoryStream(File.ReadAllBytes(target)));
                    count = image.RawFormat.Guid == ImageFormat.Tiff.Guid ? image.GetFrameCount(FrameDimension.Page) : 1;
                }
                for (int page = 1; page <= Math.Min(count, pageLimit); page++)
                {
                    if (cancelled())
                    {
                        preview.DeleteData();
                        return 0;
                    }
                    if (page > 1 && ((timeLimit > 0 && watch.Elapsed.TotalSeconds > timeLimit)
                        || (memoryLimit > 0 && Process.GetCurrentProcess().WorkingSet64 > memoryLimit * 1024L * 1024L)))
                    {
                        break;
                    }
                    using (Bitmap bmp = RenderPage(target, type, image, page, wh))
                    {
                        Preview.SaveImage(bmp, Path.Combine(dir, Preview.PreviewImageName(page, pageExt)), quality);
                        if (page == 1)
                        {
                            using (Bitmap thumbnail = Fit(bmp, bmp.Size, THUMBNAIL_WH))
                            {
                                Preview.SaveImage(thumbnail, Path.Combine(dir, Preview.PreviewImageName(0, thumbnailExt)), quality);
                            }
                        }
                    }
                    pages.Add(page);
                }
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
            if (pages.Count == 0)
            {
                preview.DeleteData();
                return 0;
            }
            preview.WriteDocumentInfo(dir, pageExt, thumbnailExt, pages);
            return pages.Count;
        }

        /// <summary>形式名から拡張子</summary>
        private static string Extension(string format)
        {
            switch (format.Trim().ToUpper())
            {
                case "GIF":
                    return ".gif";
                case "PNG":
                    return ".png";
                default:
                    return ".jpg";
            }
        }

        /// <summary>ページ(1 から)を長辺 wh に描く</summary>
        private static Bitmap RenderPage(string target, Preview.FileType type, Image image, int page, int wh)
        {
            if (type == Preview.FileType.PDF)
            {
                SizeF size = PDFAccessControl.GetPageSize(target, page - 1);
                Size s = Scale(new Size((int)size.Width, (int)size.Height), wh);
                return PDFAccessControl.RenderPage(target, page - 1, s.Width, s.Height);
            }
            if (image != null)
            {
                if (page > 1)
                {
                    image.SelectActiveFrame(FrameDimension.Page, page - 1);
                }
                return Fit(image, image.Size, Math.Min(wh, Math.Max(image.Width, image.Height)));
            }
            Size hs = Scale(HostRenderedPage.PageSize, wh);
            return HostRenderedPage.Draw(target, HostRenderedPage.KindOf(target), hs.Width, hs.Height);
        }

        /// <summary>長辺を wh にした大きさ</summary>
        private static Size Scale(Size size, int wh)
        {
            double scale = (double)wh / Math.Max(1, Math.Max(size.Width, size.Height));
            return new Size(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
        }

        /// <summary>画像を長辺 wh に縮めて白地に描く</summary>
        private static Bitmap Fit(Image image, Size size, int wh)
        {
            Size s = Scale(size, wh);
            Bitmap bmp = new Bitmap(s.Width, s.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, s.Width, s.Height);
            }
            return bmp;
        }
    }
}
