/*
 * Talks to a WebDAV server through HttpWebRequest. GetList sends a Depth-1 PROPFIND and turns the
 * XML reply into absolute URIs of the folder's direct children. Download fetches one file with GET
 * into a temporary file that then takes the target's place. Both build their request through
 * createRequest, which sets a 10-second timeout and attaches credentials only when a user name is
 * given. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace LeafThrough.WebDAVMethod
{
    /// <summary>
    /// WebDAV サーバ接続時に使用するクラス (PROPFIND による一覧と GET によるダウンロード)。
    /// </summary>
    public class WebMethod
    {
        /// <summary>応答を待つ時間 (ミリ秒)</summary>
        private const int TIMEOUT = 10000;

        /// <summary>
        /// フォルダ (コレクション) 直下の項目の URI を取得する。フォルダは "/" で終わる。
        /// </summary>
        /// <param name="inUri">フォルダの URI</param>
        /// <param name="inUser">ユーザ名</param>
        /// <param name="inPassword">パスワード</param>
        /// <returns>項目の URI (フォルダ自身は含まない)</returns>
        /// <exception cref="WebException">接続できない・認証されない</exception>
        public List<string> GetList(string inUri, string inUser, string inPassword)
        {
            Uri folder = new Uri(inUri.EndsWith("/") ? inUri : inUri + "/");
            HttpWebRequest req = createRequest(folder, inUser, inPassword);
            req.Method = "PROPFIND";
            // Depth 1 limits the reply to the folder itself and its direct children, not the whole
            // subtree.
            req.Headers.Add("Depth", "1");
            req.ContentType = "text/xml";
            // Only resourcetype is requested, since that is all the loop needs to tell collections
            // from files.
            byte[] body = System.Text.Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:propfind xmlns:D=\"DAV:\"><D:prop><D:resourcetype/></D:prop></D:propfind>");
            req.ContentLength = body.Length;
            using (Stream s = req.GetRequestStream())
            {
                s.Write(body, 0, body.Length);
            }

            XmlDocument doc = new XmlDocument();
            using (WebResponse res = req.GetResponse())
            using (Stream s = res.GetResponseStream())
            {
                doc.Load(s);
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("D", "DAV:");

            List<string> list = new List<string>();
            foreach (XmlNode response in doc.SelectNodes("//D:response", ns))
            {
                XmlNode href = response.SelectSingleNode("D:href", ns);
                if (href == null)
                {
                    continue;
                }
                // An href may be server-relative or absolute; resolving it against the folder
                // handles both.
                Uri item = new Uri(folder, href.InnerText.Trim());
                bool isFolder = response.SelectSingleNode(".//D:resourcetype/D:collection", ns) != null;
                string uri = item.AbsoluteUri;
                // Collections get a trailing slash, which is how callers tell folders from files
                // in the list.
                if (isFolder && !uri.EndsWith("/"))
                {
                    uri += "/";
                }
                if (uri != folder.AbsoluteUri)
                {
                    list.Add(uri);
                }
            }
            return list;
        }

        /// <summary>
        /// ファイルをダウンロードする。
        /// </summary>
        /// <param name="inUri">ファイルの URI</param>
        /// <param name="inUser">ユーザ名</param>
        /// <param name="inPassword">パスワード</param>
        /// <param name="inLocalPath">保存先のパス</param>
        public void Download(string inUri, string inUser, string inPassword, string inLocalPath)
        {
            HttpWebRequest req = createRequest(new Uri(inUri), inUser, inPassword);
            // The body is first written to path + ".download", so an existing file at inLocalPath
            // is replaced only after the whole response has been copied.
            string temp = inLocalPath + ".download";
            using (WebResponse res = req.GetResponse())
            using (Stream s = res.GetResponseStream())
            using (FileStream fs = new FileStream(temp, FileMode.Create))
            {
                s.CopyTo(fs);
            }
            File.Delete(inLocalPath);
            File.Move(temp, inLocalPath);
        }

        private static HttpWebRequest createRequest(Uri inUri, string inUser, string inPassword)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(inUri);
            req.Timeout = TIMEOUT;
            if (!String.IsNullOrEmpty(inUser))
            {
                req.Credentials = new NetworkCredential(inUser, inPassword);
                req.PreAuthenticate = true;
            }
            return req;
        }
    }
}
