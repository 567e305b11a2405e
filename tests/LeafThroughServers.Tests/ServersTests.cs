/*
 * Runs end-to-end server tests by launching the test assembly itself under mono as a child
 * process, whose User class plays one scenario against LeafThrough. Each test prepares servers
 * through the Machine fixture and writes a param.txt into its own config folder. Start passes the
 * scenario and server addresses to the child only through environment variables, and reads its
 * results back only as name=value lines on standard output. Dispose stops the LT server and
 * deletes the config folder after every test. The last theory instead calls the connect request in
 * this process, against a fake share tree reached through a symlink.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using LeafThrough;
using Xunit;

namespace LeafThroughServers.Tests
{
	/// <summary>
	/// LT サーバ (代替)、WebDAV サーバ (lighttpd)、Notes (代替) をこの機械に置き、LeafThrough を起動して
	/// 利用者の操作でつなぐ。各テストは自分の設定フォルダ (XDG_CONFIG_HOME) から始まる。
	/// </summary>
	public sealed class ServersTests : IClassFixture<Machine>, IDisposable
	{
		/// <summary>
		/// symlink and unlink are called straight from the C library so the last theory can point
		/// the absolute path "/" + Machine.Server at its own folder; both return 0 on success.
		/// </summary>
		[DllImport("libc")] static extern int symlink(string target, string link);
		[DllImport("libc")] static extern int unlink(string link);

		readonly Machine mMachine;
		/// <summary>
		/// xUnit creates a new instance of this class for each test, so each test gets its own
		/// config folder and param.txt.
		/// </summary>
		readonly string mConfig = Path.Combine(Path.GetTempPath(), "LTServersTests-config-" + Guid.NewGuid().ToString("N"));

		public ServersTests(Machine machine)
		{
			mMachine = machine;
		}

		public void Dispose()
		{
			// Runs after each test, including failed ones, so a server that a failing test started
			// does not outlive that test.
			mMachine.StopLTServer();
			if (Directory.Exists(mConfig))
				Directory.Delete(mConfig, true);
		}

		/// <summary>設定 (param.txt の項目) を置いて子プロセスで起動し、利用者が見たもの (名前=値) を返す</summary>
		Dictionary<string, string> Start(string scenario, params string[] settings)
		{
			// The child gets XDG_CONFIG_HOME = mConfig, so LeafThrough is expected to look for
			// param.txt in this folder.
			string paramDir = Path.Combine(mConfig, "LeafThrough/LeafThrough");
			Directory.CreateDirectory(paramDir);
			// Each setting is one line in the form **NAME:"value", for example
			// **CONNECT_CHECK_TO_LTSERVER:"1", and the file is written in Shift_JIS.
			File.WriteAllLines(Path.Combine(paramDir, "param.txt"), settings, Encoding.GetEncoding("Shift_JIS"));

			// The child is this test assembly run as a program under mono, so its entry point is
			// User.Main.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(User).Assembly.Location + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = mMachine.Bin;
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = mMachine.Registry;
			// MONO_IOMAP=all makes mono map Windows-style paths and letter case onto the Linux
			// file system.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = mConfig;
			info.EnvironmentVariables["NOTES_DATA"] = mMachine.ServerFolder + "/notes";
			info.EnvironmentVariables["LT_TEST_SCENARIO"] = scenario;
			info.EnvironmentVariables["LT_TEST_SERVER"] = Machine.Server;
			info.EnvironmentVariables["LT_TEST_DAV"] = "http://127.0.0.1:" + mMachine.DavPort + "/";

			Dictionary<string, string> seen = new Dictionary<string, string>();
			using (Process process = new Process())
			{
				process.StartInfo = info;
				// Each line name=value is stored under name, so "STARTED=" gives STARTED → "". A
				// line with no '=', or with '=' first, is skipped, and a repeated name keeps its
				// last value. Output events arrive on another thread, hence the lock.
				process.OutputDataReceived += (sender, e) =>
				{
					int eq = e.Data == null ? -1 : e.Data.IndexOf('=');
					if (eq > 0)
						lock (seen) { seen[e.Data.Substring(0, eq)] = e.Data.Substring(eq + 1); }
				};
				process.Start();
				process.BeginOutputReadLine();
				// Waits at most 150 s. A hung child is killed, and the test fails showing whatever
				// it had printed so far.
				if (!process.WaitForExit(150000))
				{
					process.Kill();
					Assert.True(false, "LeafThrough did not close: " + String.Join(", ", seen));
				}
				// The parameterless WaitForExit also waits until redirected output reaches its
				// end, so no line is missing when seen is read.
				process.WaitForExit();
			}
			// Only the scenario's last step prints DONE, so its absence means some step never
			// returned true.
			Assert.True(seen.ContainsKey("DONE"), "the scenario did not finish: " + String.Join(", ", seen));
			return seen;
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SettingsDialog_ConnectsToAnAddedLTServerAndDisconnectsFromARemovedOne(bool refused)
		{
			mMachine.StartLTServer(refused);

			Dictionary<string, string> seen = Start("connect", "**CONNECT_CHECK_TO_LTSERVER:\"1\"");
			// The text from StopLTServer is searched for the request folder path, and the number
			// of pieces minus one counts the requests. The test expects 2 when the server accepts
			// (connect, then disconnect) and 1 when it refuses.
			string answered = mMachine.StopLTServer();

			Assert.Equal(refused ? "" : "localhost", seen["ADDED"]);
			Assert.Equal("", seen["REMOVED"]);
			Assert.Equal(refused, seen.ContainsKey("MESSAGE") && seen["MESSAGE"].Contains("LTサーバ localhost に接続出来ませんでした"));
			// 拒否されたサーバには切断を求めない
			Assert.Equal(refused ? 1 : 2, answered.Split(new[] { "LTService$/Request" }, StringSplitOptions.None).Length - 1);
		}

		[Fact]
		public void LTServerThatDoesNotAnswer_IsLeftOutOfThePreviewServers()
		{
			mMachine.StartLTServer(false);
			mMachine.StopLTServer();	// 共有フォルダはあるが、答えるものがいない

			Dictionary<string, string> seen = Start("start", "**PREVIEW_SERVERS:\"localhost\"", "**CONNECT_CHECK_TO_LTSERVER:\"1\"");

			// STARTED holds the preview server list as seen at start-up, so an empty value means
			// localhost was dropped.
			Assert.Equal("", seen["STARTED"]);
		}

		[Fact]
		public void ServerSearch_ShowsTheServersFilesThatMatchTheKeyword()
		{
			mMachine.StartLTServer(false);

			Dictionary<string, string> seen = Start("search", "**PREVIEW_SERVERS:\"localhost\"");

			// The expected list holds the name in upper case, although the setting gives it in
			// lower case.
			Assert.Equal("LOCALHOST", seen["STARTED"]);
			// 名前に語を含む PDF と、本文に語を含むテキスト (spec.pdf は含まない)
			Assert.Equal(@"\\localhost\docs\budget-report.pdf|\\localhost\docs\plans\memo.txt", seen["LIST"]);
			// The search node's text is the keyword followed by the searched place in parentheses.
			Assert.Equal(@"report (\\localhost\docs)", seen["SEARCHNODE"]);
		}

		[Fact]
		public void WebDAVServer_RegisteredInTheWizard_ListsItsFilesAndOpensOne()
		{
			Dictionary<string, string> seen = Start("webdav", "**ENABLE_WEBDAV:\"1\"");

			string dav = "http://127.0.0.1:" + mMachine.DavPort + "/";
			// The tree path joins node texts with backslashes, starting from the WebDAV root
			// node's text.
			Assert.Equal(@".AAA\localdav", seen["SELECTED"]);
			Assert.Equal(dav + "manual.pdf", seen["LIST"]);
			// PAGES is the page count of the local file obtained for the first listed item.
			Assert.Equal("1", seen["PAGES"]);
		}

		[Fact]
		public void NotesDatabase_AddedAfterItsConnectionTest_ListsItsDocuments()
		{
			// These paths lie under the folder that the child's NOTES_DATA points to, laid out as
			// notes/<server>/<database>/….
			Machine.Document(mMachine.ServerFolder, "notes/localhost/mail.nsf/Minutes.pdf");
			Machine.Document(mMachine.ServerFolder, "notes/localhost/mail.nsf/Projects/Design.pdf");

			Dictionary<string, string> seen = Start("notes", "**ENABLE_NOTES:\"1\"");

			Assert.Equal(@"Notes\TEST", seen["NODE"]);
			Assert.EndsWith("Minutes.pdf", seen["LIST"]);
			// No '|' means exactly one item was listed, so Design.pdf in the Projects subfolder is
			// not among them.
			Assert.DoesNotContain("|", seen["LIST"]);
		}

		[Fact]
		public void NotesSearch_ShowsTheHitInTheList_AndAddsItsSearchNode()
		{
			Machine.Document(mMachine.ServerFolder, "notes/localhost/find.nsf/Minutes.pdf");
			Machine.Document(mMachine.ServerFolder, "notes/localhost/find.nsf/Agenda.pdf");

			Dictionary<string, string> seen = Start("notessearch", "**ENABLE_NOTES:\"1\"");

			Assert.StartsWith("Minutes (", seen["SEARCHNODE"]);
			// Agenda.pdf is in the same database, so a single listed item ending in Minutes.pdf
			// shows that the keyword filtered the list.
			Assert.EndsWith("Minutes.pdf", seen["LIST"]);
			Assert.DoesNotContain("|", seen["LIST"]);
		}

		/// <summary>
		/// Version 124 succeeds with no answer at all. Version 125 with every share but no answer
		/// fails with the no-response message. With the LTService$ share missing it fails without a
		/// message, and with an unreadable answer file it also fails without one.
		/// </summary>
		[Theory]
		[InlineData("124", null, true, null, null)]
		[InlineData("125", null, false, "localhost から応答がありません。", null)]
		[InlineData("125", "LTService$", false, null, null)]
		[InlineData("125", null, false, null, "not a response\r\n")]	// 応答ファイルは来たが読めない: 許可されていない
		public void ConnectRequest_WithoutAnAnsweringServer(string version, string missingShare, bool expected, string message, string answer)
		{
			// The fake server is a plain folder tree holding the request, response and table
			// shares.
			string root = Path.Combine(mMachine.Home, "silent");
			foreach (string dir in new[] { "LTService$/Request", "LTService$/Response", "LTPreview$/table" })
				Directory.CreateDirectory(Path.Combine(root, dir));
			// The version line uses the same **NAME:"value" form as the settings file.
			File.WriteAllText(Path.Combine(root, "LTPreview$/table/param.txt"), "**LTSERVER_VERSION:\"" + version + "\"\r\n");
			if (missingShare != null)
				Directory.Delete(Path.Combine(root, missingShare), true);
			// Any earlier link is removed first because symlink fails when the link path already
			// exists. The result of unlink is ignored for the case where there is no link yet.
			unlink("/" + Machine.Server);
			Assert.Equal(0, symlink(root, "/" + Machine.Server));
			Environment.CurrentDirectory = mMachine.Home;	// 作業フォルダ .ConnectWork の場所
			if (answer != null)
			{
				// 要求ファイルが届いたら、その名前の応答ファイルを置く
				FileSystemWatcher watcher = new FileSystemWatcher(Path.Combine(root, "LTService$/Request"));
				// The answer file is named Re_ plus the request's file name, and is placed in the
				// Response share.
				watcher.Created += (sender, e) => File.WriteAllText(Path.Combine(root, "LTService$/Response/Re_" + e.Name), answer);
				watcher.EnableRaisingEvents = true;
			}

			string outMessage = null;
			// Called in this process rather than in the child, so both the result and outMessage
			// can be checked directly; outMessage stays null where the case expects no message.
			bool result = new LeafThrough.ConnectToLTServer.ConnectToLTServer().requestToConnectToLTServer(Machine.Server, true, ref outMessage);

			Assert.Equal(expected, result);
			Assert.Equal(message, outMessage);
		}
	}
}
