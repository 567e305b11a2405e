using System;
using System.Collections.Generic;

namespace LeafThrough
{
    /// <summary>
    /// Notes文書の検索
    /// </summary>
    public class FastMultiViewerNotes
    {
        /// <summary>
        /// Notesクライアントのパスワード
        /// </summary>
        public static string notesPassword;

        /// <summary>
        /// Notesデータベースをキーワードで検索する
        /// </summary>
        public static List<string> Search(string uri, string keyword)
        {
            throw new NotImplementedException("search: FastMultiViewerNotes.Search");
        }
    }
}
