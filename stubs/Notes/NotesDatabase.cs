// 代替: Notes (Domino サーバ上の Notes データベースと Notes クライアント)。この環境には Notes がないので、
// データベースをこの機械のフォルダで表す: $NOTES_DATA (既定は実行ファイルのフォルダの Notes) / <サーバ> / <データベース>。
// データベースの下のフォルダが Notes のフォルダ、各ファイルが文書 (件名 = ファイル名、添付ファイル = そのファイル)。
// 文書の ID は、データベース内の相対パスから作る 32 桁の 16 進 (UNID の形)。
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NotesAccess
{
	/// <summary>Notes データベース (サーバ + データベースファイル名)</summary>
	public class NotesDatabase
	{
		readonly string mPath;

		/// <summary>データベースを開く (クライアントのパスワードでの認証はこの代替では行わない)</summary>
		public NotesDatabase(string inServer, string inDatabase, string inPassword)
		{
			string data = Environment.GetEnvironmentVariable("NOTES_DATA");
			if (String.IsNullOrEmpty(data))
				data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Notes");
			mPath = Path.Combine(Path.Combine(data, inServer ?? ""), inDatabase ?? "");
		}

		/// <summary>データベースが開けたか</summary>
		public bool IsOpen
		{
			get { return Directory.Exists(mPath); }
		}

		/// <summary>フォルダ (\ 区切り、"" はデータベース全体の最上位) の文書</summary>
		public List<NotesDocument> GetDocuments(string inFolder, bool inSubFolders)
		{
			List<NotesDocument> docs = new List<NotesDocument>();
			string folder = Path.Combine(mPath, (inFolder ?? "").Replace('\\', Path.DirectorySeparatorChar));
			if (IsOpen && Directory.Exists(folder))
			{
				string[] files = Directory.GetFiles(folder, "*", inSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
					docs.Add(new NotesDocument(file, file.Substring(mPath.Length + 1)));
			}
			return docs;
		}

		/// <summary>件名か本文 (テキストの添付ファイル) に語をすべて含む文書</summary>
		public List<NotesDocument> Search(string inKeyword)
		{
			List<NotesDocument> hits = new List<NotesDocument>();
			string[] words = inKeyword.ToLower().Split(new[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (NotesDocument doc in GetDocuments("", true))
			{
				string text = doc.Subject.ToLower();
				if (doc.AttachmentName.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
					text += "\n" + File.ReadAllText(doc.FilePath).ToLower();
				if (Array.TrueForAll(words, w => text.Contains(w)))
					hits.Add(doc);
			}
			return hits;
		}
	}

	/// <summary>Notes 文書</summary>
	public class NotesDocument
	{
		internal readonly string FilePath;

		internal NotesDocument(string inFile, string inRelative)
		{
			FilePath = inFile;
			Folder = Path.GetDirectoryName(inRelative).Replace(Path.DirectorySeparatorChar, '\\');
			AttachmentName = Path.GetFileName(inFile);
			Subject = Path.GetFileNameWithoutExtension(inFile);
			// The ID comes from the relative path, so moving or renaming the file gives a new ID
			// in this stub. A real Notes document keeps its universal ID when it is filed in
			// another folder.
			using (MD5 md5 = MD5.Create())
				UniversalID = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(inRelative))).Replace("-", "");
		}

		/// <summary>文書の ID</summary>
		public string UniversalID { get; private set; }
		/// <summary>件名</summary>
		public string Subject { get; private set; }
		/// <summary>文書のある Notes のフォルダ (\ 区切り)</summary>
		public string Folder { get; private set; }
		/// <summary>添付ファイル名</summary>
		public string AttachmentName { get; private set; }

		/// <summary>添付ファイルを取り出す</summary>
		public void ExtractAttachment(string inPath)
		{
			File.Copy(FilePath, inPath, true);
		}
	}
}
