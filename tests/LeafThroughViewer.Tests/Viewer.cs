/*
 * Hosts LeafThrough inside the test process. The constructor creates a temp home holding a PNG, a
 * two-page TIFF, a two-page PDF and a plain-text file named .docx, and points Mono's registry and
 * the config folder into that home. It then follows the start-up path by hand: a timer answers the
 * agreement and messages during the trial check, Form1 is built and shown, and the docs folder is
 * selected in the tree until four objects are listed. Tests drive the form through reflection via
 * Get, Call, Click, Key and ClickAt, each of which pumps messages afterwards. Until polls a
 * condition for up to 20 s while pumping, then throws TimeoutException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using License;
using LeafThrough;
using StartSetup;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace LeafThroughViewer.Tests
{
	/// <summary>
	/// テスト用のフォルダ (画像、2ページの TIFF、2ページの PDF、Word 文書) を作り、LeafThrough を Program と同じ順で
	/// 起動する: 設定と使用許諾 (利用者として同意)、試用期間の確認 (メッセージは閉じる)、メインウィンドウ Form1。
	/// フォルダは Form1 の SetFolderFiles (ツリーでフォルダを選んだときの処理) で開く。
	/// Form1 は閉じると自分のプロセスを終えるので、テストの終わりまで開いたままにする。
	/// </summary>
	public sealed class Viewer : IDisposable
	{
		static readonly BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		public readonly string Home = Path.Combine(Path.GetTempPath(), "LTViewerTests-" + Guid.NewGuid().ToString("N"));
		public readonly string Folder;
		public readonly Form1 Form;
		public readonly FastMultiViewerControl View;

		public Viewer()
		{
			Folder = Path.Combine(Home, "docs");
			// Only the InstallSuccess value is written. The environment variables below take
			// effect because LeafThrough runs in this same process, and they are set before any of
			// its objects are created.
			string key = Path.Combine(Home, "reg/LocalMachine/software/microsoft/net framework setup/ndp/v3.0/setup");
			Directory.CreateDirectory(key);
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"InstallSuccess\" type=\"int\">1</value></values>");
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Home, "reg"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));
			Directory.CreateDirectory(Folder);
			using (Bitmap bmp = new Bitmap(120, 160))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.SkyBlue);
				}
				bmp.Save(Path.Combine(Folder, "a.png"));
			}
			File.WriteAllBytes(Path.Combine(Folder, "c.tif"), Tiff(60, 200));
			File.WriteAllBytes(Path.Combine(Folder, "b.pdf"), Pdf("Hello apple world", "Second page banana"));
			File.WriteAllText(Path.Combine(Folder, "d.docx"), "not rendered here");

			// The timer ticks only while some message loop runs, which is how the agreement and
			// messages raised by the checks below get answered.
			Timer user = new Timer { Interval = 100 };
			user.Tick += delegate { Answer(); };
			user.Start();
			StartSetupParam param = new StartSetupParam();
			// The trial check runs only when getIsRightVerType returns false, and a refused check
			// stops the fixture.
			if (!param.getIsRightVerType() && !new CLICManageProbation(param.getBuyLicenseUrl()).checkProbation())
			{
				throw new InvalidOperationException("trial check refused");
			}
			// Stopped so it cannot close dialogs that tests open later.
			user.Stop();
			Form = new Form1(param);
			GC.SuppressFinalize(Form);
			Form.Show();
			View = Get<FastMultiViewerControl>("fastMultiViewerControl1");
			Until(() => Get<string>("mainWindowTitle") != null);
			// The four documents are the PNG, TIFF, PDF and .docx; docs holds no subfolder.
			Open(Folder, 4);
		}

		public void Dispose()
		{
			// Hidden rather than closed; an IOException from a file still in use is ignored.
			Form.Hide();
			try
			{
				Directory.Delete(Home, true);
			}
			catch (IOException)
			{
			}
		}

		/// <summary>使用許諾に同意し、ほかのメッセージは閉じる</summary>
		static void Answer()
		{
			foreach (Form form in Application.OpenForms)
			{
				CLICAgreeDialogBase agreement = form as CLICAgreeDialogBase;
				if (agreement != null)
				{
					agreement.checkBox1.Checked = true;
					agreement.buttonOK.PerformClick();
					return;
				}
				if (form.Visible && !(form is Form1) && form.GetType().Name != "SplashForm")
				{
					form.Close();
					return;
				}
			}
		}

		/// <summary>ツリーでフォルダを選び (ノードを開いてたどる)、文書が count 個並ぶまで待つ</summary>
		public void Open(string folder, int count)
		{
			TreeView tree = Get<TreeView>("treeView1");
			TreeNode node = null;
			// Picks the drive node whose root is the longest prefix of folder.
			foreach (TreeNode drive in tree.Nodes[0].Nodes[0].Nodes)
			{
				string root = (string)drive.Tag;
				if (folder.StartsWith(root) && (node == null || root.Length > ((string)node.Tag).Length))
				{
					node = drive;
				}
			}
			foreach (string name in folder.Substring(((string)node.Tag).Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				// AddDirectories fills the node's child folders so they can be matched by name.
				Call("AddDirectories", node);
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
			// Waits until the viewer holds count objects.
			Until(() => View.ObjectList.Count == count);
		}

		/// <summary>
		/// 各テストの始め: ページめくり表示、不完全見開き、左綴じ、拡大なし、ハイライトなし、フォルダの４文書
		/// </summary>
		public void Reset()
		{
			View.MakeDiffObjectSw = false;
			Form1.SetHighLightingText(null);
			if (View.getZoomObject() != null)
			{
				// Closes the zoom first when a document is zoomed.
				Click("toolStripButtonClose");
			}
			Click("toolStripButtonUncompleteOpen");
			Click("toolStripButtonLeftSideBook");
			Click("toolStripButtonFlipPage");
			// Waits for all four objects again before moving to the left end.
			Until(() => View.ObjectList.Count == 4);
			Click("toolStripButtonToLeftPageEnd");
		}

		public string Page(string name)
		{
			// Doc returns null when no listed object has that file name.
			return View.GetPageExpression(Doc(name));
		}

		public DSXObject Doc(string name)
		{
			return View.ObjectList.Find(o => Path.GetFileName(o.Target) == name);
		}

		public T Get<T>(string field)
		{
			return (T)typeof(Form1).GetField(field, Any).GetValue(Form);
		}

		public object Call(string method, params object[] args)
		{
			foreach (MethodInfo m in typeof(Form1).GetMethods(Any))
			{
				// Invokes the first method with this name and parameter count; overloads with the
				// same count are not told apart.
				if (m.Name == method && m.GetParameters().Length == args.Length)
				{
					return m.Invoke(m.IsStatic ? null : Form, args);
				}
			}
			throw new MissingMethodException(method);
		}

		public void Click(string button)
		{
			Get<ToolStripItem>(button).PerformClick();
			Pump();
		}

		/// <summary>キー (Form1.ProcessCmdKey)</summary>
		public void Key(Keys keys)
		{
			Message msg = new Message();
			// Calls ProcessCmdKey with an empty Message and the given keys, then pumps.
			typeof(Form1).GetMethod("ProcessCmdKey", Any).Invoke(Form, new object[] { msg, keys });
			Pump();
		}

		/// <summary>ビュアーの点 p をマウスでクリックする</summary>
		public void ClickAt(Point p)
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
			// OnMouseDown and OnMouseUp are protected members of Control, so they are invoked by
			// reflection with the same left-click event at p.
			typeof(Control).GetMethod("OnMouseDown", Any).Invoke(View, new object[] { e });
			typeof(Control).GetMethod("OnMouseUp", Any).Invoke(View, new object[] { e });
			Pump();
		}

		public void ZoomUp(string name)
		{
			View.Refresh();
			Rectangle r = Doc(name).GetArea();
			// Clicks the centre of the document's area, so an area of (10, 20, 100, 200) is
			// clicked at (60, 120).
			ClickAt(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
		}

		/// <summary>ビュアーの画面</summary>
		public Bitmap Screen()
		{
			// The caller owns the returned bitmap and disposes it.
			Bitmap bmp = new Bitmap(View.Width, View.Height);
			View.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
			return bmp;
		}

		public static void Pump(int ms = 50)
		{
			// Runs DoEvents at least once, then repeats every 10 ms until ms milliseconds have
			// passed.
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			do
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			} while (DateTime.Now < end);
		}

		public static void Until(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done())
			{
				if (DateTime.Now > end)
				{
					throw new TimeoutException();
				}
				Pump();
			}
		}

		public static byte[] Pdf(params string[] pages)
		{
			PdfDocumentBuilder builder = new PdfDocumentBuilder();
			PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
			foreach (string text in pages)
			{
				// Each string becomes one A4 page, with the text in 24 pt Helvetica at 72 points
				// from the left and 700 up from the bottom.
				builder.AddPage(PageSize.A4).AddText(text, 24, new PdfPoint(72, 700), font);
			}
			return builder.Build();
		}

		/// <summary>16×16 の RGB のページを並べた複数ページ TIFF (各ページは一色の灰色)</summary>
		static byte[] Tiff(params byte[] grays)
		{
			// Each page is one IFD followed directly by its data: a 2-byte entry count, 9 entries
			// of 12 bytes, a 4-byte next-IFD offset, three 2-byte bits-per-sample values, then 768
			// pixel bytes (16×16×3).
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			// The header holds the little-endian byte-order mark, 42, and offset 8 for the first
			// IFD, right after the header.
			w.Write((ushort)0x4949); w.Write((ushort)42); w.Write(8u);
			for (int i = 0; i < grays.Length; i++)
			{
				// For the first page at position 8, bps = 8 + 2 + 108 + 4 = 122 and data = 122 + 6
				// = 128.
				uint bps = (uint)ms.Position + 2 + 9 * 12 + 4, data = bps + 6;
				w.Write((ushort)9);
				foreach (uint[] e in new[] { new uint[] { 256, 3, 1, 16 }, new uint[] { 257, 3, 1, 16 }, new uint[] { 258, 3, 3, bps }, new uint[] { 259, 3, 1, 1 },
					new uint[] { 262, 3, 1, 2 }, new uint[] { 273, 4, 1, data }, new uint[] { 277, 3, 1, 3 }, new uint[] { 278, 3, 1, 16 }, new uint[] { 279, 4, 1, 768 } })
				{
					w.Write((ushort)e[0]); w.Write((ushort)e[1]); w.Write(e[2]);
					// A SHORT value with count 1 fills the low two bytes of the 4-byte value
					// field, padded with zero. Every other value is written as 4 bytes, including
					// the offset to the three bits-per-sample shorts.
					if (e[1] == 3 && e[2] == 1) { w.Write((ushort)e[3]); w.Write((ushort)0); } else w.Write(e[3]);
				}
				// The next IFD begins right after this page's data, at 128 + 768 = 896 for the
				// first page; 0 ends the chain.
				w.Write(i + 1 < grays.Length ? data + 768 : 0u);
				// 8 bits for each of R, G and B, stored at offset bps.
				w.Write((ushort)8); w.Write((ushort)8); w.Write((ushort)8);
				// Every byte has the same gray value, so R = G = B across the whole page.
				for (int k = 0; k < 768; k++) w.Write(grays[i]);
			}
			return ms.ToArray();
		}
	}
}
