/*
 * Runs inside the child process that SearchTests starts. Main fills a queue of steps chosen by
 * LT_TEST_SCENARIO, starts a 200 ms WinForms timer, and then calls LeafThrough's own entry point,
 * which runs the message loop on this thread. On each tick, Answer first deals with the license
 * dialog or any unexpected visible window. Only when there is none, and no search click is in
 * progress, does it try the step at the head of the queue. A step that returns false stays queued
 * and is tried again on a later tick. Steps read and set fields by reflection and report through
 * Say; the final step prints DONE and closes the main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LeafThrough;
using License;

namespace LeafThroughSearch.Tests
{
	/// <summary>
	/// 子プロセス (mono LeafThroughSearch.Tests.dll) の中の利用者: LeafThrough の Program.Main を引数なしで動かし、
	/// UI スレッドのタイマーから操作する。使用許諾は同意して OK、メッセージボックスは読んで閉じる。
	/// 初期化が済んだらツリーで LT_TEST_FOLDER を選び、LT_TEST_SCENARIO の操作をして、見たものを
	/// 標準出力に "名前=値" で書き、ウィンドウを閉じる。
	/// </summary>
	static class User
	{
		static readonly BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		/// <summary>
		/// ReadDialog checks the boxes in this order, so UNCHECKED lists PDF before GIF.
		/// </summary>
		static readonly string[] FileTypes = { "Word", "PPT", "Excel", "XPS", "TXT", "HTML", "PDF", "ILL", "BMP", "JPG", "PNG", "TIFF", "GIF", "LTB" };
		/// <summary>
		/// A step returns true when it is done and false to be retried.
		/// </summary>
		static readonly Queue<Func<Form1, bool>> Steps = new Queue<Func<Form1, bool>>();
		static readonly string Folder = Environment.GetEnvironmentVariable("LT_TEST_FOLDER");
		/// <summary>
		/// Numbers the searches 1, 2, … so that their LABEL, RESULTS and HIGHLIGHT keys differ.
		/// </summary>
		static int sSearches;
		/// <summary>
		/// True only while the search button's click runs. It matters only if that click pumps
		/// messages and the timer re-enters Answer; the next step must not start then.
		/// </summary>
		static bool sBusy;

		[STAThread]
		public static int Main()
		{
			// The first step waits until Form1 has set both fields, that is, until initialisation
			// is over.
			Steps.Enqueue(f => Get<string>(f, "mainWindowTitle") != null && Get<object>(f, "mSearchByKeyword") != null);
			string scenario = Environment.GetEnvironmentVariable("LT_TEST_SCENARIO");
			// The fresh scenario searches without selecting a folder first.
			if (scenario != "fresh")
			{
				Steps.Enqueue(Select);
			}
			switch (scenario)
			{
				case "fresh":	// 起動してすぐ、何も選ばずに検索する (LT_TEST_FOLDER は既定の検索場所)
				case "search":
					Steps.Enqueue(f => Search(f, Environment.GetEnvironmentVariable("LT_TEST_SEARCH")));
					break;
				case "history":
					Steps.Enqueue(f => Search(f, "zebrafish"));
					Steps.Enqueue(f => Search(f, "budget"));
					Steps.Enqueue(SelectFirstSearchNode);
					break;
				case "settings":
					Steps.Enqueue(SetAndClose);
					break;
				case "dialog":
					Steps.Enqueue(ReadDialog);
					break;
			}
			Steps.Enqueue(f => { Say("DONE", "1"); f.Close(); return true; });

			// Created on this thread before the program starts, so it ticks inside the program's
			// message loop and inside any modal loop.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate { Answer(); };
			timer.Start();
			// Invoked with no arguments, so LeafThrough's Main must take none. This call returns
			// only when that Main returns.
			typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
			return 0;
		}

		/// <summary>使用許諾に同意し、メッセージボックスは閉じる。ほかに無ければ次の操作をする</summary>
		static void Answer()
		{
			Form1 main = null;
			// All open forms are scanned first, so the main form is found even when it is not
			// first in the list.
			foreach (Form form in Application.OpenForms)
			{
				CLICAgreeDialogBase agreement = form as CLICAgreeDialogBase;
				string type = form.GetType().Name;
				if (agreement != null)
				{
					agreement.checkBox1.Checked = true;
					agreement.buttonOK.PerformClick();
					return;
				}
				else if (form is Form1)
				{
					main = (Form1)form;
				}
				else if (type != "SplashForm" && type != "SearchDlg" && type != "ProgressBar" && form.Visible)
				{
					Say("MESSAGE", form.Text);
					form.Close();
					return;
				}
			}
			// Peek and then Dequeue, so the step is removed only after it returns true.
			if (main != null && !sBusy && Steps.Count > 0 && Steps.Peek()(main))
			{
				Steps.Dequeue();
			}
		}

		/// <summary>ツリーでフォルダを選ぶ (ドライブのノードから開いてたどる)</summary>
		static bool Select(Form1 form)
		{
			TreeView tree = Get<TreeView>(form, "treeView1");
			// Takes the first child of the first root node as the drives node.
			TreeNode drives = tree.Nodes[0].Nodes[0];
			drives.Expand();
			TreeNode node = null;
			foreach (TreeNode drive in drives.Nodes)
			{
				// Picks the drive whose Tag is the longest prefix of Folder. With the drives "/"
				// and "/tmp" and the folder "/tmp/x", "/tmp" wins and "x" remains.
				if (Folder.StartsWith((string)drive.Tag) && (node == null || ((string)drive.Tag).Length > ((string)node.Tag).Length))
				{
					node = drive;
				}
			}
			// Empty parts are dropped, so a Folder equal to the drive's tag selects the drive
			// itself. A name with no matching child leaves node where it was.
			foreach (string name in Folder.Substring(((string)node.Tag).Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				node.Expand();
				foreach (TreeNode child in node.Nodes)
				{
					if (child.Text == name)
					{
						node = child;
						break;
					}
				}
			}
			tree.SelectedNode = node;
			return true;
		}

		/// <summary>検索ダイアログ (開いていなければツールバーの検索ボタンで開く)</summary>
		static Form Dialog(Form1 form)
		{
			foreach (Form open in Application.OpenForms)
			{
				if (open.GetType().Name == "SearchDlg")
				{
					return open;
				}
			}
			// Clicking opens the dialog, but it is returned as null this time, so the caller
			// returns false and finds the dialog in OpenForms on a later tick.
			Get<ToolStripButton>(form, "toolStripButtonSearch").PerformClick();
			return null;
		}

		/// <summary>"語;-外す種類;date=期間の項目番号" で検索し、結果の件数表示、ビュアー、ツリーの検索ノードを書く</summary>
		static bool Search(Form1 form, string spec)
		{
			Form dialog = Dialog(form);
			// 検索場所の末尾 (他フォルダ) にツリーで選んだフォルダが入るのを待つ
			if (dialog == null || Get<ComboBox>(dialog, "searchComboBox_Place").Text != Folder)
			{
				return false;
			}
			// parts[0] is the keyword. "-TXT" clears searchCheckBox_TXT and "date=3" sets the date
			// index to 3; any other part is ignored.
			string[] parts = spec.Split(';');
			Get<TextBox>(dialog, "searchTextBox_Kewyword").Text = parts[0];
			foreach (string part in parts)
			{
				if (part.StartsWith("-"))
				{
					Get<CheckBox>(dialog, "searchCheckBox_" + part.Substring(1)).Checked = false;
				}
				else if (part.StartsWith("date="))
				{
					Get<ComboBox>(dialog, "searchComboBox_Date").SelectedIndex = int.Parse(part.Substring(5));
				}
			}
			sBusy = true;
			Get<Button>(dialog, "searchButton_SearchRun").PerformClick();
			sBusy = false;
			// n is taken after the click, so the first search reports LABEL1 and RESULTS1.
			string n = (++sSearches).ToString();
			Say("LABEL" + n, Get<Label>(dialog, "searchResultLabel").Text);
			Viewed(form, n);
			List<string> nodes = new List<string>();
			// NODES is written again after each search, so the parent keeps the list from the last
			// search.
			foreach (TreeNode node in Get<TreeNode>(form, "dekTopSearch").Nodes)
			{
				nodes.Add(node.Text);
			}
			Say("NODES", String.Join("|", nodes.ToArray()));
			return true;
		}

		/// <summary>最初の検索のノードを選ぶ (クリックと同じ)</summary>
		static bool SelectFirstSearchNode(Form1 form)
		{
			Get<TreeView>(form, "treeView1").SelectedNode = Get<TreeNode>(form, "dekTopSearch").Nodes[0];
			// Reads the viewer right after the selection, so the results must already be loaded by
			// then.
			Viewed(form, "_AGAIN");
			return true;
		}

		/// <summary>ビュアーに並んだ文書の名前とハイライトする語</summary>
		static void Viewed(Form1 form, string n)
		{
			FastMultiViewerControl viewer = Get<FastMultiViewerControl>(form, "fastMultiViewerControl1");
			List<string> names = new List<string>();
			foreach (DSXObject obj in viewer.ObjectList)
			{
				// Backslashes become '/' so that GetFileName also works on Windows-style targets.
				// Ordinal sorting makes the order independent of the viewer's.
				names.Add(Path.GetFileName(obj.Target.Replace('\\', '/')));
			}
			names.Sort(StringComparer.Ordinal);
			Say("RESULTS" + n, String.Join("|", names.ToArray()));
			Say("HIGHLIGHT" + n, viewer.HighLightingText);
		}

		/// <summary>検索対象・期間・種類・開閉を変えてダイアログを閉じる</summary>
		static bool SetAndClose(Form1 form)
		{
			Form dialog = Dialog(form);
			if (dialog == null)
			{
				return false;
			}
			// Values that ReadDialog reads back in a second process, so they must survive the
			// dialog being closed.
			Get<ComboBox>(dialog, "searchComboBox_Object").SelectedIndex = 2;
			Get<ComboBox>(dialog, "searchComboBox_Date").SelectedIndex = 4;
			Get<DateTimePicker>(dialog, "searchDateTimePicker_Start").Value = new DateTime(2020, 1, 2);
			Get<DateTimePicker>(dialog, "searchDateTimePicker_End").Value = new DateTime(2020, 3, 4);
			Get<CheckBox>(dialog, "searchCheckBox_PDF").Checked = false;
			Get<CheckBox>(dialog, "searchCheckBox_GIF").Checked = false;
			Get<Button>(dialog, "ExpandMenuButton_Date").PerformClick();
			// Closing the dialog ends the settings scenario.
			Get<Button>(dialog, "searchButton_Close").PerformClick();
			return true;
		}

		/// <summary>ダイアログの欄を読む</summary>
		static bool ReadDialog(Form1 form)
		{
			Form dialog = Dialog(form);
			if (dialog == null)
			{
				return false;
			}
			Say("OBJECT", Get<ComboBox>(dialog, "searchComboBox_Object").SelectedIndex.ToString());
			Say("DATE", Get<ComboBox>(dialog, "searchComboBox_Date").SelectedIndex.ToString());
			Say("START", Get<DateTimePicker>(dialog, "searchDateTimePicker_Start").Value.ToString("yyyy-MM-dd"));
			Say("END", Get<DateTimePicker>(dialog, "searchDateTimePicker_End").Value.ToString("yyyy-MM-dd"));
			List<string> cleared = new List<string>();
			foreach (string type in FileTypes)
			{
				if (!Get<CheckBox>(dialog, "searchCheckBox_" + type).Checked)
				{
					cleared.Add(type);
				}
			}
			Say("UNCHECKED", String.Join("|", cleared.ToArray()));
			Say("EXPANDED", Get<Button>(dialog, "ExpandMenuButton_Object").Text + Get<Button>(dialog, "ExpandMenuButton_Date").Text
				+ Get<Button>(dialog, "ExpandMenuButton_FileType").Text);
			return true;
		}

		/// <summary>
		/// Uses the owner's runtime type, so it also reads fields of SearchDlg, whose type is not
		/// referenced here. An unknown name fails with a NullReferenceException.
		/// </summary>
		static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, Any).GetValue(owner);
		}

		static void Say(string name, string value)
		{
			Console.WriteLine(name + "=" + value);
			// Flushes each line so the parent still gets it if the process is killed later.
			Console.Out.Flush();
		}
	}
}
