// 代替: LT サーバ (プレビューサーバ)。この環境には LT サーバがないので、クライアント (LeafThrough) が
// 共有フォルダに置く要求ファイルに、共有フォルダの中身から答える。
//   mono LTServerStandIn.exe <サーバのフォルダ> [-name localhost] [-version 125] [-refuse クライアント名[,…]]
// <サーバのフォルダ> の下のフォルダがサーバの共有: LTService$ (接続・切断), LTSearch$ (検索),
// LTPreview$ (プレビューと table\param.txt), それ以外 ($ で終わらないもの) は文書の共有。
// クライアントの \\<name>\<共有> は MONO_IOMAP=all で /<name>/<共有> になるので、起動時に
// /<name> を <サーバのフォルダ> へのシンボリックリンクにする (既にある別のリンクは張り替える)。
// ファイルは Shift_JIS の **KEY:"値" 形式。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace LTServerStandIn
{
	public static class LTServer
	{
		static readonly Encoding SJIS = Encoding.GetEncoding("Shift_JIS");
		static string mRoot;
		static string mName = "localhost";
		static readonly List<string> mRefused = new List<string>();
		static readonly List<string> mConnected = new List<string>();

		public static int Main(string[] args)
		{
			string version = "125";
			mRoot = Path.GetFullPath(args[0]);
			for (int i = 1; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "-name") mName = args[i + 1];
				else if (args[i] == "-version") version = args[i + 1];
				else if (args[i] == "-refuse") mRefused.AddRange(args[i + 1].ToUpper().Split(','));
			}
			foreach (string dir in new[] { "LTService$/Request", "LTService$/Response", "LTSearch$/Request", "LTSearch$/Result", "LTPreview$/table" })
				Directory.CreateDirectory(Path.Combine(mRoot, dir));
			File.WriteAllText(Path.Combine(mRoot, "LTPreview$/table/param.txt"), "**LTSERVER_VERSION:\"" + version + "\"\r\n**DOCUWORKS_SUPPORT:\"0\"\r\n", SJIS);
			if (!LinkServerName())
				return 1;
			Console.WriteLine("LT server stand-in: \\\\" + mName + " = " + mRoot);
			while (true)
			{
				Answer("LTService$/Request", "LTService$/Response", Connect);
				Answer("LTSearch$/Request", "LTSearch$/Result", Search);
				Thread.Sleep(200);
			}
		}

		[DllImport("libc")] static extern int symlink(string target, string link);
		[DllImport("libc")] static extern int readlink(string link, byte[] buf, int size);
		[DllImport("libc")] static extern int unlink(string link);

		/// <summary>
		/// /<name> をサーバのフォルダへのリンクにする。Windows のサーバ名は大文字小文字を区別しないが
		/// Linux のパスは区別するので、小文字と大文字の名前 (/localhost と /LOCALHOST) も張る
		/// </summary>
		static bool LinkServerName()
		{
			foreach (string name in new List<string> { mName, mName.ToLower(), mName.ToUpper() })
			{
				string link = "/" + name;
				if (readlink(link, new byte[4096], 4096) >= 0)
					unlink(link);
				else if (Directory.Exists(link) || File.Exists(link))
				{
					Console.Error.WriteLine(link + " is not a symbolic link: pick another -name");
					return false;
				}
				if (symlink(mRoot, link) != 0)
					return false;
			}
			return true;
		}

		/// <summary>要求フォルダの各ファイルに答え、Re_<名前> を応答フォルダに置く (書き終えてから移す)</summary>
		static void Answer(string requestDir, string responseDir, Func<Dictionary<string, string>, List<string>, List<string>> answer)
		{
			foreach (string request in Directory.GetFiles(Path.Combine(mRoot, requestDir)))
			{
				List<string> lines;
				try { lines = new List<string>(File.ReadAllLines(request, SJIS)); }
				catch (IOException) { continue; }
				if (!lines.Contains("**END:"))
					continue;	// 書きかけ
				File.Delete(request);
				Dictionary<string, string> keys = new Dictionary<string, string>();
				foreach (string line in lines)
				{
					Match m = Regex.Match(line, "^(\\*\\*[A-Z_]+:)\"(.*)\"$");
					if (m.Success) keys[m.Groups[1].Value] = m.Groups[2].Value;
				}
				string name = Path.GetFileName(request);
				string temp = Path.Combine(mRoot, responseDir, "." + name);
				File.WriteAllLines(temp, answer(keys, lines), SJIS);
				File.Move(temp, Path.Combine(mRoot, responseDir, "Re_" + name));
				Console.WriteLine(requestDir + ": " + name);
			}
		}

		static string Get(Dictionary<string, string> keys, string key)
		{
			string value;
			return keys.TryGetValue(key, out value) ? value : "";
		}

		/// <summary>接続・切断の要求: 拒否リストのクライアントは接続不可、接続していないクライアントは切断不可</summary>
		static List<string> Connect(Dictionary<string, string> keys, List<string> lines)
		{
			string client = Get(keys, "**CLIENT_MACHINE_NAME:").ToUpper();
			List<string> res = new List<string>();
			if (Get(keys, "**REQUEST_CONNECT:") == "1")
			{
				bool ok = !mRefused.Contains(client);
				if (ok && !mConnected.Contains(client)) mConnected.Add(client);
				res.Add("**ENABLE_TO_CONNECT:\"" + (ok ? "1" : "0") + "\"");
				res.Add("**MESSAGE_ABOUT_CONNECT_REQUEST:\"" + (ok ? mName + " に接続しました。" : client + " は " + mName + " への接続を許可されていません。") + "\"");
			}
			if (Get(keys, "**REQUEST_DISCONNECT:") == "1")
			{
				bool ok = mConnected.Remove(client);
				res.Add("**ENABLE_TO_DISCONNECT:\"" + (ok ? "1" : "0") + "\"");
				res.Add("**MESSAGE_ABOUT_DISCONNECT_REQUEST:\"" + (ok ? mName + " から切断しました。" : client + " は " + mName + " に接続していません。") + "\"");
			}
			res.Add("**END:");
			return res;
		}

		/// <summary>
		/// 検索の要求: TARGET_SERVER (\\サーバ\共有\…、空ならこのサーバの全共有) の下から、キーワードの語をすべて
		/// 名前 (* は任意の文字列) またはテキストファイルの本文に含むものを、QUERY_WHERE_RESTRICTIONS の
		/// 種類 (Contains(System.ItemType, '…')) と日付 (System.ItemDate) で絞って UNC パスで返す。
		/// </summary>
		static List<string> Search(Dictionary<string, string> keys, List<string> lines)
		{
			string target = Get(keys, "**TARGET_SERVER:").TrimEnd('\\');
			List<string> roots = new List<string>();
			if (target.Length > 0)
				roots.Add(target);
			else
				foreach (string share in Directory.GetDirectories(mRoot))
					if (!share.EndsWith("$"))
						roots.Add("\\\\" + mName + "\\" + Path.GetFileName(share));

			string where = Get(keys, "**QUERY_WHERE_RESTRICTIONS:");
			// Only a Contains(System.ItemType, …) clause and System.ItemDate >= or < clauses are
			// read from the restriction. Any other condition in it is ignored, whereas Windows
			// Search applies the whole WHERE clause.
			Match types = Regex.Match(where, "Contains\\(System.ItemType, '([^']*)'\\)");
			List<string> exts = new List<string>(types.Success ? Regex.Split(types.Groups[1].Value.ToLower(), " or ") : new string[0]);
			DateTime from = DateTime.MinValue, to = DateTime.MaxValue;
			foreach (Match m in Regex.Matches(where, "System.ItemDate (>=|<) '([^']*)'"))
			{
				DateTime d;
				if (DateTime.TryParse(m.Groups[2].Value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out d)
					|| DateTime.TryParse(m.Groups[2].Value, CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out d))
				{
					if (m.Groups[1].Value == ">=") from = d; else to = d;
				}
			}
			string[] words = Get(keys, "**KEY_WORD:").ToLower().Split(new[] { ' ', '　', '"' }, StringSplitOptions.RemoveEmptyEntries);

			List<string> res = new List<string> { "**VERSION:\"1.0\"", "**RESULT_FILES:" };
			foreach (string root in roots)
			{
				string local = LocalPath(root);
				if (!Directory.Exists(local))
					continue;
				foreach (string entry in Directory.GetFileSystemEntries(local, "*", SearchOption.AllDirectories))
				{
					bool isDir = Directory.Exists(entry);
					string ext = isDir ? "" : Path.GetExtension(entry).TrimStart('.').ToLower();
					if (exts.Count > 0 && !(isDir ? exts.Contains("folder") || exts.Contains("directory") : exts.Contains(ext)))
						continue;
					DateTime time = File.GetLastWriteTimeUtc(entry);
					if (time < from || time >= to || !Matches(entry, isDir, words))
						continue;
					res.Add(root + entry.Substring(local.Length).Replace('/', '\\'));
					if (res.Count >= 1002)
						break;
				}
			}
			res.Add("**END:");
			return res;
		}

		/// <summary>\\サーバ\共有\… のこの機械での場所 (MONO_IOMAP と同じ読み替え)</summary>
		static string LocalPath(string unc)
		{
			return "/" + unc.TrimStart('\\').Replace('\\', '/');
		}

		static bool Matches(string entry, bool isDir, string[] words)
		{
			string name = Path.GetFileName(entry).ToLower();
			string text = null;
			foreach (string word in words)
			{
				string rest = name;
				bool inName = true;
				foreach (string piece in word.Split('*'))
				{
					int i = rest.IndexOf(piece);
					if (i < 0) { inName = false; break; }
					rest = rest.Substring(i + piece.Length);
				}
				if (inName)
					continue;
				if (text == null)
					text = (!isDir && Regex.IsMatch(name, "\\.(txt|csv|htm|html)$")) ? File.ReadAllText(entry).ToLower() : "";
				if (word.Contains("*") || !text.Contains(word))
					return false;
			}
			return true;
		}
	}
}
