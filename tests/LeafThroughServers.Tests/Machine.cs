using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace LeafThroughServers.Tests
{
	/// <summary>
	/// この機械の上の相手: Windows のインストールが書くレジストリの値 (Mono レジストリ)、
	/// LT サーバの代替 (\\localhost = /localhost → サーバのフォルダ)、WebDAV サーバ (lighttpd, 127.0.0.1)。
	/// </summary>
	public sealed class Machine : IDisposable
	{
		public const string Server = "localhost";
		public readonly string Home = Path.Combine(Path.GetTempPath(), "LTServersTests-" + Guid.NewGuid().ToString("N"));
		public readonly string Bin = Path.GetDirectoryName(typeof(User).Assembly.Location);
		/// <summary>
		/// A port from 18000 to 18999 taken from the process id modulo 1000; process ids 2345 and
		/// 3345 would both get port 18345.
		/// </summary>
		public readonly int DavPort = 18000 + Process.GetCurrentProcess().Id % 1000;
		Process mLTServer;

		public string Registry { get { return Path.Combine(Home, "reg"); } }
		public string ServerFolder { get { return Path.Combine(Home, "server"); } }
		public string Dav { get { return Path.Combine(Home, "dav"); } }

		public Machine()
		{
			string key = Path.Combine(Registry, "LocalMachine/software/microsoft/net framework setup/ndp/v3.0/setup");
			Directory.CreateDirectory(key);
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"InstallSuccess\" type=\"int\">1</value></values>");
			Document(ServerFolder, "docs/budget-report.pdf");
			Document(ServerFolder, "docs/plans/spec.pdf");
			File.WriteAllText(Path.Combine(ServerFolder, "docs/plans/memo.txt"), "quarterly report notes");
			Document(Dav, "manual.pdf");
			Document(Dav, "reports/old.pdf");
			Run("bash", "\"" + Path.Combine(Bin, "../stubs/WebDAV/webdav.sh") + "\" start \"" + Dav + "\" " + DavPort + " lt secret");
		}

		/// <summary>1 ページの PDF を置く</summary>
		public static void Document(string root, string name)
		{
			string path = Path.Combine(root, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// Catalog, page tree and one 200 by 200 page, numbered 1 to 3 in this order.
			string[] objs = { "<</Type/Catalog/Pages 2 0 R>>", "<</Type/Pages/Kids[3 0 R]/Count 1>>", "<</Type/Page/Parent 2 0 R/MediaBox[0 0 200 200]>>" };
			StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
			int[] offsets = new int[objs.Length];
			for (int i = 0; i < objs.Length; i++)
			{
				// The content is all ASCII, so the StringBuilder length equals the byte offset.
				// Object 1 starts at 9, right after "%PDF-1.4\n".
				offsets[i] = pdf.Length;
				pdf.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n");
			}
			int xref = pdf.Length;
			// "0 4" covers the free entry 0 plus the three objects, matching /Size 4. Each offset
			// is padded to 10 digits, as the xref format requires.
			pdf.Append("xref\n0 4\n0000000000 65535 f \n");
			foreach (int offset in offsets)
				pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
			pdf.Append("trailer\n<</Size 4/Root 1 0 R>>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			File.WriteAllText(path, pdf.ToString());
		}

		/// <summary>LT サーバの代替を起動する (refuse: このクライアントの接続を拒否する)</summary>
		public void StartLTServer(bool refuse)
		{
			StopLTServer();
			mLTServer = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "LTServerStandIn.exe") + "\" \"" + ServerFolder + "\" -name " + Server
				+ (refuse ? " -refuse " + Environment.MachineName : "")) { UseShellExecute = false, RedirectStandardOutput = true });
			mLTServer.StandardOutput.ReadLine();	// 起動した
		}

		/// <summary>LT サーバの代替を止め、答えたもの (要求の種類ごとの行) を返す</summary>
		public string StopLTServer()
		{
			if (mLTServer == null)
				return null;
			// Waits half a second before killing the process. ReadToEnd then collects everything
			// printed after the startup line until the pipe closes.
			Thread.Sleep(500);
			mLTServer.Kill();
			string answered = mLTServer.StandardOutput.ReadToEnd();
			mLTServer.Dispose();
			mLTServer = null;
			return answered;
		}

		/// <summary>
		/// Waits for the command to exit and ignores its exit code.
		/// </summary>
		static void Run(string file, string args)
		{
			using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
				p.WaitForExit();
		}

		public void Dispose()
		{
			StopLTServer();
			Run("bash", "\"" + Path.Combine(Bin, "../stubs/WebDAV/webdav.sh") + "\" stop \"" + Dav + "\"");
			// -f keeps rm quiet when the paths are missing.
			Run("rm", "-f /" + Server + " /" + Server.ToUpper());
			Directory.Delete(Home, true);
		}
	}
}
