/*
 * Runs LeafThrough's own entry point inside this process after starting a Windows Forms timer, so
 * a tick every 200 ms can act as the user. Each tick answers at most one visible dialog other than
 * Form1 and the splash form. Once Form1 is visible and its mInitializeCompleteFlag is set, Harness
 * waits LT_WAIT ms (1500 by default). It then, once and outside the tick, clicks the LT_CLICK
 * item, writes the report, and exits the process. Private members are reached by name through Get.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using License;
using LeafThrough;

namespace LeafThroughDialogs.Tests
{
	/// <summary>
	/// 利用者と観察者の代わり。このプロセスのコマンドライン (名前も) のまま LeafThrough の Program.Main を動かし、
	/// UI スレッドのタイマーから次のように振る舞う:
	/// 使用許諾ダイアログは同意して OK、バージョン情報ダイアログは LT_VERSION_BUTTON のボタンを押す、
	/// 入力欄のあるダイアログは LT_KEY を入れて OK、ほかのダイアログは "dialog: タイトル | 本文" を書いて閉じる。
	/// メインウィンドウの初期化の LT_WAIT ミリ秒後に LT_CLICK のメニューを選び、状態を "名前=値" の行で書いて終わる。
	/// LT_ANSWER=0 ならダイアログに答えない。
	/// </summary>
	static class Harness
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		static DateTime sReady = DateTime.MaxValue;
		static bool sActing;

		[STAThread]
		static void Main()
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate { Tick(); };
			timer.Start();
			// The timer is created on this thread before the program's entry point runs on it, so
			// its ticks arrive through the program's own message loop.
			typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
		}

		static object Get(object obj, string name)
		{
			// A Type argument means a static member, read with a null target; anything else means
			// an instance member of obj's type. Fields are tried before properties, and a name
			// that is neither makes GetProperty return null, so the call throws.
			Type type = obj as Type ?? obj.GetType();
			FieldInfo f = type.GetField(name, Any);
			return f != null ? f.GetValue(obj is Type ? null : obj) : type.GetProperty(name, Any).GetValue(obj is Type ? null : obj, null);
		}

		static void Tick()
		{
			// LT_ANSWER=0 stops both the answers and the final report, so such a process only ends
			// when something else ends it.
			if (Environment.GetEnvironmentVariable("LT_ANSWER") == "0")
				return;
			Form1 main = null;
			foreach (Form form in Application.OpenForms)
			{
				if (form is Form1)
				{
					main = (Form1)form;
					continue;
				}
				// Hidden forms and the splash form are skipped. The first other form is answered
				// and the tick ends, so dialogs stacked on one another are answered one per tick.
				if (!form.Visible || form.GetType().Name == "SplashForm")
					continue;
				Answer(form);
				return;
			}
			// sActing keeps the click and the report from being scheduled a second time while the
			// BeginInvoke is still pending.
			if (main == null || sActing || !main.Visible || !(bool)Get(main, "mInitializeCompleteFlag"))
				return;
			if (sReady == DateTime.MaxValue)
				sReady = DateTime.Now;
			int wait = int.Parse(Environment.GetEnvironmentVariable("LT_WAIT") ?? "1500");
			if (DateTime.Now < sReady.AddMilliseconds(wait))
				return;
			sActing = true;
			// タイマーの処理の外で (Mono のタイマーは Tick の中では次を呼ばない: 開いたダイアログに答えられるように)
			main.BeginInvoke((MethodInvoker)delegate
			{
				string click = Environment.GetEnvironmentVariable("LT_CLICK");
				if (click != null)
					((ToolStripItem)Get(main, click)).PerformClick();
				Report(main);
				GC.SuppressFinalize(main);
				Environment.Exit(0);
			});
		}

		static void Answer(Form form)
		{
			CLICAgreeDialogBase agreement = form as CLICAgreeDialogBase;
			CVersionInfomationDialog version = form as CVersionInfomationDialog;
			string key = Environment.GetEnvironmentVariable("LT_KEY");
			// Checked in this order: the agreement, the version dialog, then any form with an
			// accept button, a text box and LT_KEY set. Anything else is logged and closed.
			if (agreement != null)
			{
				Console.WriteLine("agreement: " + form.Text);
				if (agreement.checkBox1.Visible)
					agreement.checkBox1.Checked = true;
				agreement.buttonOK.PerformClick();
			}
			else if (version != null)
			{
				// When LT_VERSION_BUTTON is not set, button3 is pressed.
				Console.WriteLine("version: " + version.label5.Text + " | " + version.label8.Text + " | button2=" + version.button2.Visible);
				((Button)Get(version, Environment.GetEnvironmentVariable("LT_VERSION_BUTTON") ?? "button3")).PerformClick();
			}
			else if (key != null && form.AcceptButton != null && Box(form) != null)
			{
				Console.WriteLine("key entry: " + form.Text);
				Box(form).Text = key;
				form.AcceptButton.PerformClick();
			}
			else
			{
				// The body comes from a msgbox_text field when the form has one; otherwise it is
				// left empty.
				FieldInfo text = form.GetType().GetField("msgbox_text", Any);
				Console.WriteLine("dialog: " + form.Text + " | " + (text != null ? text.GetValue(form) : ""));
				form.Close();
			}
		}

		static TextBox Box(Control parent)
		{
			// Depth first: the first TextBox found among the children, or inside them, is
			// returned.
			foreach (Control c in parent.Controls)
			{
				TextBox box = c as TextBox ?? Box(c);
				if (box != null)
					return box;
			}
			return null;
		}

		static void Report(Form1 main)
		{
			FastMultiViewerControl viewer = (FastMultiViewerControl)Get(main, "fastMultiViewerControl1");
			Console.WriteLine("title=" + main.Text);
			Console.WriteLine("boot=" + Get(main, "bootType"));
			Console.WriteLine("license=" + Get(main, "licenseType"));
			List<string> items = new List<string>();
			// A null specialFilesList still writes "special=", with nothing after it.
			foreach (DisplayFile f in (IEnumerable)Get(main, "specialFilesList") ?? new DisplayFile[0])
				items.Add(f.filePath + "|" + f.name + "|" + f.openPage);
			Console.WriteLine("special=" + string.Join(";", items));
			items.Clear();
			foreach (DSXObject o in viewer.ObjectList)
				items.Add(o.Target + "|" + o.DisplayName + "|" + o.FlipPage);
			Console.WriteLine("shown=" + string.Join(";", items));
			Console.WriteLine("list=" + Get(typeof(Form1), "mNowDispSelect"));
			Console.WriteLine("highlight=" + (viewer.HighLightingText ?? "").Replace("\n", "/") + "|" + viewer.HighLightingTextSW);
			Console.WriteLine("zoomUpFirst=" + viewer.ZoomUpFirstSw);
			Console.WriteLine("stitch=" + (int)viewer.GetDocumentStitch());
			Console.WriteLine("rendering=" + (int)Form1.startSetup.getRenderingMode() + "|" + PDFAccessControl.pdfLibraryName);
			Console.WriteLine("previewFolder=" + Preview.PreviewFolder);
			Console.WriteLine("maps=" + ((ICollection)Get(viewer, "clickableMaps")).Count);
			Console.WriteLine("debug=" + Get(main, "debugMode"));
			Console.WriteLine("defaultFolder=" + Form1.LastSetFolderFiles);
			// A "menu" line is written only when one of these three menus is the viewer's context
			// menu; otherwise no "menu" key is reported at all.
			foreach (string m in new[] { "rightClickContextMenuStrip", "rightClickContextMenuStripForCV", "rightClickContextMenuStripForCV_LTB" })
				if (Get(main, m) == viewer.ContextMenuStrip)
					Console.WriteLine("menu=" + m);
			Console.WriteLine("createPreview=" + ((ToolStripItem)Get(main, "toolStripButtonCreatePreview")).Available);
			Console.WriteLine("link=" + ((ToolStripItem)Get(main, "toolStripButtonLink")).Available);
			items.Clear();
			foreach (Preview.CreatePreviewPlugIn p in Preview.createPreviewPlugIns ?? new List<Preview.CreatePreviewPlugIn>())
				items.Add(p.Title + "|" + p.Extention);
			Console.WriteLine("previewPlugins=" + string.Join(";", items));
		}
	}
}
