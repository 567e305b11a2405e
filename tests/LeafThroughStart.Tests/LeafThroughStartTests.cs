/*
 * Start-up tests. MachineFixture writes the registry values a Windows installation would leave
 * into a temporary Mono registry shared by all tests of the class. Each test gets its own home
 * folder with an empty config folder and a docs folder. Start runs the test assembly under mono,
 * with User.Main as entry point, passes the scenario, document folder and window bounds as
 * environment variables, and turns the child's name=value lines into a dictionary for the
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace LeafThroughStart.Tests
{
	/// <summary>
	/// Windows のインストールが書くレジストリの値 (.NET Framework 3.0 のキー、LeafThrough の INSTALL_DIR) を
	/// 一時フォルダの Mono レジストリに用意する。子プロセスには MONO_REGISTRY_PATH で渡す。
	/// </summary>
	public sealed class MachineFixture : IDisposable
	{
		/// <summary>
		/// Shared by every test of the class through IClassFixture, and deleted once in Dispose.
		/// </summary>
		public readonly string Registry = Path.Combine(Path.GetTempPath(), "LTStartTests-reg-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// The folder holding the test assembly; it is also the child's working directory and the
		/// value written for the install folder.
		/// </summary>
		public readonly string Bin = Path.GetDirectoryName(typeof(User).Assembly.Location);

		public MachineFixture()
		{
			Value(@"software/microsoft/net framework setup/ndp/v3.0/setup", "InstallSuccess", "int", "1");
			// The install folder value ends with a directory separator.
			Value(@"software/velsarix screen mfg.co.,ltd./leafthrough/install_dir", "string", "string", Bin + Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// Mono's file-backed registry keeps each key as a folder under LocalMachine holding
		/// values.xml. Each call writes one value and replaces any earlier file for that key.
		/// </summary>
		void Value(string key, string name, string type, string value)
		{
			string dir = Path.Combine(Path.Combine(Registry, "LocalMachine"), key);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "values.xml"), "<values><value name=\"" + name + "\" type=\"" + type + "\">" + value + "</value></values>");
		}

		public void Dispose()
		{
			Directory.Delete(Registry, true);
		}
	}

	/// <summary>
	/// LeafThrough を引数なしで起動する (Program.Main から)。各テストは空の設定フォルダ (XDG_CONFIG_HOME) と
	/// 自分のフォルダから始まり、使用許諾には利用者として同意する (User)。
	/// </summary>
	public sealed class LeafThroughStartTests : IClassFixture<MachineFixture>, IDisposable
	{
		readonly MachineFixture mMachine;
		/// <summary>
		/// A new folder for each test instance, so each test starts with an empty config.
		/// </summary>
		readonly string mHome = Path.Combine(Path.GetTempPath(), "LTStartTests-" + Guid.NewGuid().ToString("N"));
		readonly string mDocs;

		public LeafThroughStartTests(MachineFixture machine)
		{
			mMachine = machine;
			mDocs = Path.Combine(mHome, "docs");
			Directory.CreateDirectory(Path.Combine(mHome, "config"));
			Directory.CreateDirectory(mDocs);
		}

		public void Dispose()
		{
			Directory.Delete(mHome, true);
		}

		/// <summary>子プロセスで起動して、利用者が見たもの (名前=値) を返す</summary>
		Dictionary<string, string> Start(string scenario, string bounds = null)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(User).Assembly.Location + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.WorkingDirectory = mMachine.Bin;
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = mMachine.Registry;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(mHome, "config");
			info.EnvironmentVariables["LT_TEST_SCENARIO"] = scenario;
			info.EnvironmentVariables["LT_TEST_FOLDER"] = mDocs;
			// An empty LT_TEST_BOUNDS is passed when no bounds are given; only the move scenario
			// reads it.
			info.EnvironmentVariables["LT_TEST_BOUNDS"] = bounds ?? "";

			Dictionary<string, string> seen = new Dictionary<string, string>();
			using (Process process = new Process())
			{
				process.StartInfo = info;
				process.OutputDataReceived += (sender, e) =>
				{
					// Each line name=value is stored under name, and a repeated name keeps its
					// last value; lines with no '=' or a leading '=' are skipped.
					int eq = e.Data == null ? -1 : e.Data.IndexOf('=');
					if (eq > 0)
					{
						lock (seen) { seen[e.Data.Substring(0, eq)] = e.Data.Substring(eq + 1); }
					}
				};
				process.Start();
				process.BeginOutputReadLine();
				// Waits at most 120 s, then kills the child and fails, showing what it had
				// printed.
				if (!process.WaitForExit(120000))
				{
					process.Kill();
					Assert.True(false, "LeafThrough did not close: " + String.Join(", ", seen));
				}
				// The parameterless WaitForExit waits for the redirected output to finish too, so
				// no line is lost.
				process.WaitForExit();
			}
			Assert.True(seen.ContainsKey("DONE"), "the scenario did not finish: " + String.Join(", ", seen));
			return seen;
		}

		[Fact]
		public void Start_GoesBehindTheAgreementAndTheTrialCheckToTheMainWindow()
		{
			Dictionary<string, string> seen = Start("start");

			// AGREEMENT holds a running count and the dictionary keeps the last value, so "1"
			// means the agreement was answered exactly once.
			Assert.Equal("1", seen["AGREEMENT"]);
			Assert.True(seen.ContainsKey("MESSAGE"), "the trial check told nothing");
			Assert.StartsWith("LeafThrough Ver.", seen["TITLE"]);
			Assert.EndsWith(" (Evaluation Version)", seen["TITLE"]);
			// ROOT is the first tree node's text and its first child's text, joined with /.
			Assert.Equal("Desktop/My Computer", seen["ROOT"]);
			// DRIVES lists the tags of the drive nodes; on Linux the root / must be among them.
			Assert.Contains("/", seen["DRIVES"].Split('|'));
		}

		[Fact]
		public void SelectingAFolder_ListsItsFilesInTheFileList()
		{
			foreach (string name in new[] { "a.pdf", "b.png", "c.unknown" })
			{
				File.WriteAllText(Path.Combine(mDocs, name), name);
			}
			Directory.CreateDirectory(Path.Combine(mDocs, "sub"));

			Dictionary<string, string> seen = Start("list");

			// フォルダと、表示できる種類のファイル (設定 IsVisibleNotSupportedFile が既定のまま)
			Assert.Equal(mDocs, seen["SELECTED"]);
			// c.unknown is left out while the folder sub is listed; the names are sorted
			// ordinally.
			Assert.Equal("a.pdf|b.png|sub", seen["LIST"]);
		}

		[Fact]
		public void BackForwardAndUp_MoveBetweenTheSelectedFolders()
		{
			Directory.CreateDirectory(Path.Combine(mDocs, "a"));
			Directory.CreateDirectory(Path.Combine(mDocs, "b"));

			Dictionary<string, string> seen = Start("nav");

			// After a and then b are selected, Back returns to a, Go returns to b, and Up goes to
			// the docs folder.
			Assert.Equal(Path.Combine(mDocs, "a"), seen["toolStripButtonFolderBack"]);
			Assert.Equal(Path.Combine(mDocs, "b"), seen["toolStripButtonFolderGo"]);
			Assert.Equal(mDocs, seen["toolStripButtonFolderUp"]);
		}

		[Fact]
		public void WindowRectangle_IsKeptInParamTxtForTheNextStart()
		{
			// The first run moves the window and closes, and the second run starts with the same
			// config folder.
			Start("move", "40,30,900,650");
			Dictionary<string, string> next = Start("start");

			// The second start must not show the agreement again with the same config folder.
			Assert.False(next.ContainsKey("AGREEMENT"));
			// Rectangle.ToString gives the form {X=..,Y=..,Width=..,Height=..}.
			Assert.Equal("{X=40,Y=30,Width=900,Height=650}", next["BOUNDS"]);
		}
	}
}
