/*
 * End-to-end keyword search tests. Each test gets a fresh temp home holding a Mono registry key
 * and a docs folder of three text files and two PDFs built with PdfPig. Start runs this same
 * assembly as a separate mono process and passes the scenario, folder and search text through
 * environment variables. It then reads the child's "name=value" output lines into a dictionary,
 * and the tests assert on those values. Dispose removes the home and any search history left next
 * to the binaries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace LeafThroughSearch.Tests
{
	/// <summary>
	/// キーワード検索: LeafThrough を子プロセスで起動し (Program.Main から、使用許諾には利用者として同意)、
	/// ツリーで文書のフォルダを選んで検索ダイアログから探す。Windows Search の代わり (stubs/WDSapi) の
	/// インデックス対象フォルダ (WDS_INDEXED_LOCATIONS) はテストの文書フォルダ。
	/// 各テストは空の設定フォルダ (XDG_CONFIG_HOME) と一時フォルダの Mono レジストリから始まる。
	/// </summary>
	public sealed class SearchTests : IDisposable
	{
		/// <summary>
		/// The folder of the test assembly. It is the child's working directory and the place where
		/// .searchlog is left.
		/// </summary>
		static readonly string Bin = Path.GetDirectoryName(typeof(User).Assembly.Location);
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own home and
		/// configuration.
		/// </summary>
		readonly string mHome = Path.Combine(Path.GetTempPath(), "LTSearchTests-" + Guid.NewGuid().ToString("N"));
		readonly string mDocs;

		public SearchTests()
		{
			string key = Path.Combine(mHome, "reg/LocalMachine/software/microsoft/net framework setup/ndp/v3.0/setup");
			Directory.CreateDirectory(key);
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"InstallSuccess\" type=\"int\">1</value></values>");
			mDocs = Path.Combine(mHome, "docs");
			Directory.CreateDirectory(mDocs);

			// 語 zebrafish は memo.txt の本文 (2001 年の文書)、zebrafish-list.txt の名前、report.pdf の 2 ページ目にある
			File.WriteAllText(Path.Combine(mDocs, "memo.txt"), "Remember to feed the zebrafish on Monday.\n");
			// Dated 2001 so that the "date=3" case leaves memo.txt out; the other files keep the
			// current time.
			File.SetLastWriteTime(Path.Combine(mDocs, "memo.txt"), new DateTime(2001, 5, 1));
			File.WriteAllText(Path.Combine(mDocs, "zebrafish-list.txt"), "photo1, photo2\n");
			File.WriteAllText(Path.Combine(mDocs, "shopping.txt"), "milk, bread\n");
			Pdf("report.pdf", "Quarterly report", "The zebrafish tank was cleaned.");
			Pdf("budget.pdf", "Budget for office chairs");
		}

		public void Dispose()
		{
			Directory.Delete(mHome, true);
			// 検索履歴はウィンドウが最後の LeafThrough のときだけ終了時に消える。子プロセスは LeafThrough.exe の名前で
			// 数えられないので、残った履歴をここで消す
			if (Directory.Exists(Path.Combine(Bin, ".searchlog")))
			{
				Directory.Delete(Path.Combine(Bin, ".searchlog"), true);
			}
		}

		/// <summary>
		/// Adds one page per string, 595 by 842 points, with the text in 14 pt Helvetica at (60,
		/// 760). report.pdf therefore gets two pages and budget.pdf one.
		/// </summary>
		void Pdf(string name, params string[] pages)
		{
			PdfDocumentBuilder builder = new PdfDocumentBuilder();
			PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
			foreach (string text in pages)
			{
				builder.AddPage(595, 842).AddText(text, 14, new PdfPoint(60, 760), font);
			}
			File.WriteAllBytes(Path.Combine(mDocs, name), builder.Build());
		}

		/// <summary>子プロセスで起動して、利用者が見たもの (名前=値) を返す</summary>
		Dictionary<string, string> Start(string scenario, string folder, string search = "")
		{
			// Runs this test assembly itself under mono; its entry point is User.Main.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(User).Assembly.Location + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = Bin;
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(mHome, "reg");
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(mHome, "config");
			info.EnvironmentVariables["WDS_INDEXED_LOCATIONS"] = mDocs;
			// The three LT_TEST_* variables are read by User in the child. search may be empty,
			// meaning no keyword.
			info.EnvironmentVariables["LT_TEST_SCENARIO"] = scenario;
			info.EnvironmentVariables["LT_TEST_FOLDER"] = folder;
			info.EnvironmentVariables["LT_TEST_SEARCH"] = search;

			Dictionary<string, string> seen = new Dictionary<string, string>();
			using (Process process = new Process())
			{
				process.StartInfo = info;
				process.OutputDataReceived += (sender, e) =>
				{
					// The event runs on a pool thread, hence the lock. A null Data marks the end
					// of the stream. Lines with no '=', or with '=' first, are ignored, and only
					// the first '=' splits, so "A=b=c" gives the key A with the value "b=c". A
					// repeated name keeps its last value.
					int eq = e.Data == null ? -1 : e.Data.IndexOf('=');
					if (eq > 0)
					{
						lock (seen) { seen[e.Data.Substring(0, eq)] = e.Data.Substring(eq + 1); }
					}
				};
				process.Start();
				process.BeginOutputReadLine();
				// Kills the child after 120 s. The second WaitForExit, with no timeout, also waits
				// for the redirected output to finish, so seen is complete afterwards.
				if (!process.WaitForExit(120000))
				{
					process.Kill();
				}
				process.WaitForExit();
			}
			// The last step prints DONE, so a missing DONE means the child crashed, hung or was
			// killed; the message lists every pair received.
			Assert.True(seen.ContainsKey("DONE"), "the scenario did not finish: " + String.Join(", ", seen));
			return seen;
		}

		/// <summary>
		/// The spec is "word;-TYPE;date=N". Expected names are sorted by ordinal and joined with
		/// '|', matching how User reports them.
		/// </summary>
		[Theory]
		[InlineData("zebrafish", "memo.txt|report.pdf|zebrafish-list.txt")]     // 本文 (テキスト、PDF) と名前
		[InlineData("zebrafish;-TXT", "report.pdf")]                           // チェックした種類だけ
		[InlineData("zebrafish;date=3", "report.pdf|zebrafish-list.txt")]      // 1 年以内: memo.txt は 2001 年
		[InlineData("absentword", "")]
		[InlineData("", "budget.pdf|memo.txt|report.pdf|shopping.txt|zebrafish-list.txt")]   // 語なし: 種類の合う文書すべて
		public void Search_ShowsInTheViewerExactlyTheDocumentsThatMatch(string search, string expected)
		{
			Dictionary<string, string> seen = Start("search", mDocs, search);

			Assert.Equal(expected, seen["RESULTS1"]);
			// An empty expected string counts as 0 results, because Split would return one empty
			// element; "a|b" counts as 2.
			int count = expected.Length == 0 ? 0 : expected.Split('|').Length;
			Assert.Equal(count + " results", seen["LABEL1"]);
			// Only the text before the first ';' is the keyword, so "zebrafish;-TXT" expects the
			// node "zebrafish (mDocs)".
			Assert.Equal(search.Split(';')[0] + " (" + mDocs + ")", seen["NODES"]);
		}

		[Fact]
		public void FirstSearchAfterAFreshStart_SearchesLocal()
		{
			// "Local" is what the fresh scenario waits for in the place box, since no folder is
			// selected there.
			Dictionary<string, string> seen = Start("fresh", "Local", "zebrafish");

			Assert.Equal("memo.txt|report.pdf|zebrafish-list.txt", seen["RESULTS1"]);
			Assert.Equal("zebrafish (Local)", seen["NODES"]);
		}

		[Fact]
		public void Search_InTheRootFolder_SearchesThere()
		{
			Dictionary<string, string> seen = Start("search", "/", "zebrafish");

			Assert.Equal("memo.txt|report.pdf|zebrafish-list.txt", seen["RESULTS1"]);
			Assert.Equal("zebrafish (/)", seen["NODES"]);
		}

		[Fact]
		public void Search_InAFolder_LeavesOutItsSiblingWithTheSamePrefix()
		{
			// "sub" is a string prefix of "sub2", so a prefix-only folder match would also return
			// next.txt.
			Directory.CreateDirectory(Path.Combine(mDocs, "sub"));
			Directory.CreateDirectory(Path.Combine(mDocs, "sub2"));
			File.WriteAllText(Path.Combine(mDocs, "sub", "in.txt"), "zebrafish\n");
			File.WriteAllText(Path.Combine(mDocs, "sub2", "next.txt"), "zebrafish\n");

			Dictionary<string, string> seen = Start("search", Path.Combine(mDocs, "sub"), "zebrafish");

			Assert.Equal("in.txt", seen["RESULTS1"]);
		}

		[Fact]
		public void SearchNode_BringsItsResultsBackFromTheHistory()
		{
			// The history scenario searches "zebrafish", then "budget", then selects the first
			// search node again.
			Dictionary<string, string> seen = Start("history", mDocs);

			Assert.Equal("budget.pdf", seen["RESULTS2"]);
			Assert.Equal("zebrafish (" + mDocs + ")|budget (" + mDocs + ")", seen["NODES"]);
			Assert.Equal("memo.txt|report.pdf|zebrafish-list.txt", seen["RESULTS_AGAIN"]);
			// HIGHLIGHT1 is the highlight word after the first search.
			Assert.Equal("zebrafish", seen["HIGHLIGHT1"]);
		}

		[Fact]
		public void Search_StopsAt1000Hits()
		{
			string many = Path.Combine(mDocs, "many");
			Directory.CreateDirectory(many);
			// Since i <= 1000, this makes 1001 empty files from hit-0000 to hit-1001-less-one, one
			// more than the 1000 expected. Each name contains "hit".
			for (int i = 0; i <= 1000; i++)
			{
				File.WriteAllText(Path.Combine(many, "hit-" + i.ToString("D4") + ".txt"), "");
			}

			Dictionary<string, string> seen = Start("search", many, "hit");

			Assert.Equal("1000 results", seen["LABEL1"]);
		}

		[Fact]
		public void SearchSettings_ComeBackAfterARestart()
		{
			// Two processes share one mHome and so one configuration folder: the first changes the
			// settings and closes the dialog, the second reads them back.
			Start("settings", mDocs);
			Dictionary<string, string> seen = Start("dialog", mDocs);

			Assert.Equal("2", seen["OBJECT"]);
			Assert.Equal("4", seen["DATE"]);
			Assert.Equal("2020-01-02", seen["START"]);
			Assert.Equal("2020-03-04", seen["END"]);
			Assert.Equal("PDF|GIF", seen["UNCHECKED"]);
			// The texts of the Object, Date and FileType expand buttons, in that order. Only the
			// Date button was clicked in the first run.
			Assert.Equal("+-+", seen["EXPANDED"]);
		}
	}
}
