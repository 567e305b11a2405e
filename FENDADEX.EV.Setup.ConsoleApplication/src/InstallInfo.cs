/*
 * Packages a product's XML document as one entry, named after the product ID, inside a zip archive
 * in the user's temp folder, and returns the archive's absolute path.
 */
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace FENDADEX.EV.InstallInfo
{
    /// <summary>
    /// 配布基盤システム向けインストール情報ファイル
    /// </summary>
    public class InstallInfo
    {
        /// <summary>
        /// 製品情報をインストール情報ファイル (一時フォルダの「製品ID.zip」、中身は「製品ID.xml」) に保存する
        /// </summary>
        /// <param name="productId">製品ID</param>
        /// <param name="productInfo">製品情報</param>
        /// <returns>生成されたファイルの絶対パス</returns>
        public string Set(string productId, XmlDocument productInfo)
        {
            string path = Path.Combine(Path.GetTempPath(), productId + ".zip");
            // FileMode.Create overwrites any earlier archive for the same product ID; the nested
            // usings close the entry, then the archive, then the file, so the zip is complete
            // before the stream closes.
            using (FileStream file = new FileStream(path, FileMode.Create))
            using (ZipArchive zip = new ZipArchive(file, ZipArchiveMode.Create))
            using (Stream entry = zip.CreateEntry(productId + ".xml").Open())
            {
                productInfo.Save(entry);
            }
            return Path.GetFullPath(path);
        }
    }
}
