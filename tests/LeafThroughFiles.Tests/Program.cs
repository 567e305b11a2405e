/*
 * Starts one LeafThrough main window on its own STA thread inside the test process and lets tests
 * drive it. The constructor points the configuration, data and Mono registry variables at a
 * per-instance temp folder before the form is built. It then blocks until the UI thread reports
 * success or failure, and after that until the form has finished initialising. A WinForms timer on
 * the UI thread calls Answer every 100 ms to deal with one extra visible window per tick. The
 * other helpers reach Form1's private members by name through reflection and run UI work on the
 * form's thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LeafThrough;
using License;
using StartSetup;

namespace LeafThroughFiles.Tests
{
	/// <summary>
	/// LeafThrough を 1 つ起動しておく (このアセンブリの全テストで共有)。UI スレッドでメッセージループを回し、
	/// 利用者の代わりにタイマーから使用許諾に同意し、開いたダイアログには Answers の順に答える。
	/// 設定 (XDG_CONFIG_HOME)、ごみ箱 (XDG_DATA_HOME)、Mono のレジストリは一時フォルダに置く。
	/// Form1 は閉じない (Dispose がプロセスを終了させるため)。
	/// </summary>
	public sealed class LeafThroughProgram : IDisposable
	{
		/// <summary>
		/// Lets GetField and GetMethod find private and static members as well as public instance
		/// ones.
		/// </summary>
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>
		/// The GUID in "N" format (32 hex digits, no dashes) keeps parallel instances apart;
		/// everything created under this folder is removed in Dispose.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "LTFilesTests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Answer takes one entry per dialog, in queue order, so an answer must be queued before
		/// the action that opens its dialog.
		/// </summary>
		public readonly Queue<Action<Form>> Answers = new Queue<Action<Form>>();
		/// <summary>
		/// Titles of dialogs that appeared while Answers was empty; each is closed instead of
		/// answered, so a test can assert on this list.
		/// </summary>
		public readonly List<string> Unanswered = new List<string>();
		/// <summary>
		/// Assigned on the UI thread and read by other threads only after the ready event is set.
		/// </summary>
		public Form1 Form;

		public LeafThroughProgram()
		{
			// A file-backed Mono registry key with InstallSuccess set to 1, written before the
			// program starts so that it is there for any read during startup.
			string key = Path.Combine(Root, "registry", "LocalMachine", "software", "microsoft", "net framework setup", "ndp", "v3.0", "setup");
			Directory.CreateDirectory(key);
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"InstallSuccess\" type=\"int\">1</value></values>");
			// These variables are set before the UI thread starts, so the form sees the temp
			// locations from its first moment.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));

			// Captures a failure on the UI thread so that the constructor can rethrow it on the
			// calling thread.
			Exception error = null;
			ManualResetEvent ready = new ManualResetEvent(false);
			// The timer is started before the form is built. A modal dialog shown during
			// construction or Show pumps this thread's messages, so the timer can still answer it.
			Thread ui = new Thread(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 100;
				timer.Tick += delegate { Answer(); };
				timer.Start();
				try
				{
					Form = new Form1(new StartSetupParam());
					GC.SuppressFinalize(Form); // 終了時のファイナライザ (Dispose) がランナーを終わらせないように
					Form.Show();
				}
				catch (Exception e) { error = e; }
				// Signalled whether or not construction failed, so the constructor never waits
				// forever.
				ready.Set();
				// Run with no form: the loop is not tied to Form1 closing and stops only when the
				// process ends, because the thread is a background thread.
				if (error == null)
					Application.Run();
			});
			// WinForms controls expect a single-threaded apartment.
			ui.SetApartmentState(ApartmentState.STA);
			// A background thread lets the test runner exit without closing the form.
			ui.IsBackground = true;
			ui.Start();
			ready.WaitOne();
			if (error != null)
				throw new Exception("LeafThrough did not start", error);
			// 最初のタイマーで初期化 (お気に入りの読み込みなど) が済むまで待つ
			for (int i = 0; i < 300 && Field<string>("mainWindowTitle") == null; i++)
				Thread.Sleep(100);
		}

		public void Dispose()
		{
			// Only IOException is swallowed, and Form is left open.
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}

		/// <summary>
		/// Handles at most one window per tick: it returns after the first visible window other
		/// than the main one. Three stacked dialogs therefore take three ticks. License dialogs are
		/// accepted without using up an entry in Answers.
		/// </summary>
		void Answer()
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form == Form || !form.Visible)
					continue;
				CLICAgreeDialogBase agreement = form as CLICAgreeDialogBase;
				if (agreement != null)
				{
					// Ticks the box before pressing OK, in the order a user would.
					agreement.checkBox1.Checked = true;
					agreement.buttonOK.PerformClick();
				}
				else if (Answers.Count > 0)
					Answers.Dequeue()(form);
				else
				{
					// The title is recorded before Close, while the form still has it.
					Unanswered.Add(form.Text);
					form.Close();
				}
				return;
			}
		}

		/// <summary>答え: 入力欄 (あれば) に text を入れて既定のボタン (OK・はい・保存) を押す</summary>
		public static Action<Form> Accept(string text = null)
		{
			// Needs a form with an AcceptButton. A text given here goes into the first edit box
			// that Box finds.
			return form =>
			{
				if (text != null)
					Box(form).Text = text;
				((IButtonControl)form.AcceptButton).PerformClick();
			};
		}

		/// <summary>
		/// Depth-first search in Controls order. It returns the first TextBox or typeable ComboBox
		/// (DropDownList boxes are skipped), or null when there is none.
		/// </summary>
		static Control Box(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is TextBox || (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown))
					return c;
				Control inner = Box(c);
				if (inner != null)
					return inner;
			}
			return null;
		}

		/// <summary>UI スレッドで実行する</summary>
		public void Ui(Action action)
		{
			// Invoke waits for the action to finish and passes its exceptions back to the caller.
			// Called on the UI thread itself, it runs the action directly, which is why Call can
			// be nested inside Ui.
			Form.Invoke(action);
		}

		public T Field<T>(string name)
		{
			// Runs on the calling thread, without Invoke. A misspelled name makes GetField return
			// null, which surfaces as a NullReferenceException.
			return (T)typeof(Form1).GetField(name, Any).GetValue(Form);
		}

		public void SetField(string name, object value)
		{
			typeof(Form1).GetField(name, Any).SetValue(Form, value);
		}

		public object Call(string name, params object[] args)
		{
			object result = null;
			// The result is captured in the closure. Because Invoke is synchronous, it is set
			// before Call returns. Errors inside the method arrive wrapped in
			// TargetInvocationException.
			Ui(() => result = typeof(Form1).GetMethod(name, Any).Invoke(Form, args));
			return result;
		}

		public FastMultiViewerControl Viewer { get { return Field<FastMultiViewerControl>("fastMultiViewerControl1"); } }
		public TreeView Tree { get { return Field<TreeView>("treeView1"); } }

		/// <summary>ツリーでフォルダを開いていく (デスクトップ → マイコンピュータ → / → ...)</summary>
		public void ShowFolder(string folder)
		{
			Ui(() =>
			{
				TreeNode node = null;
				// Starts from the drive node tagged "/"; if several match, the last one wins.
				foreach (TreeNode drive in Field<TreeNode>("dnMyDrives").Nodes)
					if ((string)drive.Tag == "/")
						node = drive;
				Tree.SelectedNode = node;
				// "/tmp/docs" becomes "tmp" and "docs". Each level is selected before its children
				// are searched, and a name with no matching child leaves node null, so the next
				// step fails.
				foreach (string name in folder.Trim('/').Split('/'))
				{
					TreeNode next = null;
					foreach (TreeNode child in node.Nodes)
						if (child.Text == name)
							next = child;
					Tree.SelectedNode = node = next;
				}
			});
			// 一覧のスレッドが終わり、フォルダのファイルがビューアに並ぶまで待つ
			string[] files = Directory.GetFiles(folder);
			// Up to 100 tries of 100 ms each (about 10 s). Every file path from GetFiles must
			// appear as an exact Target, and funcName must read "Null".
			for (int i = 0; i < 100; i++)
			{
				List<DSXObject> shown = null;
				Ui(() => shown = Viewer.ObjectList);
				if (Field<object>("funcName").ToString() == "Null" && Array.TrueForAll(files, f => shown.Exists(o => o.Target == f)))
					return;
				Thread.Sleep(100);
			}
			throw new TimeoutException("folder not shown: " + folder);
		}

		/// <summary>ビューアで文書を右クリックしてメニューを開く (path が null なら何もないところ)</summary>
		public void RightClick(string path)
		{
			Ui(() =>
			{
				// With a null path nothing is selected. The menu opens at (20, 20) in the viewer's
				// own coordinates.
				Viewer.SelectObject(path, false);
				Field<ContextMenuStrip>("rightClickContextMenuStrip").Show(Viewer, 20, 20);
			});
		}

		/// <summary>ツリーのノードを右クリックする (メニューが出れば返す)</summary>
		public ContextMenuStrip RightClickNode(TreeNode node)
		{
			ContextMenuStrip shown = null;
			Ui(() =>
			{
				// Calls the form's handler directly with made-up arguments (right button, one
				// click, at 5,5) instead of a real mouse event.
				Call("treeView1_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 5, 5));
				// If several of these menus are visible, the last one in this list is returned; if
				// none is, the result is null.
				foreach (string name in new[] { "favoriteContextMenu", "notesContextMenuStrip", "contextMenuStrip1" })
					if (Field<ContextMenuStrip>(name).Visible)
						shown = Field<ContextMenuStrip>(name);
			});
			return shown;
		}

		public bool Enabled(string item)
		{
			// Reads Enabled from the calling thread, without Invoke.
			return Field<ToolStripMenuItem>(item).Enabled;
		}

		/// <summary>開いているメニューの項目を選ぶ (使えない項目なら例外)</summary>
		public void Choose(string item)
		{
			// The enabled check runs before any UI work, so a disabled item throws without closing
			// the menu.
			ToolStripMenuItem menuItem = Field<ToolStripMenuItem>(item);
			if (!menuItem.Enabled)
				throw new InvalidOperationException(item + " is disabled");
			Ui(() =>
			{
				((ToolStripDropDown)menuItem.Owner).Close();
				menuItem.PerformClick();
			});
		}
	}
}
