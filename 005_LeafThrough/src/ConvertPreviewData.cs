using System;

namespace LeafThrough
{
    /// <summary>
    /// プレビューサーバ (ＬＴサーバ) に関するパス・情報の変換。
    /// </summary>
    public static class ConvertPreviewData
    {
        /// <summary>
        /// UNC パス (\\server\share\...) からサーバ名を取り出す。UNC パスでなければ空文字。
        /// </summary>
        public static string getServerNameFromUNCPath(string inUNCPath)
        {
            if (inUNCPath == null || !inUNCPath.StartsWith("\\\\"))
            {
                return "";
            }
            string path = inUNCPath.Substring(2);
            int i = path.IndexOf('\\');
            return (i < 0) ? path : path.Substring(0, i);
        }

        /// <summary>
        /// ＬＴサーバのバージョン番号 (数字の文字列) を取得する。
        /// </summary>
        public static string getLTServerVersionInfo(string inServerName)
        {
            throw new NotImplementedException("servers: ConvertPreviewData.getLTServerVersionInfo");
        }
    }
}
