/*
 * Plays the user inside the child process. Main queues the scenario, starts a 200 ms WinForms
 * timer, then runs LeafThrough's entry point on the same thread, so each Answer tick runs on the
 * UI thread between the application's own messages. Answer first handles the agreement, message
 * boxes and the known dialogs, taking each dialog's action from Dialogs. A tick that handles one
 * of these runs no step; otherwise the head of Steps runs against Form1 and is retried on later
 * ticks until it returns true. The flags sInStep, sInDialog and sCalling stop a new step from
 * starting while a dialog action or a posted handler is still running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using License;
using LeafThrough;

namespace LeafThroughServers.Tests
{
	/// <summary>
	/// 子プロセス (mono LeafThroughServers.Tests.dll) の中の利用者: LeafThrough の Program.Main を
	/// 引数なしで動かし、UI スレッドのタイマーから操作する。使用許諾は同意して OK、メッセージボックスは
	/// 読んで閉じる。LT_TEST_SCENARIO の操作をして見たものを "名前=値" で標準出力に書き、ウィンドウを閉じる。
	/// 開いたダイアログ (設定、サーバの登録、Notes の追加、検索) は Dialogs の順に操作する。
	/// </summary>
	static class User
	{
		/// <summary>
		/// Includes private and static members, because fields and handlers of Form1 and the
		/// dialogs are read by name through reflection.
		/// </summary>
		static readonly BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		/// <summary>
		/// A step returns true when done and is then dequeued; a step that returns false stays at
		/// the head and runs again on a later tick.
		/// </summary>
		static readonly Queue<Func<Form, bool>> Steps = new Queue<Func<Form, bool>>();
		/// <summary>
		/// Actions go, in order, to whichever known dialog becomes visible next, so they must be
		/// queued in the order the steps open those dialogs.
		/// </summary>
		static readonly Queue<Action<Form>> Dialogs = new Queue<Action<Form>>();
		static bool sInStep, sInDialog, sCalling;

		[STAThread]
		public static int Main()
		{
			string server = Environment.GetEnvironmentVariable("LT_TEST_SERVER");
			// Every scenario first waits for Ready, then clicks toolStripButtonFileName, before
			// its own steps run.
			Steps.Enqueue(Ready);
			Steps.Enqueue(f => { Get<ToolStripButton>(f, "toolStripButtonFileName").PerformClick(); return true; });
			switch (Environment.GetEnvironmentVariable("LT_TEST_SCENARIO"))
			{
				case "connect":
					// 設定画面でLTサーバを加え、次に外す
					Dialogs.Enqueue(d => { Set(d, "textBoxServerName", server); Press(d, "buttonAddServer"); Press(d, "buttonOK"); });
					// Opens the settings dialog that the first queued action fills in; the second
					// opening below gets the action that removes the first listed server.
					Steps.Enqueue(f => Call(f, "toolStripMenuItem2_Click"));
					Steps.Enqueue(f => Say("ADDED", Servers()));
					Dialogs.Enqueue(d => { Get<ListBox>(d, "PreviewServerListbox").SelectedIndex = 0; Press(d, "buttonDelServer"); Press(d, "buttonOK"); });
					Steps.Enqueue(f => Call(f, "toolStripMenuItem2_Click"));
					Steps.Enqueue(f => Say("REMOVED", Servers()));
					break;
				case "search":
					// 検索画面でサーバの共有フォルダをキーワード検索する
					Dialogs.Enqueue(d => { Get<TextBox>(d, "searchTextBox_Kewyword").Text = "report"; Get<ComboBox>(d, "searchComboBox_Place").Text = @"\\" + server + @"\docs"; Press(d, "searchButton_SearchRun"); });
					Steps.Enqueue(f => Call(f, "toolStripButtonSearch_Click"));
					// Waits until an item whose tag starts with \\ appears, that is, a path on the
					// server's share.
					Steps.Enqueue(f => Listed(f, @"\\"));
					Steps.Enqueue(f => Say("SEARCHNODE", Get<TreeNode>(f, "dekTopSearch").Nodes[0].Text));
					break;
				case "webdav":
					// WebDAV サーバを登録し、そのノードを選んで一覧を見て、文書を開く
					string uri = Environment.GetEnvironmentVariable("LT_TEST_DAV");
					Dialogs.Enqueue(d => { Set(d, "textBoxName", "localdav"); Set(d, "textBoxUri", uri); Set(d, "textBoxUser", "lt"); Set(d, "textBoxPassword", "secret"); Press(d, "buttonRegister"); d.Close(); });
					Steps.Enqueue(f => Call(f, "toolStripMenuItem3_Click"));
					// The registered WebDAV server is expected to appear as a child of
					// Form1.WebDAVServerNode; Choose selects the first such child.
					Steps.Enqueue(f => Choose(f, Form1.WebDAVServerNode));
					Steps.Enqueue(f => Listed(f, "http"));
					// The first item's tag, a URL, is passed to GetLocalFile, and DSXObject opens
					// the file it returns to count the pages.
					Steps.Enqueue(f => Say("PAGES", new DSXObject(WebDAVPreview.GetLocalFile(Get<ListView>(f, "listViewerControl1").Items[0].Tag.ToString())).GetTotalPageNum().ToString()));
					break;
				case "notes":
				case "notessearch":
					// Notes のデータベースを接続テストして加え、その文書を一覧する (notessearch はそこで文書の名前の語を検索する)
					string database = Environment.GetEnvironmentVariable("LT_TEST_SCENARIO") == "notes" ? "mail.nsf" : "find.nsf";
					Dialogs.Enqueue(d => { Set(d, "textBoxServer", server); Set(d, "textBoxDB", database); Press(d, "buttonTest"); });
					Steps.Enqueue(f => Call(f, "NotesAddToolStripMenuItem_Click"));
					// Notes documents are listed by paths under the temp folder, so this step
					// waits for such an item.
					Steps.Enqueue(f => Listed(f, Path.GetTempPath()));
					if (Environment.GetEnvironmentVariable("LT_TEST_SCENARIO") == "notes")
						break;
					Dialogs.Enqueue(d => { Get<TextBox>(d, "searchTextBox_Kewyword").Text = "Minutes"; Press(d, "searchButton_SearchRun"); });
					Steps.Enqueue(f => Call(f, "toolStripButtonSearch_Click"));
					// Waits for the search node to exist before reading it; Say returns true, so
					// the step then finishes.
					Steps.Enqueue(f => Get<TreeNode>(f, "dekTopSearch").Nodes.Count > 0 && Say("SEARCHNODE", Get<TreeNode>(f, "dekTopSearch").Nodes[0].Text));
					// Waits until Agenda.pdf has left the list and a temp-folder item is shown, so
					// LIST is printed only after the search result has replaced the database
					// listing.
					Steps.Enqueue(f => !Get<ListView>(f, "listViewerControl1").Items.Cast<ListViewItem>().Any(i => i.Tag.ToString().EndsWith("Agenda.pdf")) && Listed(f, Path.GetTempPath()));
					break;
			}
			// DONE tells the parent that every earlier step returned true.
			Steps.Enqueue(f => { Say("DONE", "1"); f.Close(); return true; });

			Timer timer = new Timer();
			timer.Interval = 200;
			// A WinForms timer raises Tick on the thread that created it, which is the thread that
			// then runs LeafThrough's message loops.
			timer.Tick += delegate { Answer(); };
			timer.Start();
			// Invokes LeafThrough's parameterless Main and blocks here until it returns.
			typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
			return 0;
		}

		static void Answer()
		{
			// The open forms are copied first because closing or clicking inside the loop changes
			// Application.OpenForms.
			foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
			{
				string type = form.GetType().Name;
				CLICAgreeDialogBase agreement = form as CLICAgreeDialogBase;
				if (agreement != null)
				{
					agreement.checkBox1.Checked = true;
					agreement.buttonOK.PerformClick();
					return;
				}
				// MessageBoxForm, and any modal form of the plain Form type, counts as a message
				// box. msgbox_text is read only where such a field exists, giving MESSAGE as
				// title|text.
				if (type == "MessageBoxForm" || (type == "Form" && form.Modal))
				{
					object text = form.GetType().GetField("msgbox_text", Any) == null ? null : form.GetType().GetField("msgbox_text", Any).GetValue(form);
					Say("MESSAGE", form.Text + "|" + text);
					form.Close();
					return;
				}
				// Only these four dialog types take queued actions, and only while visible and
				// with no earlier action still running.
				if (!sInDialog && Dialogs.Count > 0 && (type == "Form1SettingDialog" || type == "RegisterServerDialog" || type == "InputNotesDlg" || type == "SearchDlg") && form.Visible)
				{
					// タイマーの処理を返してから操作する (操作が開くメッセージボックスにも答えられるように)
					sInDialog = true;
					Action<Form> action = Dialogs.Dequeue();
					Form dialog = form;
					// sInDialog is cleared in finally, so an action that throws does not block
					// later steps.
					form.BeginInvoke((Action)(() => { try { action(dialog); } finally { sInDialog = false; } }));
					return;
				}
			}
			foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
			{
				// A handler posted by Call can open a modal dialog whose nested loop keeps
				// ticking, and sCalling stays set until that handler returns. Its dialog actions
				// and message boxes are therefore answered before the next step runs.
				if (form is Form1 && !sInStep && !sInDialog && !sCalling && Steps.Count > 0)
				{
					sInStep = true;
					if (Steps.Peek()(form))
						Steps.Dequeue();
					sInStep = false;
				}
			}
		}

		/// <summary>最初のタイマー処理が終わり、スプラッシュが閉じた</summary>
		static bool Ready(Form form)
		{
			foreach (Form open in Application.OpenForms)
				if (open.GetType().Name == "SplashForm")
					return false;
			// Requires mainWindowTitle to be set; STARTED then reports the preview servers known
			// at start-up.
			return Get<string>(form, "mainWindowTitle") != null && Say("STARTED", Servers());
		}

		/// <summary>ビューアに渡されたプレビューサーバ</summary>
		static string Servers()
		{
			// Items are joined with |, and a null list gives "" just like an empty one.
			return Preview.PreviewServerLIST == null ? "" : String.Join("|", Preview.PreviewServerLIST.ToArray());
		}

		/// <summary>ノードの下の最初のノードを選ぶ (出るのを待つ)</summary>
		static bool Choose(Form form, TreeNode parent)
		{
			// Returns false while the node has no children, so the step waits for them on later
			// ticks.
			if (parent.Nodes.Count == 0)
				return false;
			Get<TreeView>(form, "treeView1").SelectedNode = parent.Nodes[0];
			return Say("SELECTED", parent.Nodes[0].FullPath);
		}

		/// <summary>ファイル一覧に並んだもの (prefix で始まるものが出るのを待つ) と、選ばれているノード</summary>
		static bool Listed(Form form, string prefix)
		{
			ListView list = Get<ListView>(form, "listViewerControl1");
			List<string> items = new List<string>();
			foreach (ListViewItem item in list.Items)
				items.Add(item.Tag.ToString());
			if (!items.Exists(item => item.StartsWith(prefix)))
				return false;
			// Ordinal sorting makes LIST independent of the view's order, for example
			// ...\docs\budget-report.pdf comes before ...\docs\plans\memo.txt since 'b' < 'p'.
			items.Sort(StringComparer.Ordinal);
			Say("NODE", Get<TreeView>(form, "treeView1").SelectedNode.FullPath);
			return Say("LIST", String.Join("|", items.ToArray()));
		}

		/// <summary>Form1 のハンドラを呼ぶ (メニューのクリックと同じ)。次の手順はハンドラが終わってから</summary>
		static bool Call(Form form, string handler)
		{
			sCalling = true;
			// BeginInvoke posts the handler so this tick returns first, and later ticks can then
			// answer whatever the handler opens.
			form.BeginInvoke((Action)(() =>
			{
				// Handlers take (sender, e); sender is passed as null.
				try { form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty }); }
				finally { sCalling = false; }
			}));
			// The step counts as done once the call is posted, and sCalling holds back the next
			// step until the handler ends.
			return true;
		}

		static void Set(Form form, string field, string text)
		{
			Get<TextBox>(form, field).Text = text;
		}

		static void Press(Form form, string field)
		{
			Get<Button>(form, field).PerformClick();
		}

		static T Get<T>(object target, string field)
		{
			// Throws NullReferenceException when no field has that name.
			return (T)target.GetType().GetField(field, Any).GetValue(target);
		}

		static bool Say(string name, string value)
		{
			Console.WriteLine(name + "=" + value);
			Console.Out.Flush();
			// Returns true so a step can end with Say.
			return true;
		}
	}
}
