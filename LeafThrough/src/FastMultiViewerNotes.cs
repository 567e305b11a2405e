/*
 * Maps a pipe-separated Notes path onto a database and turns each document it returns into a local
 * file by extracting its attachment into a folder per server, database and document under the
 * viewer's temp path. GetDocuments and Search both open through open and extract through extract,
 * so callers always receive file paths rather than document objects. An attachment that was
 * already extracted is reused. notesPassword has to be assigned before any database is opened,
 * because open and ConnectionTest pass it on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NotesAccess;

namespace LeafThrough
{
    /// <summary>
    /// Notes文書の一覧と検索。
    /// Notes のパスは "Notes|サーバ|データベース[|フォルダ]"。文書は添付ファイルを
    /// 一時フォルダ\Notes\サーバ\データベース\文書ID\ に取り出し、そのファイルをビューアに渡す。
    /// </summary>
    public class FastMultiViewerNotes
    {
        /// <summary>
        /// Notesクライアントのパスワード
        /// </summary>
        public static string notesPassword;

        /// <summary>
        /// Notes のパスを サーバ・データベース・フォルダ に分ける
        /// </summary>
        private static NotesDatabase open(string inNotesPath, out string outServer, out string outDatabase, out string outFolder)
        {
            // Field 0 is the leading tag and is not checked. For "Notes|srv|db.nsf" this gives
            // server "srv", database "db.nsf" and an empty folder; a field that is missing becomes
            // an empty string instead of throwing.
            string[] parts = inNotesPath.Split('|');
            outServer = parts.Length > 1 ? parts[1] : "";
            outDatabase = parts.Length > 2 ? parts[2] : "";
            outFolder = parts.Length > 3 ? parts[3] : "";
            // The database object is created even when the server or database is empty, so each
            // caller tests those outputs itself.
            return new NotesDatabase(outServer, outDatabase, notesPassword);
        }

        /// <summary>
        /// 文書の添付ファイルを取り出したパス
        /// </summary>
        private static string extract(NotesDocument inDoc, string inServer, string inDatabase)
        {
            // The temp path and "Notes" are joined by plain concatenation, so the layout depends
            // on GetTempPath ending in a separator; the rest is server, database and UniversalID,
            // one folder level each.
            string dir = Path.Combine(Path.Combine(Path.Combine(FastMultiViewerControl.GetTempPath() + "Notes", inServer), inDatabase), inDoc.UniversalID);
            string path = Path.Combine(dir, inDoc.AttachmentName);
            // If a file already exists at the path it is returned as is, so the attachment is
            // extracted only once until that copy is removed.
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(dir);
                inDoc.ExtractAttachment(path);
            }
            return path;
        }

        /// <summary>
        /// サーバのデータベースに接続できるか
        /// </summary>
        public static bool ConnectionTest(string inServer, string inDatabase)
        {
            // Short-circuits, so an empty server or database returns false without creating a
            // database object.
            return inServer.Length > 0 && inDatabase.Length > 0 && new NotesDatabase(inServer, inDatabase, notesPassword).IsOpen;
        }

        /// <summary>
        /// Notes のフォルダの文書を files に加え、1 件ごとに addFileFunc を呼ぶ (最大 maxFiles 件)
        /// </summary>
        public static void GetDocuments(List<string> files, string notesPath, bool subFolderSW, int maxFiles, Action<string> addFileFunc)
        {
            string server, database, folder;
            NotesDatabase db = open(notesPath, out server, out database, out folder);
            // An incomplete path adds nothing and raises no error.
            if (server.Length == 0 || database.Length == 0)
            {
                return;
            }
            foreach (NotesDocument doc in db.GetDocuments(folder, subFolderSW))
            {
                // The limit applies to the whole shared list, not to this call, so a list that
                // already holds maxFiles entries receives nothing more.
                if (files.Count >= maxFiles)
                {
                    break;
                }
                string path = extract(doc, server, database);
                files.Add(path);
                // The callback is optional and runs once per document, after the path has been
                // added to the list.
                if (addFileFunc != null)
                {
                    addFileFunc(path);
                }
            }
        }

        /// <summary>
        /// Notesデータベースをキーワードで検索する
        /// </summary>
        /// <param name="uri">Notes のパス (Notes|サーバ|データベース)</param>
        /// <param name="keyword">キーワード</param>
        public static List<string> Search(string uri, string keyword)
        {
            string server, database, folder;
            NotesDatabase db = open(uri, out server, out database, out folder);
            List<string> results = new List<string>();
            // Unlike GetDocuments, there is no empty-server check and no count limit, and the
            // folder part of the path is ignored.
            foreach (NotesDocument doc in db.Search(keyword))
            {
                results.Add(extract(doc, server, database));
            }
            return results;
        }
    }
}
