/*
 * Converts a path to UNC form: a path that already starts with two backslashes passes through, a
 * drive-letter path is resolved through the network connection mapped to its drive, and anything
 * else, including a local drive, yields an empty string.
 */
using System;
using System.Text;

namespace LeafThrough
{
    /// <summary>
    /// プレビューファイル名
    /// </summary>
    public class FastMultiViewerPreviewFileName
    {
        /// <summary>
        /// パスのUNCパスを取得する(ローカルのパスは空文字)
        /// </summary>
        /// <remarks>\\サーバ\共有\… はそのまま、ネットワークドライブ (X:\…) は割り当て先の UNC パスに置き換える。</remarks>
        public static string GetUNCPath(string path)
        {
            if (path == null || path.Length < 2)
            {
                return "";
            }
            if (path.StartsWith("\\\\"))
            {
                // A bare "\\" with nothing after it does not count as UNC.
                return (path.Length > 2) ? path : "";
            }
            if (path[1] != ':')
            {
                return "";
            }

            // ネットワークドライブの割り当て先
            int length = 260;
            StringBuilder remoteName = new StringBuilder(length);
            try
            {
                // Only the two-character drive such as "X:" is looked up, and any nonzero status
                // means it has no mapping. With X: mapped to \\srv\share, "X:\a\b.pdf" becomes
                // "\\srv\share\a\b.pdf".
                if (Win32.WNetGetConnection(path.Substring(0, 2), remoteName, ref length) != 0)
                {
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }
            return remoteName.ToString() + path.Substring(2);
        }
    }
}
