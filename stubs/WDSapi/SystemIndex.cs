// Windows Search のインデックス (カタログ SystemIndex) とその OLE DB プロバイダ Search.CollatorDSO の代わり:
// SQL を解き、このマシンのインデックス対象フォルダにあるファイルとフォルダから答える。
// 語はファイル名と、読める文書 (テキスト、HTML、PDF は PdfPig) の本文から探す。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace WDSapi
{
    /// <summary>
    /// カタログ SystemIndex への SQL を実行する
    /// </summary>
    public static class SystemIndex
    {
        /// <summary>カタログ名</summary>
        public const string CatalogName = "SystemIndex";

        /// <summary>OLE DB プロバイダ名</summary>
        public const string ProviderName = "Search.CollatorDSO";

        /// <summary>
        /// インデックス対象フォルダ (Windows の「インデックスのオプション」にあたる) を与える環境変数。
        /// Path.PathSeparator 区切り。無ければ利用者のホームフォルダ。
        /// </summary>
        public const string IndexedLocationsVariable = "WDS_INDEXED_LOCATIONS";

        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex SelectRegex = new Regex(@"^\s*SELECT\s+(.+?)\s+FROM\s+""?([\w\.]+)""?(?:\s+WHERE\s+(.*))?$", Options);
        private static readonly Regex ContainsRegex = new Regex(@"CONTAINS\s*\(\s*([\w\.\*""]+)\s*,\s*'((?:[^']|'')*)'\s*\)", Options);
        private static readonly Regex ScopeRegex = new Regex(@"scope\s*=\s*'((?:[^']|'')*)'", Options);
        private static readonly Regex DateRegex = new Regex(@"System\.ItemDate\s*(>=|<=|<>|=|<|>)\s*'([^']*)'", Options);
        private static readonly Regex PhraseRegex = new Regex(@"""([^""]*)""|(\S+)");

        /// <summary>本文の索引 (パス → 更新日時と本文)</summary>
        private static readonly Dictionary<string, KeyValuePair<DateTime, string>> sTextIndex = new Dictionary<string, KeyValuePair<DateTime, string>>();

        /// <summary>
        /// SQL を解いて、答えの行 (SELECT の列の値) を順に返す。解けない SQL は例外。
        /// </summary>
        public static IEnumerable<string[]> Execute(string sql)
        {
            Match select = SelectRegex.Match(sql ?? "");
            if (!select.Success || string.Compare(select.Groups[2].Value, CatalogName, true) != 0)
            {
                throw new ArgumentException("SystemIndex に対する SELECT 文ではありません: " + sql);
            }
            List<string> columns = new List<string>();
            foreach (string column in select.Groups[1].Value.Split(','))
            {
                string name = column.Trim().Trim('"');
                // Only these three columns can be selected here, whereas Windows Search accepts
                // any property of its schema as a column.
                if (name != "System.ItemUrl" && name != "System.ItemPathDisplay" && name != "System.FileName")
                {
                    throw new ArgumentException("列 " + name + " はありません。");
                }
                columns.Add(name);
            }
            Query query = new Query(select.Groups[3].Value);
            return Rows(query, columns);
        }

        private static IEnumerable<string[]> Rows(Query query, List<string> columns)
        {
            // Rows are found by walking the folders, and reading file contents, while the caller
            // reads, not looked up in a stored index as Windows Search does.
            foreach (FileSystemInfo item in Items())
            {
                if (query.Matches(item))
                {
                    string[] row = new string[columns.Count];
                    for (int i = 0; i < row.Length; i++)
                    {
                        row[i] = columns[i] == "System.ItemUrl" ? Url(item)
                            : columns[i] == "System.ItemPathDisplay" ? item.FullName : item.Name;
                    }
                    yield return row;
                }
            }
        }

        private static string Url(FileSystemInfo item)
        {
            return "file:" + item.FullName.Replace('\\', '/');
        }

        /// <summary>
        /// インデックス対象のファイルとフォルダ (隠しファイル・隠しフォルダは対象外) を名前順にたどる
        /// </summary>
        private static IEnumerable<FileSystemInfo> Items()
        {
            string locations = Environment.GetEnvironmentVariable(IndexedLocationsVariable);
            if (string.IsNullOrEmpty(locations))
            {
                locations = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            }
            foreach (string root in locations.Split(new char[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                Stack<DirectoryInfo> folders = new Stack<DirectoryInfo>();
                folders.Push(new DirectoryInfo(root));
                while (folders.Count > 0)
                {
                    DirectoryInfo folder = folders.Pop();
                    FileSystemInfo[] entries;
                    try
                    {
                        entries = folder.GetFileSystemInfos();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    Array.Sort(entries, (a, b) => string.CompareOrdinal(a.Name, b.Name));
                    List<DirectoryInfo> subFolders = new List<DirectoryInfo>();
                    foreach (FileSystemInfo entry in entries)
                    {
                        if (entry.Name.StartsWith(".") || (entry.Attributes & FileAttributes.Hidden) != 0)
                        {
                            continue;
                        }
                        yield return entry;
                        if (entry is DirectoryInfo && (entry.Attributes & FileAttributes.ReparsePoint) == 0)
                        {
                            subFolders.Add((DirectoryInfo)entry);
                        }
                    }
                    for (int i = subFolders.Count - 1; i >= 0; i--)
                    {
                        folders.Push(subFolders[i]);
                    }
                }
            }
        }

        /// <summary>
        /// WHERE 句の条件: 語 (CONTAINS)、スコープ (scope = ... の OR)、種類 (Contains(System.ItemType, ...))、日付 (System.ItemDate)
        /// </summary>
        private class Query
        {
            private readonly List<string> mNamePhrases = new List<string>();
            private readonly List<string> mAnyPhrases = new List<string>();
            private readonly List<string[]> mItemTypes = new List<string[]>();
            private readonly List<string> mScopes = new List<string>();
            private readonly List<KeyValuePair<string, DateTime>> mDates = new List<KeyValuePair<string, DateTime>>();

            public Query(string where)
            {
                // Only CONTAINS, scope and System.ItemDate conditions are read from the WHERE
                // text. Any other condition is ignored, and AND, OR and NOT between conditions are
                // not heeded. Every CONTAINS and date condition must hold, and any one scope is
                // enough, whereas Windows Search evaluates the WHERE clause as written.
                foreach (Match contains in ContainsRegex.Matches(where))
                {
                    string property = contains.Groups[1].Value.Trim('"');
                    string value = contains.Groups[2].Value.Replace("''", "'");
                    if (property == "*")
                    {
                        mAnyPhrases.AddRange(Phrases(value));
                    }
                    else if (string.Compare(property, "System.FileName", true) == 0 || string.Compare(property, "System.ItemName", true) == 0)
                    {
                        mNamePhrases.AddRange(Phrases(value));
                    }
                    else if (string.Compare(property, "System.ItemType", true) == 0)
                    {
                        mItemTypes.Add(Regex.Split(value, @"\s+OR\s+", RegexOptions.IgnoreCase));
                    }
                    else
                    {
                        // CONTAINS on any property other than *, System.FileName, System.ItemName
                        // and System.ItemType fails here, while Windows Search can search many
                        // more properties.
                        throw new ArgumentException("プロパティ " + property + " は検索できません。");
                    }
                }
                foreach (Match scope in ScopeRegex.Matches(where))
                {
                    mScopes.Add(scope.Groups[1].Value.Replace("''", "'"));
                }
                foreach (Match date in DateRegex.Matches(where))
                {
                    mDates.Add(new KeyValuePair<string, DateTime>(date.Groups[1].Value, ParseUtc(date.Groups[2].Value)));
                }
            }

            private static List<string> Phrases(string userQuery)
            {
                List<string> phrases = new List<string>();
                foreach (Match m in PhraseRegex.Matches(userQuery))
                {
                    string phrase = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                    if (phrase.Trim().Length > 0)
                    {
                        phrases.Add(phrase.Trim());
                    }
                }
                return phrases;
            }

            private static DateTime ParseUtc(string value)
            {
                DateTimeStyles styles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal;
                DateTime date;
                if (DateTime.TryParse(value, CultureInfo.CurrentCulture, styles, out date) ||
                    DateTime.TryParse(value, CultureInfo.InvariantCulture, styles, out date))
                {
                    return date;
                }
                throw new FormatException("日付 " + value + " を読めません。");
            }

            public bool Matches(FileSystemInfo item)
            {
                string url = Url(item);
                if (mScopes.Count > 0 && !mScopes.Exists(s => url.StartsWith(s, StringComparison.OrdinalIgnoreCase)))
                {
                    return false;
                }
                string itemType = item is DirectoryInfo ? "Directory" : item.Extension.TrimStart('.');
                foreach (string[] types in mItemTypes)
                {
                    if (!Array.Exists(types, t => string.Compare(t.Trim().TrimStart('.'), itemType, true) == 0))
                    {
                        return false;
                    }
                }
                DateTime itemDate = item.LastWriteTimeUtc;
                foreach (KeyValuePair<string, DateTime> date in mDates)
                {
                    int c = itemDate.CompareTo(date.Value);
                    bool ok = date.Key == ">=" ? c >= 0 : date.Key == "<=" ? c <= 0 : date.Key == ">" ? c > 0
                        : date.Key == "<" ? c < 0 : date.Key == "=" ? c == 0 : c != 0;
                    if (!ok)
                    {
                        return false;
                    }
                }
                foreach (string phrase in mNamePhrases)
                {
                    if (!Contains(item.Name, phrase))
                    {
                        return false;
                    }
                }
                foreach (string phrase in mAnyPhrases)
                {
                    if (!Contains(item.Name, phrase) && !(item is FileInfo && Contains(Text((FileInfo)item), phrase)))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 語 (大文字小文字は区別しない。* は任意の文字列) を含むか
        /// </summary>
        private static bool Contains(string text, string phrase)
        {
            // A phrase matches any substring regardless of case, and * spans any text, so "rep*rt"
            // is found inside "Quarterly_Report.txt". Windows Search CONTAINS instead matches
            // whole words, or word prefixes for a trailing *.
            int position = 0;
            foreach (string part in phrase.Split('*'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                int found = text.IndexOf(part, position, StringComparison.OrdinalIgnoreCase);
                if (found < 0)
                {
                    return false;
                }
                position = found + part.Length;
            }
            return true;
        }

        /// <summary>
        /// 文書の本文。読めない種類・読めないファイルは空。更新日時が変わるまで索引に持つ。
        /// </summary>
        private static string Text(FileInfo file)
        {
            string ext = file.Extension.ToLowerInvariant();
            bool isPdf = ext == ".pdf";
            bool isHtml = ext == ".htm" || ext == ".html";
            bool isText = isHtml || ext == ".txt" || ext == ".csv" || ext == ".log" || ext == ".xml" || ext == ".url";
            // Only the contents of text, HTML and PDF files up to 64 MB are searched, and every
            // other file matches by name only. Windows Search reads the contents of many more
            // types through installed filters.
            if ((!isPdf && !isText) || file.Length > 64 * 1024 * 1024)
            {
                return "";
            }
            lock (sTextIndex)
            {
                KeyValuePair<DateTime, string> indexed;
                if (sTextIndex.TryGetValue(file.FullName, out indexed) && indexed.Key == file.LastWriteTimeUtc)
                {
                    return indexed.Value;
                }
            }
            string text = "";
            try
            {
                text = isPdf ? PdfText(file.FullName) : PlainText(file.FullName);
                if (isHtml)
                {
                    text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " "));
                }
            }
            catch (Exception)
            {
                // 壊れた文書は名前だけで探す
            }
            lock (sTextIndex)
            {
                sTextIndex[file.FullName] = new KeyValuePair<DateTime, string>(file.LastWriteTimeUtc, text);
            }
            return text;
        }

        private static string PdfText(string path)
        {
            StringBuilder text = new StringBuilder();
            using (PdfDocument document = PdfDocument.Open(path))
            {
                foreach (Page page in document.GetPages())
                {
                    foreach (Word word in page.GetWords())
                    {
                        text.Append(word.Text).Append(' ');
                    }
                    text.Append('\n');
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// テキストファイル: BOM があればそれに、無ければ UTF-8、UTF-8 として読めなければ Shift_JIS で読む
        /// </summary>
        private static string PlainText(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            using (StreamReader bom = new StreamReader(new MemoryStream(bytes), new UTF8Encoding(false, true), true))
            {
                try
                {
                    return bom.ReadToEnd();
                }
                catch (DecoderFallbackException)
                {
                    return Encoding.GetEncoding("Shift_JIS").GetString(bytes);
                }
            }
        }
    }
}
