/*
 * Writes and reads .ltf favourites containers as ZIP archives. Add collects documents, and Save
 * writes the header plus, when switched on, a rendered image of each page. For reading, Open fixes
 * the local path (downloading http sources first) and ReadHeader caches the parsed header.
 * ReadPreviews extracts the embedded page images to a temp folder and registers them in
 * DSXObject.ContainerPages under each document's path, so DSXObject draws those images instead of
 * the original files. PagesOf serves the same extracted images when an .ltf is itself shown as a
 * document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace LeafThrough
{
    /// <summary>
    /// お気に入りファイル(.ltf)のコンテナ。ZIP 形式で、次のエントリを持つ。
    /// <list type="bullet">
    /// <item>header.txt: UTF-8 の行。"LTF1"、文書数 n、文書ごとに(パス, ページ数)の 2n 行、表示名 n 行、
    ///   綴じ方向 n 行("1" 左綴じ / "2" 右綴じ)、最後に "END"。</item>
    /// <item>pages/i/p.png (または .jpg): i 番目(0～)の文書の p ページ(1～)の画像。saveOriginalFileSw のときだけ入れる。</item>
    /// <item>maps/名前: クリッカブルマップ(ClickableMap の形式)。</item>
    /// </list>
    /// </summary>
    public class DSXContainer
    {
        /// <summary>ページ画像を埋め込んで保存するか</summary>
        public static bool saveOriginalFileSw;
        /// <summary>画像ファイルのページを JPEG 圧縮して保存するか</summary>
        public static bool saveOriginalImageCompressSW;

        /// <summary>埋め込むページ画像の幅</summary>
        private const int PAGE_WIDTH = 1000;

        private string path;
        /// <summary>
        /// The order of addition fixes both the header order and the index i used in the pages/i/
        /// entries.
        /// </summary>
        private List<DSXObject> objects = new List<DSXObject>();
        private List<string> header;

        /// <summary>コンテナを開く(http の場合は一時フォルダにダウンロードする)</summary>
        public void Open(string path)
        {
            if (path.StartsWith("http://") || path.StartsWith("https://"))
            {
                // Downloads go into a DownloadLTF folder under the viewer's temp path, named after
                // the last segment of the URL path.
                string local = FastMultiViewerControl.GetTempPath() + "DownloadLTF" + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(local);
                local += Path.GetFileName(new Uri(path).LocalPath);
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(path, local);
                }
                path = local;
            }
            this.path = path;
            // Clears the cached header so the next ReadHeader parses the newly opened archive.
            header = null;
        }

        /// <summary>ヘッダーを読む</summary>
        public List<string> ReadHeader()
        {
            if (header == null)
            {
                using (ZipArchive zip = ZipFile.OpenRead(path))
                {
                    // CRs are removed and trailing newlines trimmed before splitting, so "END" is
                    // the last item. For n documents, item 1 is n, and items 2+2i and 3+2i are the
                    // path and page count of document i.
                    header = new List<string>(ReadText(zip, "header.txt").Replace("\r", "").TrimEnd('\n').Split('\n'));
                }
            }
            return header;
        }

        /// <summary>
        /// 埋め込まれたページ画像を一時フォルダに取り出し、ヘッダーの各文書のページとしてビュアーに渡す(進捗を progress に書く)
        /// </summary>
        public void ReadPreviews(ref int progress)
        {
            List<string> items = ReadHeader();
            // Example: with a header of LTF1, 2, a.pdf, 3, b.pdf, 5 and so on, n is 2 and document
            // 1's path is items[4], which is b.pdf.
            int n = Convert.ToInt32(items[1]);
            Dictionary<int, List<string>> pages = Extract(path);
            for (int i = 0; i < n; i++)
            {
                List<string> files;
                if (pages.TryGetValue(i, out files))
                {
                    lock (DSXObject.ContainerPages)
                    {
                        DSXObject.ContainerPages[items[i * 2 + 2]] = files;
                    }
                }
                // Percentage after each document: with n = 4 it reads 25, 50, 75 and then 100.
                progress = 100 * (i + 1) / Math.Max(1, n);
            }
            // Drops rendered pages and page counts cached under the same paths, so they are
            // rebuilt from the embedded images.
            DSXObject.ClearCache();
        }

        /// <summary>クリッカブルマップのファイル一覧(無ければ null)</summary>
        public List<string> GetClikableMapFileList()
        {
            List<string> list = new List<string>();
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    // Directory entries have an empty Name and are skipped. Full entry names are
                    // returned, which is the form GetClickableMap expects.
                    if (entry.FullName.StartsWith("maps/") && entry.Name.Length > 0)
                    {
                        list.Add(entry.FullName);
                    }
                }
            }
            return list.Count == 0 ? null : list;
        }

        /// <summary>クリッカブルマップを取得する</summary>
        public ClickableMap GetClickableMap(string name)
        {
            ClickableMap map = new ClickableMap();
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                map.Read(ReadText(zip, name));
            }
            return map;
        }

        /// <summary>オブジェクトを追加する</summary>
        public void Add(DSXObject dsxObject)
        {
            objects.Add(dsxObject);
        }

        /// <summary>コンテナを保存する</summary>
        public void Save(string path)
        {
            StringBuilder sb = new StringBuilder();
            // Header layout: all path and page-count pairs come first, then all display names,
            // then all binding directions, each in object order.
            sb.Append("LTF1\n").Append(objects.Count).Append('\n');
            foreach (DSXObject obj in objects)
            {
                sb.Append(obj.Target).Append('\n').Append(obj.GetTotalPageNum()).Append('\n');
            }
            foreach (DSXObject obj in objects)
            {
                sb.Append(obj.DisplayName ?? Path.GetFileNameWithoutExtension(obj.Target)).Append('\n');
            }
            foreach (DSXObject obj in objects)
            {
                // Binding comes from the owning viewer's current setting; objects with no owner
                // are written as left binding.
                sb.Append(obj.Owner != null && obj.Owner.GetDocumentStitch() == DSXDispParamsDir.DSCPARAM_DIR_RIGHT ? "2" : "1").Append('\n');
            }
            sb.Append("END\n");

            // ZIP Create mode needs a file that does not exist yet, so any old container is
            // removed first.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("header.txt").Open(), new UTF8Encoding(false)))
                {
                    w.Write(sb.ToString());
                }
                if (!saveOriginalFileSw)
                {
                    // Returning inside the using block still disposes the archive, so a
                    // header-only container is written.
                    return;
                }
                for (int i = 0; i < objects.Count; i++)
                {
                    DSXObject obj = objects[i];
                    // JPEG is used only for image-file documents with compression on; PDFs and
                    // other types stay PNG.
                    bool jpeg = saveOriginalImageCompressSW && obj.FileType == Preview.FileType.FT_Image;
                    // Only the pages counted by an earlier ReadThumbnail are embedded. If none
                    // were counted, every page is embedded.
                    int pages = obj.ThumbnailPages > 0 ? obj.ThumbnailPages : obj.GetTotalPageNum();
                    for (int p = 0; p < pages; p++)
                    {
                        DSXImage page = obj.PageAt(p);
                        Size size = DSXObject.PageSizeOf(page);
                        // Height keeps the page's aspect at width 1000, so a 793 × 1122 page
                        // becomes 1000 × 1414.
                        using (Bitmap bmp = DSXObject.RenderPage(page, PAGE_WIDTH, Math.Max(1, PAGE_WIDTH * size.Height / Math.Max(1, size.Width))))
                        using (Stream s = zip.CreateEntry("pages/" + i + "/" + (p + 1) + (jpeg ? ".jpg" : ".png")).Open())
                        {
                            // Entries use one-based page numbers under the document index, which
                            // is the form Extract parses back.
                            bmp.Save(s, jpeg ? ImageFormat.Jpeg : ImageFormat.Png);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// .ltf に埋め込まれた全文書のページ画像(文書順・ページ順)。.ltf をフォルダで表示するときに使う。
        /// </summary>
        internal static List<string> PagesOf(string ltfPath)
        {
            List<string> all = new List<string>();
            Dictionary<int, List<string>> pages = Extract(ltfPath);
            List<int> keys = new List<int>(pages.Keys);
            keys.Sort();
            foreach (int i in keys)
            {
                all.AddRange(pages[i]);
            }
            // Documents come out in index order, each with its pages in page order. The result is
            // null when the archive has no page images.
            return all.Count == 0 ? null : all;
        }

        /// <summary>
        /// ページ画像を一時フォルダに取り出す(取り出し済みならそのまま)。文書番号 → ページ順のファイル。
        /// </summary>
        private static Dictionary<int, List<string>> Extract(string ltfPath)
        {
            FileInfo fi = new FileInfo(ltfPath);
            // The folder name hashes the full path together with the last write time. A rewritten
            // .ltf therefore extracts into a new folder, while files already extracted for an
            // unchanged one are reused.
            string dir = FastMultiViewerControl.GetTempPath() + "ltf" + Path.DirectorySeparatorChar
                + (fi.FullName + fi.LastWriteTimeUtc.Ticks).GetHashCode().ToString("X8") + Path.DirectorySeparatorChar;
            SortedDictionary<string, string> found = new SortedDictionary<string, string>();
            using (ZipArchive zip = ZipFile.OpenRead(ltfPath))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string[] parts = entry.FullName.Split('/');
                    // Only entries exactly three levels deep under pages are taken; header, maps
                    // and anything else are skipped.
                    if (parts.Length != 3 || parts[0] != "pages")
                    {
                        continue;
                    }
                    // Files are named i_p.ext inside the folder, so pages/0/3.png becomes 0_3.png.
                    string file = dir + parts[1] + "_" + parts[2];
                    if (!File.Exists(file))
                    {
                        Directory.CreateDirectory(dir);
                        entry.ExtractToFile(file, true);
                    }
                    // Zero padding makes the sorted keys follow numeric order: document 0 page 10
                    // becomes 000000/000010, which sorts after 000000/000002.
                    found[parts[1].PadLeft(6, '0') + "/" + Path.GetFileNameWithoutExtension(parts[2]).PadLeft(6, '0')] = file;
                }
            }
            Dictionary<int, List<string>> pages = new Dictionary<int, List<string>>();
            foreach (KeyValuePair<string, string> kv in found)
            {
                // The first six characters of the key give back the document number, so pages are
                // grouped per document in sorted order.
                int doc = int.Parse(kv.Key.Substring(0, 6));
                if (!pages.ContainsKey(doc))
                {
                    pages[doc] = new List<string>();
                }
                pages[doc].Add(kv.Value);
            }
            return pages;
        }

        private static string ReadText(ZipArchive zip, string name)
        {
            ZipArchiveEntry entry = zip.GetEntry(name);
            if (entry == null)
            {
                return "";
            }
            using (StreamReader r = new StreamReader(entry.Open(), Encoding.UTF8))
            {
                return r.ReadToEnd();
            }
        }
    }
}
