/*
 * Starts LeafThrough through the Harness copies that Machine puts in app/, and checks what Harness
 * reports. A test builds its documents in its own docs- folder under the shared Machine root. It
 * then calls Machine.Run with a command line and optional LT_ environment variables. The returned
 * Run gives the final "name=value" report through its indexer and the dialog lines through Lines.
 * Expect compares that report with "name=value" strings; the switches test fills in its {a}-style
 * placeholders first.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using LeafThrough;
using Microsoft.CSharp;
using Xunit;

namespace LeafThroughDialogs.Tests
{
	/// <summary>
	/// LeafThrough を Program の経路で (コマンドライン、プログラムの名前) 起動し、表示した文書、ページ、
	/// ウィンドウのタイトル、ハイライトなどを見る。文書は各テストが一時フォルダに作る。
	/// ライセンスは評価版のまま: 使用許諾には利用者として同意し、キーは誤ったものだけを入れる。
	/// </summary>
	public sealed class DialogsTests : IClassFixture<Machine>
	{
		readonly Machine mM;
		readonly string mDir;

		public DialogsTests(Machine inMachine)
		{
			mM = inMachine;
			// The random six-character suffix keeps folders apart, since every test of the class
			// shares one Machine and its root.
			mDir = Directory.CreateDirectory(Path.Combine(mM.Root, "docs-" + Guid.NewGuid().ToString("N").Substring(0, 6))).FullName;
		}

		string Image(string name)
		{
			string path = Path.Combine(mDir, name);
			using (Bitmap page = new Bitmap(40, 60))
				page.Save(path, ImageFormat.Png);
			return path;
		}

		string Text(string name, string content)
		{
			string path = Path.Combine(mDir, name);
			File.WriteAllText(path, content);
			return path;
		}

		/// <summary>DSXContainer で .ltf を書き、クリッカブルマップ (maps/) を 1 つ入れる</summary>
		string Ltf(string path, params string[] docs)
		{
			DSXContainer container = new DSXContainer();
			foreach (string doc in docs)
				container.Add(new DSXObject(doc));
			container.Save(path);
			// The .ltf that DSXContainer saved is reopened as a zip archive, and one map line
			// naming the first document is added. At least one document must therefore be given.
			using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Update))
			using (StreamWriter w = new StreamWriter(zip.CreateEntry("maps/links.txt").Open()))
				w.Write(Path.GetFileName(docs[0]) + "\t1\t0.1\t0.1\t0.5\t0.2\t#1\n");
			return path;
		}

		static void Expect(Run run, params string[] expected)
		{
			foreach (string e in expected)
			{
				// The key is everything before the first '=' and the value everything after it, so
				// a value may itself contain '='.
				string key = e.Substring(0, e.IndexOf('=')), value = e.Substring(e.IndexOf('=') + 1);
				Assert.True(run[key] != null, key + ": no report (" + string.Join(" / ", run.Lines) + ")");
				// A trailing '*' turns the check into a prefix match: "title=Budget -
				// LeafThrough*" passes for any title that starts with "Budget - LeafThrough".
				if (value.EndsWith("*"))
					Assert.StartsWith(value.TrimEnd('*'), run[key]);
				else
					Assert.Equal(value, run[key]);
			}
		}

		/// <summary>
		/// Each "shown" entry is Target|DisplayName|FlipPage of a viewer object, with entries
		/// separated by ';'. Here "-pn 3" is expected to give FlipPage 2, and "-renderingMode 3" to
		/// report mode 4 with PDFium.
		/// </summary>
		[Theory]
		[InlineData("-f {a} -fn Cover -f {doc} -pn 3", "shown={a}|Cover|0;{doc}||2")]
		[InlineData("-windowTitle Budget -findtext plan -findtext cost -f {a}", "title=Budget - LeafThrough*", "highlight=plan/cost|True")]
		[InlineData("-sf {list} -ss right -zoomUpFirst -renderingMode 3 -debug", "shown={b}||0;{a}||0",
			"stitch=1", "zoomUpFirst=True", "rendering=4|PDFium", "debug=True")]
		[InlineData("-af {args}", "special={b}|Two Words|0", "list=ListViewer")]
		[InlineData("-df {dir} -PF {pf}", "defaultFolder={dir}", "previewFolder={pf}")]
		public void Switches_AreAppliedToTheShownDocuments(string args, params string[] expected)
		{
			string a = Image("a.png"), b = Image("b.png"), doc = Machine.Pdf(Path.Combine(mDir, "doc.pdf"), 4);
			string list = Text("list.txt", b + "\n" + a + "\n");
			// The args file holds a further command line: -f with a quoted path, -fn with a quoted
			// name, and -listView on a line of its own.
			string argsFile = Text("args.txt", "-f \"" + b + "\" -fn \"Two Words\"\n-listView\n");
			Func<string, string> fill = s => s.Replace("{a}", a).Replace("{b}", b).Replace("{doc}", doc).Replace("{list}", list)
				.Replace("{args}", argsFile).Replace("{dir}", mDir).Replace("{pf}", Path.Combine(mM.Root, "pf"));

			Run run = mM.Run("Harness.exe", fill(args));

			// Every start has to pass the licence agreement, which Harness accepts and logs as an
			// "agreement:" line.
			Assert.Contains(run.Lines, l => l.StartsWith("agreement:"));
			Expect(run, Array.ConvertAll(expected, e => fill(e)));
			Assert.Equal("EvaluationVersion", run["license"]);
		}

		[Fact]
		public void Demo_ShowsTheStepsOfTheDemoFileInTurn()
		{
			string a = Image("a.png"), b = Image("b.png");
			string demo = Text("demo.txt", a + "\t1\n" + b + "\t60\n");

			// LT_WAIT=3000 delays the report until 3 s after the main window is ready, and by then
			// the demo is expected to be showing b.
			Run run = mM.Run("Harness.exe", "-demo " + demo, "LT_WAIT=3000");

			Expect(run, "shown=" + b + "||0");
		}

		[Theory]
		[InlineData("Harness.exe", "LeafThrough Ver*", "False", "False", "rightClickContextMenuStrip")]
		[InlineData("LeafThroughFV.exe", "LeafThrough Reader*", "True", "True", "rightClickContextMenuStrip")]
		public void Ltf_OpensWithItsDocumentsAndClickableMap(string exe, string title, string zoomUpFirst, string link, string menu)
		{
			string a = Image("a.png"), b = Image("b.png");
			string ltf = Ltf(Path.Combine(mDir, "set.ltf"), a, b);

			// The same Harness assembly runs under both names, and only the expectations differ:
			// only Harness.exe shows the create-preview button, and only LeafThroughFV.exe has the
			// link button and zoom-up-first.
			Run run = mM.Run(exe, "\"" + ltf + "\"");

			Expect(run, "shown=" + a + "|a|0;" + b + "|b|0", "maps=1", "title=" + title, "zoomUpFirst=" + zoomUpFirst,
				"link=" + link, "menu=" + menu, "createPreview=" + (exe == "Harness.exe"));
		}

		[Fact]
		public void Ltf_WithFindText_KeepsTheWordToHighlight()
		{
			string ltf = Ltf(Path.Combine(mDir, "set.ltf"), Image("a.png"));

			Run run = mM.Run("Harness.exe", "\"" + ltf + "\" -findtext plan");

			Expect(run, "highlight=plan|True");
		}

		[Fact]
		public void HttpLtf_IsDownloaded_AndRelativeClickableMapsComeFromTheSameServer()
		{
			string a = Image("a.png"), b = Image("b.png");
			Directory.CreateDirectory(Path.Combine(mM.Web, "books"));
			Ltf(Path.Combine(mM.Web, "books", "set.ltf"), a, b);
			Ltf(Path.Combine(mM.Web, "maps.ltf"), b);

			// "../maps.ltf" is resolved against books/set.ltf to /maps.ltf on the same test
			// server, so the maps of both files are loaded, giving 2.
			Run run = mM.Run("Harness.exe", mM.Url + "books/set.ltf -clmap ../maps.ltf");

			Expect(run, "shown=" + a + "|a|0;" + b + "|b|0", "maps=2");
		}

		[Fact]
		public void ContentsViewerLTB_ShowsEveryBookOfTheFolder_WithItsMenus()
		{
			string a = Image("a.png"), b = Image("b.png");
			string books = Directory.CreateDirectory(Path.Combine(mDir, "books")).FullName;
			// Only 1.ltb is passed, yet 2.ltb from the same folder is expected to be shown as
			// well, each book under its first document's name.
			string one = Ltf(Path.Combine(books, "1.ltb"), a), two = Ltf(Path.Combine(books, "2.ltb"), b);

			Run run = mM.Run("LeafThroughCV_LTB.exe", one);

			Expect(run, "title=LeafThrough Contents Viewer LTB*", "license=RightVersion", "shown=" + one + "|a|0;" + two + "|b|0",
				"menu=rightClickContextMenuStripForCV_LTB", "createPreview=False");
		}

		[Theory]
		[InlineData("Harness.exe", "-cv ZZZZZZZZZZZZZZZZZZZZ", "The license was denied.")]
		[InlineData("LeafThroughCV.exe", "", "This application cannot be carried out directly.")]
		public void RefusedStarts_ShowWhyAndEnd_WithoutTheMainWindow(string exe, string args, string message)
		{
			Run run = mM.Run(exe, args);

			// A null title means Report never ran; the refusal dialog must name the reason, and no
			// LIC.key may appear in the config folder.
			Assert.Contains(run.Lines, l => l.StartsWith("dialog:") && l.Contains(message));
			Assert.Null(run["title"]);
			Assert.False(File.Exists(mM.Config("LIC.key")));
		}

		[Fact]
		public void CvClose_EndsTheRunningContentsViewers()
		{
			// LT_ANSWER=0 makes this Harness do nothing, so the viewer keeps running until
			// -cvClose ends it.
			using (Process viewer = mM.Start("LeafThroughCV.exe", "", "LT_ANSWER=0"))
			{
				// ProcessFunc gives its answer as the exit code.
				WaitFor(() => mM.ProcessFunc("GetWindowProcessCnt LeafThroughCV") == 1);

				mM.Run("Harness.exe", "-cvClose");

				Assert.True(viewer.WaitForExit(10000));
			}
		}

		[Fact]
		public void PlugIn_InTheProgramsPluginsFolder_IsHandedTheHost_AndItsFileTypesAreListed()
		{
			string log = Path.Combine(mDir, "plugin.log");
			CompilerParameters options = new CompilerParameters(new[] { "System.dll", Path.Combine(mM.App, "LeafThrough.exe") },
				Path.Combine(Directory.CreateDirectory(Path.Combine(mM.App, "Plugins")).FullName, "Sample.dll"));
			// Each assignment to Host appends the host's type name to the log, so the single
			// expected line means Host was set exactly once, with a Form1.
			CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
				"public class Sample : LeafThrough.Preview.CreatePreviewPlugIn, LeafThroughPlugIn.IPlugIn {\n" +
				"  public Sample() { Title = \"Sample\"; Extention = \"smp\"; }\n" +
				"  public LeafThroughPlugIn.IPlugInHost Host { get { return null; } set {\n" +
				"    System.IO.File.AppendAllText(@\"" + log + "\", value.GetType().FullName + \"\\n\"); } }\n}\n");
			Assert.Empty(built.Errors);
			try
			{
				Run run = mM.Run("Harness.exe", "");

				Assert.Equal("LeafThrough.Form1\n", File.ReadAllText(log));
				Expect(run, "previewPlugins=Sample|smp");
			}
			finally
			{
				// Removed even when the test fails, because the Machine and its app/ folder are
				// shared with the other tests of the class.
				Directory.Delete(Path.Combine(mM.App, "Plugins"), true);
			}
		}

		[Fact]
		public void Help_OpensTheManualFolderInANewLeafThrough()
		{
			mM.Run("Harness.exe", "", "LT_CLICK=HelpToolStripMenuItem");

			string manual = Path.Combine(mM.App, "manual", "LeafThroughManual.pdf");
			int id = 0;
			WaitFor(() =>
			{
				// Looks for a process whose NUL-separated cmdline contains both
				// app/LeafThrough.exe and the manual PDF. IOException covers /proc entries with no
				// readable cmdline, such as processes that have just ended.
				foreach (string proc in Directory.GetDirectories("/proc"))
				{
					try
					{
						string[] argv = File.ReadAllText(Path.Combine(proc, "cmdline")).Split('\0');
						if (Array.IndexOf(argv, Path.Combine(mM.App, "LeafThrough.exe")) >= 0 && Array.IndexOf(argv, manual) >= 0)
							id = int.Parse(Path.GetFileName(proc));
					}
					catch (IOException) { }
				}
				return id != 0;
			});
			Process.GetProcessById(id).Kill();
		}

		[Fact]
		public void VersionDialog_OfTheEvaluationVersion_ShowsTheDemoLine_RefusesAWrongKey_AndTheEvaluationVersionStays()
		{
			// button2 is pressed on the version dialog, and LT_KEY makes Harness type a key that
			// must be refused.
			Run run = mM.Run("Harness.exe", "", "LT_CLICK=VersionInfoToolStripMenuItem", "LT_VERSION_BUTTON=button2", "LT_KEY=ZZZZZZZZZZZZZZZZZZZZ");

			Assert.Contains(run.Lines, l => l.StartsWith("version: ") && l.Contains(" | Demo version | ") && l.EndsWith("button2=True"));
			int key = run.Lines.FindIndex(l => l.StartsWith("key entry:"));
			// The refusal dialog has to be the very next line after the key entry.
			Assert.True(key >= 0 && run.Lines.Count > key + 1 && run.Lines[key + 1].StartsWith("dialog:"), string.Join(" / ", run.Lines));
			Expect(run, "license=EvaluationVersion", "title=*");
			Assert.Contains("(Evaluation Version)", run["title"]);
			Assert.False(File.Exists(mM.Config("LIC.key")));
		}

		static void WaitFor(Func<bool> condition)
		{
			// Polls up to 60 times at 500 ms (about 30 s), then asserts the condition once more so
			// the failure is reported.
			for (int i = 0; i < 60 && !condition(); i++)
				Thread.Sleep(500);
			Assert.True(condition());
		}
	}
}
