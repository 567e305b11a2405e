/*
 * Maps WebDAV file URIs to paths in a local cache folder and downloads files there on demand. The
 * constructor hands the cache path, not the URI, to the base Preview, so the preview always works
 * on the local copy.
 */
using System;
using System.IO;
using CServerAdministrateUsrAccount;

namespace LeafThrough
{
    /// <summary>
    /// WebDAVサーバー上のファイルのプレビュー。
    /// サーバのファイルはローカルのキャッシュ (一時フォルダ\WebDAV\ホスト_ポート\パス) に取ってきて、
    /// そのコピーのプレビューを扱う。
    /// </summary>
    public class WebDAVPreview : Preview
    {
        public WebDAVPreview(string target)
            : base(GetCachePath(target))
        {
        }

        /// <summary>
        /// WebDAV のファイル (http://…) のキャッシュ上のパス
        /// </summary>
        public static string GetCachePath(string inUri)
        {
            Uri uri = new Uri(inUri);
            string relative = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(Path.Combine(FastMultiViewerControl.GetTempPath() + "WebDAV", uri.Host + "_" + uri.Port), relative);
        }

        /// <summary>
        /// WebDAV のファイルをキャッシュに取ってきて (まだ無いときだけ)、そのパスを返す。
        /// 登録済みサーバのアカウントで接続する。
        /// </summary>
        public static string GetLocalFile(string inUri)
        {
            string local = GetCachePath(inUri);
            // A file already in the cache is used as it is, without contacting the server.
            if (!File.Exists(local))
            {
                CServerUsrAccount account = CServerUsrAccount.FindByUri(inUri);
                Directory.CreateDirectory(Path.GetDirectoryName(local));
                // With no registered account matching the URI, the download goes out without
                // credentials.
                new WebDAVMethod.WebMethod().Download(inUri, account == null ? null : account.UserName, account == null ? null : account.Password, local);
            }
            return local;
        }
    }
}
