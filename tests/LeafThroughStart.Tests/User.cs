/*
 * Plays the user inside the start-up test's child process. Main queues Ready, the scenario's steps
 * and a closing step, starts a 200 ms WinForms timer, loads LeafThrough.exe and runs its entry
 * point on the same thread. Each Answer tick acts on at most one form: it accepts an agreement
 * dialog, runs the head of Steps on Form1 and dequeues it only when it returns true, or reports
 * and closes another visible non-splash form. Listed keeps sLastCount and sSameTicks between ticks
 * to wait until the file list stops changing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using License;

namespace LeafThroughStart.Tests
{
	/// <summary>
	/// 子プロセス (mono LeafThroughStart.Tests.dll) の中の利用者: LeafThrough の Program.Main を
	/// 引数なしで動かし、UI スレッドのタイマーから画面を操作する。使用許諾は同意して OK、
	/// メッセージボックスは閉じる。メインウィンドウが開いたら LT_TEST_SCENARIO の操作をして
	/// 見たものを標準出力に "名前=値" で書き、ウィンドウを閉じる (LeafThrough はそこでプロセスを終える)。
	/// </summary>
	static class User
	{
		static readonly BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		static readonly Queue<Func<Form, bool>> Steps = new Queue<Func<Form, bool>>();
		/// <summary>
		/// sAgreements numbers the AGREEMENT lines; sLastCount and sSameTicks are used only by
		/// Listed.
		/// </summary>
		static int sAgreements, sLastCount, sSameTicks;

		[STAThread]
		public static int Main()
		{
			string scenario = Environment.GetEnvironmentVariable("LT_TEST_SCENARIO");
			string folder = Environment.GetEnvironmentVariable("LT_TEST_FOLDER");
			Steps.Enqueue(Ready);
			switch (scenario)
			{
				case "list":
					Steps.Enqueue(f => { Get<ToolStripButton>(f, "toolStripButtonFileName").PerformClick(); return true; });
					Steps.Enqueue(f => Select(f, folder));
					Steps.Enqueue(Listed);
					break;
				case "nav":
					Steps.Enqueue(f => Select(f, Path.Combine(folder, "a")));
					Steps.Enqueue(f => Select(f, Path.Combine(folder, "b")));
					foreach (string button in new[] { "toolStripButtonFolderBack", "toolStripButtonFolderGo", "toolStripButtonFolderUp" })
					{
						// A copy of the loop variable per pass, so each queued lambda clicks its
						// own button.
						string name = button;
						Steps.Enqueue(f => Click(f, name));
					}
					break;
				case "move":
					string[] b = Environment.GetEnvironmentVariable("LT_TEST_BOUNDS").Split(',');
					// Bounds arrive as "x,y,width,height", so "40,30,900,650" gives Rectangle(40,
					// 30, 900, 650).
					Steps.Enqueue(f => { f.Bounds = new Rectangle(int.Parse(b[0]), int.Parse(b[1]), int.Parse(b[2]), int.Parse(b[3])); return true; });
					break;
			}
			Steps.Enqueue(f => { Say("DONE", "1"); f.Close(); return true; });

			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate { Answer(); };
			timer.Start();
			// LeafThrough.exe is loaded from the application base folder this assembly runs from.
			Assembly leafThrough = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LeafThrough.exe"));
			leafThrough.EntryPoint.Invoke(null, null);
			return 0;
		}

		static void Answer()
		{
			// Each branch that acts returns at once, so the loop never continues over OpenForms
			// after that form has changed.
			foreach (Form form in Application.OpenForms)
			{
				CLICAgreeDialogBase agreement = form as CLICAgreeDialogBase;
				if (agreement != null)
				{
					Say("AGREEMENT", (++sAgreements).ToString());
					agreement.checkBox1.Checked = true;
					agreement.buttonOK.PerformClick();
					return;
				}
				if (form.GetType().Name == "Form1")
				{
					if (Steps.Count > 0 && Steps.Peek()(form))
					{
						Steps.Dequeue();
					}
					return;
				}
				// Any other visible form apart from the splash is taken as a message box; its
				// title is printed and it is closed.
				if (form.GetType().Name != "SplashForm" && form.Visible)
				{
					// メッセージボックス (試用期間の残りなど) を読んで閉じる
					Say("MESSAGE", form.Text);
					form.Close();
					return;
				}
			}
		}

		/// <summary>最初のタイマー処理が終わり、スプラッシュが閉じた</summary>
		static bool Ready(Form form)
		{
			// Waits for mainWindowTitle and for the splash to close before it reads the tree.
			if (Get<string>(form, "mainWindowTitle") == null)
			{
				return false;
			}
			foreach (Form open in Application.OpenForms)
			{
				if (open.GetType().Name == "SplashForm")
				{
					return false;
				}
			}
			TreeView tree = Get<TreeView>(form, "treeView1");
			List<string> nodes = new List<string>();
			// Drive nodes are the children of the first root node's first child, and their tags
			// hold the drive paths.
			foreach (TreeNode node in tree.Nodes[0].Nodes[0].Nodes)
			{
				nodes.Add((string)node.Tag);
			}
			Say("TITLE", form.Text);
			Say("ROOT", tree.Nodes[0].Text + "/" + tree.Nodes[0].Nodes[0].Text);
			Say("DRIVES", String.Join("|", nodes.ToArray()));
			// BOUNDS lets the move test compare the window rectangle restored on the next start.
			Say("BOUNDS", form.Bounds.ToString());
			return true;
		}

		/// <summary>ツリーのノードを開いてたどり、フォルダのノードを選ぶ (クリックと同じ)</summary>
		static bool Select(Form form, string path)
		{
			TreeView tree = Get<TreeView>(form, "treeView1");
			TreeNode drives = tree.Nodes[0].Nodes[0];
			drives.Expand();
			TreeNode node = null;
			foreach (TreeNode drive in drives.Nodes)
			{
				string root = (string)drive.Tag;
				// Takes the longest drive root that is a prefix of path; for /tmp/x, a root /tmp/
				// would win over /.
				if (path.StartsWith(root) && (node == null || root.Length > ((string)node.Tag).Length))
				{
					node = drive;
				}
			}
			// The rest of the path after the root is split on the separator and matched one folder
			// level at a time.
			string rest = path.Substring(((string)node.Tag).Length);
			foreach (string name in rest.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
			{
				// Expanding first lets the tree load the children before they are searched.
				node.Expand();
				TreeNode next = null;
				foreach (TreeNode child in node.Nodes)
				{
					if (child.Text == name)
					{
						next = child;
					}
				}
				node = next;
			}
			tree.SelectedNode = node;
			Say("SELECTED", Current(form));
			return true;
		}

		/// <summary>ファイル一覧に行が並び、1 秒変わらない</summary>
		static bool Listed(Form form)
		{
			ListView list = Get<ListView>(form, "listViewerControl1");
			// The count starts over while the list is hidden, empty, or still changing size.
			if (!list.Visible || list.Items.Count == 0 || list.Items.Count != sLastCount)
			{
				sLastCount = list.Items.Count;
				sSameTicks = 0;
				return false;
			}
			// Five unchanged ticks of 200 ms, about one second, pass before the list is read.
			if (++sSameTicks < 5)
			{
				return false;
			}
			List<string> names = new List<string>();
			foreach (ListViewItem item in list.Items)
			{
				names.Add(item.Text);
			}
			names.Sort(StringComparer.Ordinal);
			Say("LIST", String.Join("|", names.ToArray()));
			return true;
		}

		/// <summary>ボタンが使えるようになるのを待って押す</summary>
		static bool Click(Form form, string name)
		{
			ToolStripButton button = Get<ToolStripButton>(form, name);
			// A disabled button makes the step return false, so it is retried on later ticks.
			if (!button.Enabled)
			{
				return false;
			}
			button.PerformClick();
			// Prints the current folder after the click, under the button's name.
			Say(name, Current(form));
			return true;
		}

		static string Current(Form form)
		{
			// The Tag of currentNode holds the folder path the form treats as current.
			return (string)Get<TreeNode>(form, "currentNode").Tag;
		}

		static T Get<T>(Form form, string field)
		{
			return (T)form.GetType().GetField(field, Any).GetValue(form);
		}

		static void Say(string name, string value)
		{
			Console.WriteLine(name + "=" + value);
			Console.Out.Flush();
		}
	}
}
