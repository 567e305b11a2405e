using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LeafThrough.SearchByKeyword
{
    /// <summary>
    /// 一回分の検索 (キーワード＋検索場所) の結果ログ。
    /// 結果は作業フォルダ .searchlog の SearchLog_(ログ番号).log に Shift_JIS で
    /// **SEARCH_KEYWORD:"…" / **SEARCH_PLACE:"…" / **RESULT_FILES: / パス (1 行 1 件) / **END: の順に書く。
    /// </summary>
    class SearchHistory
    {
        private const string SEARCH_LOG_DIRNAME = ".searchlog";
        private const string SEARCH_LOG_NAME_STARTWITH = "SearchLog_";
        private const string SEARCH_LOG_EXTENSION = ".log";
        private const string SEARCH_KEYWORD = "**SEARCH_KEYWORD:";
        private const string SEARCH_PLACE = "**SEARCH_PLACE:";
        private const string RESULT_FILES = "**RESULT_FILES:";
        private const string END_MARK = "**END:";

        private string mSearchKeyword;
        private string mSearchPlace;
        private string mLogFilePath;

        public SearchHistory(string inKeyword, string inPlace, int inLogNo) {
            mSearchKeyword = inKeyword;
            mSearchPlace = inPlace;
            mLogFilePath = Path.Combine(getSearchLogDir(), SEARCH_LOG_NAME_STARTWITH + inLogNo + SEARCH_LOG_EXTENSION);
        }

        public string SearchKeyword {
            get { return mSearchKeyword; }
        }

        public string SearchPlace {
            get { return mSearchPlace; }
        }

        private static string getSearchLogDir() {
            return Path.Combine(Directory.GetCurrentDirectory(), SEARCH_LOG_DIRNAME);
        }

        /// <summary>
        /// 検索結果をログファイルに書く (前回のログは置き換える)。
        /// </summary>
        /// <param name="inResults">検索結果のパス (null は 0 件)</param>
        public void writeResultLog(List<string> inResults) {
            Directory.CreateDirectory(getSearchLogDir());
            using (StreamWriter sw = new StreamWriter(mLogFilePath, false, Encoding.GetEncoding("Shift_JIS"))) {
                sw.WriteLine(SEARCH_KEYWORD + "\"" + mSearchKeyword + "\"");
                sw.WriteLine(SEARCH_PLACE + "\"" + mSearchPlace + "\"");
                sw.WriteLine(RESULT_FILES);
                if (inResults != null) {
                    foreach (string path in inResults) {
                        sw.WriteLine(path);
                    }
                }
                sw.WriteLine(END_MARK);
            }
        }

        /// <summary>
        /// ログファイルから検索結果を読む。ログが無ければ null。
        /// </summary>
        public List<string> readSearchLog() {
            if (!File.Exists(mLogFilePath)) {
                return null;
            }
            List<string> rList = null;
            foreach (string line in File.ReadAllLines(mLogFilePath, Encoding.GetEncoding("Shift_JIS"))) {
                if (line.StartsWith(END_MARK)) {
                    break;
                } else if (line.StartsWith(RESULT_FILES)) {
                    rList = new List<string>();
                } else if (rList != null) {
                    rList.Add(line);
                }
            }
            return rList;
        }

        /// <summary>
        /// 検索結果ログのフォルダを削除する。
        /// </summary>
        public static void delSearchLogDir() {
            if (Directory.Exists(getSearchLogDir())) {
                Directory.Delete(getSearchLogDir(), true);
            }
        }
    }
}
