/*
 * Helpers that find the server name inside a UNC path and read a preview server's version number
 * from its shared parameter file, returning "0" when it cannot be read.
 */
using System;
using System.IO;
using System.Text;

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
            // After the two leading backslashes, the name runs to the next backslash:
            // \\srv\share\a.pdf gives srv, and \\srv on its own also gives srv.
            string path = inUNCPath.Substring(2);
            int i = path.IndexOf('\\');
            return (i < 0) ? path : path.Substring(0, i);
        }

        /// <summary>サーバの共通設定ファイル (\\サーバ\LTPreview$\table\param.txt) のバージョンのキー</summary>
        private const string LTSERVER_VERSION = "**LTSERVER_VERSION:";

        /// <summary>
        /// ＬＴサーバのバージョン番号 (数字の文字列) を取得する。
        /// サーバの共通設定ファイルの **LTSERVER_VERSION:"125" から読む。
        /// 読めないサーバ (バージョン情報を持たない古いサーバ) は "0"。
        /// </summary>
        public static string getLTServerVersionInfo(string inServerName)
        {
            string paramPath = "\\\\" + inServerName + "\\LTPreview$\\table\\param.txt";
            try
            {
                if (File.Exists(paramPath))
                {
                    foreach (string line in File.ReadAllLines(paramPath, Encoding.GetEncoding("Shift_JIS")))
                    {
                        if (line.StartsWith(LTSERVER_VERSION))
                        {
                            // Quotes are trimmed from both ends and the number is re-formatted, so
                            // "0125" yields "125". A line whose value does not parse is skipped,
                            // and later lines are still tried.
                            string version = line.Substring(LTSERVER_VERSION.Length).Trim('"');
                            int number;
                            if (int.TryParse(version, out number))
                            {
                                return number.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Also the result when the file is missing, the share cannot be reached, or no line
            // parses.
            return "0";
        }
    }
}
