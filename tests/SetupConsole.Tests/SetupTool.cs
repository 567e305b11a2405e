/*
 * SetupTool starts a temporary PostgreSQL through a bash script and a TDS server process on a free
 * port, then loads CB_PREFERENCE.sql. Run and RunWith start the console exe under Mono with
 * environment variables that point it at these servers and at temporary IIS and registry folders,
 * then parse the ini file it writes. Sql runs statements through psql. Dispose stops both servers
 * and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SetupConsole.Tests
{
	/// <summary>
	/// 001 の exe をインストーラーと同じように起動して eValueSetupTool.ini を読む。
	/// SQL Server / DB2 の代わりに、一時フォルダの PostgreSQL (stubs/SqlServer/pg-standin.sh) と
	/// TDS のサーバー (SqlServerStandIn.exe) をテストの間だけ動かす。
	/// </summary>
	public sealed class SetupTool : IDisposable
	{
		public static readonly string Bin = Path.GetDirectoryName(typeof(SetupTool).Assembly.Location);
		static readonly string Script = Path.Combine(Bin, "..", "stubs", "SqlServer", "pg-standin.sh");
		/// <summary>
		/// Eight hex characters of a Guid give each fixture its own folder.
		/// </summary>
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "evsetup" + Guid.NewGuid().ToString("N").Substring(0, 8));
		public readonly int Port;
		readonly Process tds;

		public SetupTool()
		{
			// The database is started first, since Sql reaches it through the socket folder Dir.
			Exec("bash", Q(Script) + " start " + Q(Dir) + " sa evcommon");
			Sql(File.ReadAllText(Path.Combine(Bin, "CB_PREFERENCE.sql")));
			// Port 0 lets the OS choose a free port. The listener is stopped before
			// SqlServerStandIn binds that port.
			TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			Port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			ProcessStartInfo psi = new ProcessStartInfo("mono", Q(Path.Combine(Bin, "SqlServerStandIn.exe")) + " " + Port) { UseShellExecute = false, RedirectStandardOutput = true };
			psi.EnvironmentVariables["PGHOST"] = Dir;
			tds = Process.Start(psi);
			// ReadLine blocks, so the constructor waits for the server's first line.
			tds.StandardOutput.ReadLine();	// 待ち受けを始めた
		}

		/// <summary>SQL Server 形式の環境設定の接続文字列 (TDS のサーバーへ)</summary>
		public string SqlConn { get { return "DS=DB,driver={SQL Server};server=localhost," + Port + ";database=evcommon;uid=sa;pwd=pw"; } }

		public Dictionary<string, string> Run(params string[] args)
		{
			return RunWith(null, args);
		}

		/// <summary>exe を起動して ini の [SetupResult] を返す</summary>
		public Dictionary<string, string> RunWith(string registry, params string[] args)
		{
			// Each argument is quoted with Q, so arguments containing spaces reach the exe intact.
			StringBuilder line = new StringBuilder(Q(Path.Combine(Bin, "FENDADEX.EV.Setup.ConsoleApplication.exe")));
			foreach (string a in args)
				line.Append(' ').Append(Q(a));
			ProcessStartInfo psi = new ProcessStartInfo("mono", line.ToString()) { UseShellExecute = false };
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			psi.EnvironmentVariables["PGHOST"] = Dir;
			psi.EnvironmentVariables["IIS_METABASE_DIR"] = Path.Combine(Dir, "iis");
			// A null registry uses Dir/registry, which job 15's test replaces with its own folder.
			psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry ?? Path.Combine(Dir, "registry");
			psi.EnvironmentVariables["TMPDIR"] = Dir;
			using (Process p = Process.Start(psi))
				p.WaitForExit();
			Dictionary<string, string> ini = new Dictionary<string, string>();
			// The ini is read from Bin, and each run overwrites it. Lines without "=", such as the
			// section header, are skipped. Splitting at the first "=" lets values contain "=", and
			// a repeated key keeps its last value.
			foreach (string l in File.ReadAllLines(Path.Combine(Bin, "eValueSetupTool.ini")))
				if (l.Contains("="))
					ini[l.Substring(0, l.IndexOf('='))] = l.Substring(l.IndexOf('=') + 1);
			return ini;
		}

		/// <summary>共通DB (evcommon) で SQL を実行し、結果を返す</summary>
		public string Sql(string sql)
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sql");
			File.WriteAllText(file, sql);
			// ON_ERROR_STOP makes psql exit non-zero at the first SQL error, so Exec throws. -qAt
			// prints bare unaligned tuples, so a single value comes back as plain text.
			try { return Exec("/usr/lib/postgresql/15/bin/psql", "-v ON_ERROR_STOP=1 -qAt -h " + Q(Dir) + " -U sa -d evcommon -f " + Q(file)).Trim(); }
			finally { File.Delete(file); }
		}

		static string Exec(string file, string args)
		{
			ProcessStartInfo psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process p = Process.Start(psi))
			{
				// Output is read before WaitForExit so the child cannot block on a full pipe.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
					throw new Exception(file + " " + args + " failed");
				return output;
			}
		}

		static string Q(string s)
		{
			// Wraps a value in double quotes and escapes inner quotes; for example, a"b becomes
			// "a\"b".
			return "\"" + s.Replace("\"", "\\\"") + "\"";
		}

		public void Dispose()
		{
			// The TDS process is killed before the database is stopped, and the folder is deleted
			// last.
			tds.Kill();
			tds.WaitForExit();
			Exec("bash", Q(Script) + " stop " + Q(Dir));
			Directory.Delete(Dir, true);
		}
	}
}
