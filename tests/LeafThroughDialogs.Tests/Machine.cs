/*
 * Builds a throwaway LeafThrough installation under a temp Root that one test class shares. It
 * holds app/ with the program and the Harness copies, web/ served over HTTP, and config, data and
 * registry folders that Start points mono at through environment variables. Start launches an exe
 * from app/. Run adds a reader thread that gathers Harness output into a Run, whose Add sorts the
 * lines into report state and other lines. Dispose stops the listener and removes Root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UglyToad.PdfPig.Writer;

namespace LeafThroughDialogs.Tests
{
	/// <summary>
	/// 一時フォルダの LeafThrough: app/ は bin/ の写し (プログラム、Plugins を置くところ) と、この
	/// アセンブリの写しを名前を変えて置いたもの (Harness: LeafThroughFV.exe などの名前で起動する)。
	/// 設定 (XDG_CONFIG_HOME)、Mono のレジストリ (Windows のインストールが書く値) もここに置く。
	/// http の .ltf は web/ を 127.0.0.1 の HttpListener で出す。
	/// </summary>
	public sealed class Machine : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "LTDialogsTests-" + Guid.NewGuid().ToString("N"));
		public readonly string App, Web;
		public readonly string Url;
		readonly HttpListener mHttp = new HttpListener();

		public Machine()
		{
			string bin = Path.GetDirectoryName(typeof(Machine).Assembly.Location);
			App = Directory.CreateDirectory(Path.Combine(Root, "app")).FullName;
			Web = Directory.CreateDirectory(Path.Combine(Root, "web")).FullName;
			// プログラムのフォルダ (Plugins、manual) はここ: LeafThrough.exe と設定のアセンブリは写し、ほかは bin/ を指す
			// (Mono はリンクをたどった先をアセンブリの場所とする)。名前で起動する写しは Harness にする
			string[] harnessNames = { "Harness.exe", "LeafThroughFV.exe", "LeafThroughCV.exe", "LeafThroughCV_LTB.exe" };
			foreach (string file in Directory.GetFiles(bin))
			{
				string name = Path.GetFileName(file);
				// Harness names are skipped here because they are copied below, and File.Copy
				// without overwrite would throw on an existing name.
				if (Array.IndexOf(harnessNames, name) >= 0)
					continue;
				// Names starting with LeafThrough.exe, plus StartSetup.dll, are copied. .xml and
				// .json files are left out, and everything else is linked.
				if (name.StartsWith("LeafThrough.exe") || name == "StartSetup.dll")
					File.Copy(file, Path.Combine(App, name));
				else if (!name.EndsWith(".xml") && !name.EndsWith(".json"))
					Link(file, Path.Combine(App, name));
			}
			Link(Path.Combine(bin, "manual"), Path.Combine(App, "manual"));
			string harness = typeof(Machine).Assembly.Location;
			foreach (string name in harnessNames)
				File.Copy(harness, Path.Combine(App, name));

			// The value file for this key goes under the folder that Start passes as
			// MONO_REGISTRY_PATH.
			string key = Path.Combine(Root, "registry/LocalMachine/software/microsoft/net framework setup/ndp/v3.0/setup");
			Directory.CreateDirectory(key);
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"InstallSuccess\" type=\"int\">1</value></values>");

			// Port 0 lets the system pick a free port. The TcpListener is stopped once the number
			// is known, so HttpListener can take that port. The prefix ends with '/', as
			// HttpListener requires.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			mHttp.Prefixes.Add(Url);
			mHttp.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		static void Link(string target, string link)
		{
			Process.Start(new ProcessStartInfo("ln", "-s \"" + target + "\" \"" + link + "\"") { UseShellExecute = false }).WaitForExit();
		}

		void Serve()
		{
			while (mHttp.IsListening)
			{
				HttpListenerContext c;
				// GetContext throws once Dispose closes the listener, and that ends this thread.
				try { c = mHttp.GetContext(); }
				catch (Exception) { return; }
				// The URL path maps onto web/, so /books/set.ltf reads web/books/set.ltf; a
				// missing file gets 404.
				string file = Path.Combine(Web, c.Request.Url.AbsolutePath.TrimStart('/'));
				if (File.Exists(file))
				{
					byte[] body = File.ReadAllBytes(file);
					c.Response.ContentLength64 = body.Length;
					c.Response.OutputStream.Write(body, 0, body.Length);
				}
				else
					c.Response.StatusCode = 404;
				c.Response.Close();
			}
		}

		public void Dispose()
		{
			mHttp.Close();
			// An IOException during removal is ignored, so leftovers do not fail the fixture.
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}

		/// <summary>PDF (空のページ pages 枚) を作る</summary>
		public static string Pdf(string path, int pages)
		{
			PdfDocumentBuilder builder = new PdfDocumentBuilder();
			for (int i = 0; i < pages; i++)
				builder.AddPage(200, 300);
			File.WriteAllBytes(path, builder.Build());
			return path;
		}

		/// <summary>
		/// app/ の exe を mono で起動する (README の起動コマンドと同じ環境)。env は追加の環境変数 ("名前=値")
		/// </summary>
		public Process Start(string exe, string args, params string[] env)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(App, exe) + "\" " + args);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "registry");
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Root, "config");
			info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Root, "data");
			// Each entry is split at its first '=': "LT_KEY=a=b" sets LT_KEY to "a=b".
			foreach (string e in env)
				info.EnvironmentVariables[e.Substring(0, e.IndexOf('='))] = e.Substring(e.IndexOf('=') + 1);
			Process p = Process.Start(info);
			// stderr is read and discarded so the child does not stall on a full pipe.
			p.ErrorDataReceived += delegate { };
			p.BeginErrorReadLine();
			return p;
		}

		/// <summary>
		/// Harness (利用者の代わり) の名前で LeafThrough を起動し、終わるまでに書いた行を返す:
		/// "名前=値" は状態、それ以外はダイアログなど
		/// </summary>
		public Run Run(string exe, string args, params string[] env)
		{
			using (Process p = Start(exe, args, env))
			{
				Run run = new Run();
				Thread reader = new Thread(() =>
				{
					string line;
					while ((line = p.StandardOutput.ReadLine()) != null)
						run.Add(line);
				});
				reader.Start();
				// After 90 s the process is killed, and the lines read so far are still returned.
				if (!p.WaitForExit(90000))
					p.Kill();
				reader.Join(5000);	// プログラムが起動したプロセス (マニュアル) が出力を受け継いでいることがある
				return run;
			}
		}

		/// <summary>ProcessFunc.exe を LeafThrough と同じく呼び、終了コードを返す</summary>
		public int ProcessFunc(string args)
		{
			using (Process p = Start("ProcessFunc.exe", args))
			{
				p.WaitForExit();
				return p.ExitCode;
			}
		}

		public string Config(string name)
		{
			// This matches XDG_CONFIG_HOME as set in Start, plus a LeafThrough folder.
			return Path.Combine(Root, "config", "LeafThrough", name);
		}
	}

	/// <summary>Harness の出力</summary>
	public sealed class Run
	{
		public readonly Dictionary<string, string> State = new Dictionary<string, string>();
		public readonly List<string> Lines = new List<string>();

		public void Add(string line)
		{
			int eq = line.IndexOf('=');
			// A line counts as state when it has '=' after position 0 and either no ':' or a first
			// ':' after the '='. "title=A: B" is state, while "dialog: X | a=b" and "key entry: x"
			// go to Lines. A later state line with the same name overwrites the earlier one.
			if (eq > 0 && line.IndexOf(':') < 0 || eq > 0 && line.IndexOf(':') > eq)
				State[line.Substring(0, eq)] = line.Substring(eq + 1);
			else
				Lines.Add(line);
		}

		public string this[string name]
		{
			// A name that was never reported gives null rather than throwing.
			get { string v; return State.TryGetValue(name, out v) ? v : null; }
		}
	}
}
