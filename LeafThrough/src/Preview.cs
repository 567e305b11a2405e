/*
 * Locates, reads and writes the cached preview data of one source file and gives static helpers
 * for file types, preview folders, plugins and caches. The folder name is a hash of the file's
 * path. Reading searches the main preview folder and then each added folder, and caches the
 * document.txt lines and the folder where they were found. Writing runs NewDataFolder, then the
 * page and thumbnail images named by PreviewImageName and saved by SaveImage, and last
 * WriteDocumentInfo. Because document.txt comes last, its presence marks a complete set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LeafThrough
{
    /// <summary>
    /// 文書のプレビューデータと表示の設定
    /// </summary>
    public class Preview
    {
        /// <summary>ファイルの種類</summary>
        public enum FileType
        {
            Unknown,
            PDF,
            FT_Image,
            FT_OriginalImage,
            FT_Leafdata
        }

        /// <summary>プレビューファイルの種類</summary>
        public enum PreviewFileType
        {
            PFT_Data,
            PFT_Thumbnail,
            /// <summary>
            /// An alias with the same value as PFT_Thumbnail, so the two names compare equal.
            /// </summary>
            PreviewFileType_thumbnailImage = PFT_Thumbnail
        }

        /// <summary>PDFのプレビューの作り方</summary>
        public enum PdfPreviewModeType
        {
            PDF,
            XPS
        }

        /// <summary>プレビューの動作モード</summary>
        public enum PreviewModeType
        {
            preview,
            CV
        }

        /// <summary>
        /// プレビュー作成プラグイン
        /// </summary>
        public class CreatePreviewPlugIn
        {
            /// <summary>表示名</summary>
            public string Title;
            /// <summary>対応する拡張子(; 空白 . 区切り)</summary>
            public string Extention;
        }

        /// <summary>
        /// プレビューフォルダ(設定 PREVIEW_FOLDER が無ければアプリケーションデータの LeafThrough\Preview)。
        /// プレビューデータは元ファイルごとに、この下のフォルダに置く:
        ///   &lt;プレビューフォルダ&gt;\&lt;キー&gt;\document.txt  文書情報: 1行目 元ファイルのパス、2行目 元ファイルの更新日時(UTC の Ticks)、
        ///                                       3行目 ページ画像の拡張子、4行目 サムネイルの拡張子、5行目から ページごとに元のページ番号
        ///   &lt;プレビューフォルダ&gt;\&lt;キー&gt;\1.jpg, 2.jpg …  ページ画像(ページ番号は 1 から)
        ///   &lt;プレビューフォルダ&gt;\&lt;キー&gt;\thumbnail.gif     サムネイル(1ページ目の縮小)
        /// キーは元ファイルの UNC パス(ローカルのパスならそのパス)を大文字にした文字列の MD5 (16進 32 文字)。
        /// document.txt は画像をすべて書いたあと最後に書くので、document.txt があればデータは揃っている。
        /// </summary>
        public static string PreviewFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LeafThrough"), "Preview");
        /// <summary>プレビューデータを探すほかのフォルダ(-pf)</summary>
        private static List<string> previewFolderList = new List<string>();
        private const string DOCUMENT_INFO = "document.txt";
        private const string THUMBNAIL = "thumbnail";
        /// <summary>読んだ文書情報(document.txt の行)</summary>
        private string[] info;
        public static List<string> PreviewServerLIST;
        public static PreviewModeType PreviewMode;
        public static PdfPreviewModeType PdfPreviewMode;
        public static bool pdfPageSpread;
        public static bool InvisibleTransparentObject;
        public static bool OfficePrintInBgSW;
        public static double BorderValueOfCreatePreviewImage;
        public static string UserIdForLTB;
        public static bool eValueNS_Flag;
        public static List<CreatePreviewPlugIn> createPreviewPlugIns;

        /// <summary>
        /// Path of the source file; every lookup and the folder key are derived from it.
        /// </summary>
        private string target;

        public Preview(string target)
        {
            // Only stores the path; no file is touched until a method needs it.
            this.target = target;
        }

        /// <summary>対象のファイル名</summary>
        public string TargetFileName()
        {
            return Path.GetFileName(target);
        }

        /// <summary>対象のフォルダ名</summary>
        public string TargetDirectoryName()
        {
            return Path.GetDirectoryName(target);
        }

        /// <summary>対象のファイルが存在するか</summary>
        public bool TargetExists()
        {
            return File.Exists(target);
        }

        /// <summary>対象のファイルサイズ</summary>
        public long TargetLength()
        {
            // Unlike the date methods, reading Length of a missing file throws.
            return new FileInfo(target).Length;
        }

        /// <summary>対象の作成日時</summary>
        public string TargetCreationTime()
        {
            // Formatted as local time in the current culture.
            return File.GetCreationTime(target).ToString();
        }

        /// <summary>対象の更新日時</summary>
        public string TargetLastWriteTime()
        {
            return File.GetLastWriteTime(target).ToString();
        }

        /// <summary>対象のアクセス日時</summary>
        public string TargetLastAccessTime()
        {
            return File.GetLastAccessTime(target).ToString();
        }

        /// <summary>プレビューファイルがあるか(データ = ページ画像一式、サムネイル)</summary>
        public bool ExistPreview(PreviewFileType type)
        {
            // Without document.txt neither kind counts as present.
            if (ReadInfo() == null)
            {
                return false;
            }
            return type == PreviewFileType.PFT_Data || File.Exists(GetPreviewFileName(0));
        }

        /// <summary>元ファイルの今の内容のプレビューがあるか(無いとき、元ファイルがそのあと変わったときは false)</summary>
        public bool ExistCurrentPreview()
        {
            string[] lines = ReadInfo();
            // The second line holds the source's UTC write time in ticks as written by
            // WriteDocumentInfo, so any later change to the source makes the strings differ and
            // gives false.
            return lines != null && lines[1] == File.GetLastWriteTimeUtc(target).Ticks.ToString();
        }

        /// <summary>プレビューデータの文書情報: ページごとに元の文書のページ番号(無ければ FileNotFoundException)</summary>
        public List<int> GetDocumentInfo()
        {
            string[] lines = ReadInfo();
            if (lines == null)
            {
                throw new FileNotFoundException(DOCUMENT_INFO, target);
            }
            List<int> pages = new List<int>();
            // Page numbers start at the fifth line, after path, time and the two extensions; a
            // line that is not a number makes int.Parse throw.
            for (int i = 4; i < lines.Length; i++)
            {
                pages.Add(int.Parse(lines[i]));
            }
            return pages;
        }

        /// <summary>ページのプレビューファイル名(page は 1 から。0 はサムネイル)。無ければ FileNotFoundException</summary>
        public string GetPreviewFileName(int page)
        {
            string[] lines = ReadInfo();
            if (lines == null)
            {
                throw new FileNotFoundException(DOCUMENT_INFO, target);
            }
            return Path.Combine(dataFolder, PreviewImageName(page, page == 0 ? lines[3] : lines[2]));
        }

        /// <summary>document.txt を見つけたフォルダ</summary>
        private string dataFolder;

        /// <summary>
        /// 文書情報を読む(プレビューフォルダ、-pf のフォルダの順に探す)。無ければ null
        /// </summary>
        private string[] ReadInfo()
        {
            // Once found, the lines and folder are kept for the life of this object, so later
            // changes on disk are not seen until the cache is reset.
            if (info == null)
            {
                List<string> folders = new List<string>(previewFolderList);
                // The main preview folder is searched first, then each -pf folder in the order it
                // was added; the first hit wins.
                folders.Insert(0, PreviewFolder);
                foreach (string folder in folders)
                {
                    string dir = Path.Combine(folder, Key());
                    if (File.Exists(Path.Combine(dir, DOCUMENT_INFO)))
                    {
                        // Read as UTF-8, which also accepts a BOM at the start.
                        info = File.ReadAllLines(Path.Combine(dir, DOCUMENT_INFO), Encoding.UTF8);
                        dataFolder = dir;
                        break;
                    }
                }
            }
            return info;
        }

        /// <summary>プレビューデータのフォルダ名(キー)</summary>
        private string Key()
        {
            // The UNC form lets different mappings of the same network file share one key; a local
            // path gives an empty string and the path itself is hashed.
            string unc = GetUNCPath(target);
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                // Upper-casing makes paths that differ only in letter case map to the same folder.
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes((unc.Length > 0 ? unc : target).ToUpperInvariant()));
            }
            // BitConverter gives upper-case hex pairs split by dashes, 47 characters for 16 bytes;
            // dropping the dashes leaves 32.
            return BitConverter.ToString(hash).Replace("-", "");
        }

        /// <summary>
        /// プレビューデータを書き始める: 古いデータを消して、空のフォルダ(プレビューフォルダの下)を返す
        /// </summary>
        internal string NewDataFolder()
        {
            // New data always goes under the main preview folder, never under a -pf folder.
            string dir = Path.Combine(PreviewFolder, Key());
            // Old data is removed first so that no document.txt from a former run stays beside the
            // new images.
            DeleteData();
            Directory.CreateDirectory(dir);
            info = null;
            return dir;
        }

        /// <summary>プレビューデータを消す</summary>
        internal void DeleteData()
        {
            // Only the copy under the main preview folder is deleted; copies found in -pf folders
            // stay.
            string dir = Path.Combine(PreviewFolder, Key());
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            info = null;
        }

        /// <summary>
        /// プレビューデータを書き終える: 文書情報 document.txt を書く
        /// </summary>
        internal void WriteDocumentInfo(string dir, string pageExt, string thumbnailExt, List<int> pages)
        {
            List<string> lines = new List<string>();
            lines.Add(target);
            // Same UTC ticks format that ExistCurrentPreview compares against.
            lines.Add(File.GetLastWriteTimeUtc(target).Ticks.ToString());
            lines.Add(pageExt);
            lines.Add(thumbnailExt);
            foreach (int page in pages)
            {
                lines.Add(page.ToString());
            }
            // Written without a BOM, and last, so readers see document.txt only once all images
            // are in place.
            File.WriteAllLines(Path.Combine(dir, DOCUMENT_INFO), lines.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>ページ画像・サムネイルのファイル名</summary>
        internal static string PreviewImageName(int page, string ext)
        {
            // Example: page 3 with ".jpg" gives "3.jpg"; page 0 with ".gif" gives "thumbnail.gif".
            return (page == 0 ? THUMBNAIL : page.ToString()) + ext;
        }

        /// <summary>
        /// 画像を拡張子の形式(.jpg は品質 quality)で保存する
        /// </summary>
        internal static void SaveImage(Bitmap image, string file, int quality)
        {
            // The extension is matched exactly, so ".jpg" and ".gif" pick those formats and
            // anything else, including ".JPG", is saved as PNG.
            switch (Path.GetExtension(file))
            {
                case ".jpg":
                    // Quality is passed to the JPEG encoder as a long parameter, as GDI+ requires.
                    ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                    using (EncoderParameters ps = new EncoderParameters(1))
                    {
                        ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                        image.Save(file, jpeg, ps);
                    }
                    break;
                case ".gif":
                    image.Save(file, ImageFormat.Gif);
                    break;
                default:
                    image.Save(file, ImageFormat.Png);
                    break;
            }
        }

        /// <summary>
        /// 拡張子からファイルの種類を判定する
        /// </summary>
        public static FileType GetFileTypeRaw(string path)
        {
            // Lower-casing makes the extension test ignore case.
            switch (Path.GetExtension(path).ToLower())
            {
                case ".pdf":
                    return FileType.PDF;
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".bmp":
                case ".gif":
                case ".tif":
                case ".tiff":
                    return FileType.FT_Image;
                case ".ltf":
                case ".ltb":    // LTB (Contents Viewer LTB の本) も同じコンテナ
                    return FileType.FT_Leafdata;
                default:
                    return FileType.Unknown;
            }
        }

        /// <summary>
        /// ファイルの種類
        /// </summary>
        public static FileType GetFileType(string path)
        {
            return GetFileTypeRaw(path);
        }

        /// <summary>表示できるファイルか</summary>
        public static bool IsSupportedFile(string path)
        {
            // A file also counts as supported when HostRenderedPage.KindOf returns a value for it.
            return GetFileTypeRaw(path) != FileType.Unknown || HostRenderedPage.KindOf(path) != null;
        }

        /// <summary>パスのUNCパスを取得する(ローカルのパスは空文字)</summary>
        public static string GetUNCPath(string path)
        {
            return FastMultiViewerPreviewFileName.GetUNCPath(path);
        }

        /// <summary>プレビューフォルダを追加する</summary>
        public static void AddPreviewFolderList(string folder)
        {
            // Folders added here are searched after the main preview folder, in order of adding.
            previewFolderList.Add(folder);
        }

        /// <summary>パスがプレビューフォルダ(-pf のフォルダを含む)の中か</summary>
        internal static bool IsInPreviewFolder(string path)
        {
            List<string> folders = new List<string>(previewFolderList);
            folders.Insert(0, PreviewFolder);
            foreach (string folder in folders)
            {
                // Trailing separators are trimmed so a folder given with or without a final slash
                // matches alike.
                string f = folder.TrimEnd('\\', '/');
                // The comparison ignores case, and the character after the folder must be a
                // separator: "C:\Preview\a.jpg" is inside "C:\Preview", "C:\Preview2\a.jpg" is
                // not, and the folder path itself is not.
                if (path.ToUpperInvariant().StartsWith(f.ToUpperInvariant()) && path.Length > f.Length && (path[f.Length] == '\\' || path[f.Length] == '/'))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>.ltf のヘッダーを読む</summary>
        public static List<string> GetDSXContainerHeader(string path)
        {
            DSXContainer container = new DSXContainer();
            container.Open(path);
            return container.ReadHeader();
        }

        /// <summary>
        /// プレビュー作成プラグインを読み込む: Plugins フォルダのプラグイン (PluginInfo) のうち、
        /// CreatePreviewPlugIn を継承したもの (表示名と対応する拡張子を持つ) の一覧を作り直す
        /// </summary>
        public static void CreatePreviewPluginsSetup()
        {
            // The list is rebuilt on every call, so it is empty whenever no plugin loads.
            createPreviewPlugIns = new List<CreatePreviewPlugIn>();
            PluginInfo[] plugins = PluginInfo.FindPlugins();
            // プラグインのフォルダがなければ読むものはない
            if (plugins == null)
            {
                return;
            }
            foreach (PluginInfo info in plugins)
            {
                try
                {
                    // GetType returns null for a missing class name, and IsAssignableFrom(null) is
                    // false, so such entries are skipped.
                    Type type = System.Reflection.Assembly.LoadFile(info.Location).GetType(info.ClassName);
                    if (typeof(CreatePreviewPlugIn).IsAssignableFrom(type))
                    {
                        // The plugin is built with its parameterless constructor.
                        createPreviewPlugIns.Add((CreatePreviewPlugIn)Activator.CreateInstance(type));
                    }
                }
                catch (Exception)
                {
                    // 作れないプラグインは使わない
                }
            }
        }

        /// <summary>キャッシュを消す</summary>
        public static void ClearCache()
        {
            DSXObject.ClearCache();
        }

        /// <summary>XPSのキャッシュを消す</summary>
        public static void ClearXPSCacheData()
        {
            // XPS はホストプログラムの描画で、代わりのページはキャッシュしない
            DSXObject.ClearCache();
        }

        /// <summary>PDFのキャッシュを消す</summary>
        public static void ClearPDFCacheData()
        {
            // Closes the single cached PDFium document, so the next PDF call reopens the file.
            PDFAccessControl.Close();
        }

        /// <summary>LTBから取り出した一時PDFを消す</summary>
        public static void DeleteTempPDFFromLTB()
        {
            // Removes the extracted files under the temporary folder's "ltf" directory, with
            // everything below it.
            string dir = FastMultiViewerControl.GetTempPath() + "ltf";
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>LTBの一時フォルダのロックを外す</summary>
        public static void UnLockLTBTempFolders(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            // Sets every file in the tree back to Normal, clearing read-only flags that would make
            // a recursive Directory.Delete fail.
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
        }
    }
}
