using System;
using System.Collections.Generic;
using System.IO;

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

        public static string PreviewFolder;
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

        private string target;

        public Preview(string target)
        {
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
            return new FileInfo(target).Length;
        }

        /// <summary>対象の作成日時</summary>
        public string TargetCreationTime()
        {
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

        /// <summary>プレビューファイルがあるか</summary>
        public bool ExistPreview(PreviewFileType type)
        {
            throw new NotImplementedException("previews: ExistPreview");
        }

        /// <summary>プレビューデータの文書情報(ページごと)</summary>
        public List<int> GetDocumentInfo()
        {
            throw new NotImplementedException("previews: GetDocumentInfo");
        }

        /// <summary>ページのプレビューファイル名</summary>
        public string GetPreviewFileName(int page)
        {
            throw new NotImplementedException("previews: GetPreviewFileName");
        }

        /// <summary>
        /// 拡張子からファイルの種類を判定する
        /// </summary>
        public static FileType GetFileTypeRaw(string path)
        {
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
            throw new NotImplementedException("viewer: IsSupportedFile");
        }

        /// <summary>パスのUNCパスを取得する(ローカルのパスは空文字)</summary>
        public static string GetUNCPath(string path)
        {
            throw new NotImplementedException("servers: GetUNCPath");
        }

        /// <summary>プレビューフォルダを追加する</summary>
        public static void AddPreviewFolderList(string folder)
        {
            throw new NotImplementedException("previews: AddPreviewFolderList");
        }

        /// <summary>.ltf のヘッダーを読む</summary>
        public static List<string> GetDSXContainerHeader(string path)
        {
            throw new NotImplementedException("viewer: GetDSXContainerHeader");
        }

        /// <summary>プレビュー作成プラグインを読み込む</summary>
        public static void CreatePreviewPluginsSetup()
        {
            throw new NotImplementedException("viewer: CreatePreviewPluginsSetup");
        }

        /// <summary>キャッシュを消す</summary>
        public static void ClearCache()
        {
            throw new NotImplementedException("viewer: ClearCache");
        }

        /// <summary>XPSのキャッシュを消す</summary>
        public static void ClearXPSCacheData()
        {
            throw new NotImplementedException("viewer: ClearXPSCacheData");
        }

        /// <summary>PDFのキャッシュを消す</summary>
        public static void ClearPDFCacheData()
        {
            throw new NotImplementedException("viewer: ClearPDFCacheData");
        }

        /// <summary>LTBから取り出した一時PDFを消す</summary>
        public static void DeleteTempPDFFromLTB()
        {
            throw new NotImplementedException("viewer: DeleteTempPDFFromLTB");
        }

        /// <summary>LTBの一時フォルダのロックを外す</summary>
        public static void UnLockLTBTempFolders(string folder)
        {
            throw new NotImplementedException("viewer: UnLockLTBTempFolders");
        }
    }
}
