/*
 * These tests run the setup console exe through SetupTool, once per job number, and check the
 * key=value results it writes. They also check side effects in the database, the metabase file and
 * the XML, config and text files. Each test starts from an empty CB_PREFERENCE table. Pref reads a
 * stored preference back as "value|encrypted flag".
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using Xunit;

namespace SetupConsole.Tests
{
	/// <summary>
	/// 001 の各ジョブ (args[0] = 1..15) を exe で実行し、eValueSetupTool.ini の結果を確かめる
	/// </summary>
	public class SetupConsoleTests : IClassFixture<SetupTool>
	{
		readonly SetupTool tool;
		readonly string dir;

		public SetupConsoleTests(SetupTool tool)
		{
			this.tool = tool;
			// The work folder is shared by all tests, and every test overwrites the files it uses.
			dir = Path.Combine(tool.Dir, "work");
			Directory.CreateDirectory(dir);
			// The constructor runs for every test, so each one starts with an empty preference
			// table.
			tool.Sql("DELETE FROM CB_PREFERENCE");
		}

		string Spec()
		{
			string path = Path.Combine(dir, "spec.xml");
			// A preference document with one server, one app and one database pointing at the
			// local TDS port.
			File.WriteAllText(path, "<preference guid=\"S\"><setup type=\"1\"/><servers><server name=\"SRV1\" guid=\"G1\" rollup=\"0\"><apps>"
				+ "<app name=\"ドキュメント管理\" guid=\"A\" version=\"5.10\" xmlpath=\"\" parentapp=\"\" customize=\"False\"/></apps></server></servers><databases>"
				+ "<database name=\"共通\" type=\"1\" instance=\"localhost," + tool.Port + "\" dbname=\"evcommon\" username=\"sa\" userpass=\"pw\"><app name=\"ドキュメント管理\"/></database>"
				+ "</databases></preference>");
			return path;
		}

		string Pref(string key)
		{
			// Returns "value|flag", such as "1|0". It returns an empty string when there is no
			// row, since psql prints no tuples.
			return tool.Sql("SELECT PREF_VALUE || '|' || PREF_ENCRYPTED FROM CB_PREFERENCE WHERE PREF_KEY = '" + key + "'");
		}

		[Theory]
		[InlineData("5", "0")]
		[InlineData("Kerberos", "-1")]	// 認証方式が不正
		public void Job1_CreatesVirtualDirectory(string auth, string rtn)
		{
			// Rtn "0" means success and "-1" failure. The auth value "5" is accepted, and
			// "Kerberos" is rejected.
			Assert.Equal(rtn, tool.Run("1", "evdm" + auth, "/opt/ev/dm", auth, "EVPool", "Default Web Site", "1", "")["Rtn"]);
			string metabase = Path.Combine(tool.Dir, "iis", "metabase.xml");
			// The metabase entry must exist only when the job succeeded, with the name, path and
			// authflags="5".
			Assert.Equal(rtn == "0", File.Exists(metabase) && File.ReadAllText(metabase).Contains("\"evdm" + auth + "\" path=\"/opt/ev/dm\" authflags=\"5\""));
		}

		[Fact]
		public void Job2_DeletesVirtualDirectory()
		{
			// Job 1 runs first so that job 2 has a directory to delete.
			tool.Run("1", "evwf", "/opt/ev/wf", "1", "EVPool", "Default Web Site", "1", "");
			Assert.Equal("0", tool.Run("2", "evwf")["Rtn"]);
			Assert.DoesNotContain("evwf", File.ReadAllText(Path.Combine(tool.Dir, "iis", "metabase.xml")));
		}

		[Theory]
		[InlineData("CREATE TABLE T3 (N INT)\nGO\nINSERT INTO T3 VALUES (3)", "0")]
		[InlineData("SELECT * FROM NO_SUCH_TABLE", "-1")]
		public void Job3_RunsScriptOnDatabase(string script, string rtn)
		{
			string path = Path.Combine(dir, "script.sql");
			File.WriteAllText(path, script);
			// The first script is split at GO into two statements. The second fails because the
			// table is missing.
			var ini = tool.Run("3", "1", "localhost," + tool.Port, "evcommon", "sa", "pw", path);
			Assert.Equal(rtn, ini["Rtn"]);
			if (rtn == "0")
				Assert.Equal("3", tool.Sql("SELECT N FROM T3"));
			else
				Assert.Contains("no_such_table", ini["Error"]);
		}

		[Fact]
		public void Job5_WritesInstallInfoFile()
		{
			string path = Path.Combine(dir, "product.xml");
			File.WriteAllText(path, "<製品情報><ID>EVTEST5</ID></製品情報>");
			// XmlPath points to a zip with an entry named after the ID in the product XML.
			var ini = tool.Run("5", path);
			Assert.Equal("0", ini["Rtn"]);
			using (ZipArchive zip = ZipFile.OpenRead(ini["XmlPath"]))
			using (StreamReader r = new StreamReader(zip.GetEntry("EVTEST5.xml").Open()))
				Assert.Contains("<ID>EVTEST5</ID>", r.ReadToEnd());
		}

		[Fact]
		public void Job6_AddsInstallInfoToPreferences()
		{
			Assert.Equal("0", tool.Run("6", Spec(), "/opt/ev/install.xml")["Rtn"]);
			Assert.Contains("xmlpath=\"/opt/ev/install.xml\"", Pref("ev_install_info"));
			Assert.Equal("1|0", Pref("ev_dm_enable"));
			// The "|1" suffix is the encrypted flag.
			Assert.EndsWith("|1", Pref("dm_install_date"));	// 暗号化して登録
		}

		[Fact]
		public void Job7_DeletesInstallInfoOfLastApp()
		{
			tool.Run("6", Spec(), "/opt/ev/install.xml");
			Assert.Equal("0", tool.Run("7", Spec())["Rtn"]);
			// After job 7 the install info value is empty and the dm enable value is 0.
			Assert.Equal("|0", Pref("ev_install_info"));
			Assert.Equal("0|0", Pref("ev_dm_enable"));
		}

		[Fact]
		public void Job8_WritesResultXml()
		{
			string path = Path.Combine(dir, "result.xml");
			Assert.Equal("0", tool.Run("8", path, "1", "/var/log/setup.log")["Rtn"]);
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			Assert.Equal("1", doc.SelectSingleNode("/setupresult/error").InnerText);
			Assert.Equal("/var/log/setup.log", doc.SelectSingleNode("/setupresult/log").InnerText);
		}

		[Theory]
		[InlineData("1", "value=\"新\"")]
		[InlineData("UpdateInnerText", ">新</add>")]
		public void Job9_EditsConfigNode(string mode, string expected)
		{
			string path = Path.Combine(dir, "app.config");
			File.WriteAllText(path, "<configuration><add key=\"Server\" value=\"old\"></add></configuration>");
			// Mode "1" rewrites the attribute, and "UpdateInnerText" replaces the element's text.
			Assert.Equal("0", tool.Run("9", mode, path, "/configuration/add[@key='Server']", "value", "新")["Rtn"]);
			Assert.Contains(expected, File.ReadAllText(path));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]	// DB2 の接続文字列 (stubs/DB2 経由)
		public void Job10_ReadsPreference(bool db2)
		{
			tool.Sql("INSERT INTO CB_PREFERENCE VALUES ('ev_document_server', 'SRV1', 0)");
			// The DB2-style string goes through stubs/DB2, and the other case uses the SQL
			// Server-style SqlConn.
			var ini = tool.Run("10", db2 ? "DS=DB2,server=db2host:50000;database=evcommon;uid=sa;pwd=pw" : tool.SqlConn, "ev_document_server");
			Assert.Equal("0", ini["Rtn"]);
			Assert.Equal("SRV1", ini["PreferenceValue"]);
		}

		[Theory]
		[InlineData("0")]
		[InlineData("1")]
		public void Job11_UpdatesPreferenceEncryptedOnRequest(string encrypt)
		{
			Assert.Equal("0", tool.Run("11", tool.SqlConn, "dm_activation_code", "コード-1", encrypt)["Rtn"]);
			// With "0" the plain text is stored with flag 0. With "1" it is stored differently,
			// yet job 10 must still return the plain text.
			Assert.Equal(encrypt == "0", Pref("dm_activation_code") == "コード-1|0");
			Assert.Equal("コード-1", tool.Run("10", tool.SqlConn, "dm_activation_code")["PreferenceValue"]);
		}

		[Fact]
		public void Job12_ReplacesStringInShiftJisFile()
		{
			Encoding sjis = Encoding.GetEncoding("shift_jis");
			string path = Path.Combine(dir, "setup.txt");
			File.WriteAllText(path, "サーバー=旧サーバー", sjis);
			Assert.Equal("0", tool.Run("12", path, "旧", "新")["Rtn"]);
			Assert.Equal("サーバー=新サーバー", File.ReadAllText(path, sjis));
		}

		[Theory]
		[InlineData("old.dll", "-1")]	// 作成日より前でインストーラーにない DLL は削除
		[InlineData("keep.dll", "0")]
		public void Job13_RemovesUnneededDlls(string dll, string rtn)
		{
			string output = Directory.CreateDirectory(Path.Combine(dir, "out" + dll)).FullName;
			string installer = Directory.CreateDirectory(Path.Combine(dir, "installer")).FullName;
			File.WriteAllText(Path.Combine(installer, "keep.dll"), "");
			File.WriteAllText(Path.Combine(output, dll), "");
			// old.dll is dated before the cutoff given to job 13, and the installer folder holds
			// only keep.dll.
			File.SetLastWriteTime(Path.Combine(output, dll), new System.DateTime(2020, 1, 1));
			Assert.Equal(rtn, tool.Run("13", "2024-06-01", output, installer)["Rtn"]);
			Assert.Equal(rtn == "0", File.Exists(Path.Combine(output, dll)));
		}

		[Theory]
		[InlineData("ドキュメント管理", "True")]
		[InlineData("ドキュメント管理,ワークフロー", "False")]
		[InlineData("ワークフロー|ドキュメント管理", "True")]
		public void Job14_ChecksProductsOnServer(string products, string exists)
		{
			// The server is stored as SRV1 but queried as "srv1". The rows show that a
			// comma-separated product list gives False when one product is missing, and a
			// pipe-separated list gives True when one is present.
			tool.Sql("INSERT INTO CB_PREFERENCE VALUES ('ev_install_info', '<preference><servers><server name=\"SRV1\"><apps><app name=\"ドキュメント管理\"/></apps></server></servers></preference>', 0)");
			var ini = tool.Run("14", tool.SqlConn, "srv1", products);
			Assert.Equal("0", ini["Rtn"]);
			Assert.Equal(exists, ini["ProductExists"]);
		}

		[Theory]
		[InlineData(true, "True")]
		[InlineData(false, "False")]
		public void Job15_ChecksCompanyProductsInRegistry(bool installed, string exists)
		{
			// Each case gets its own registry folder. Without the key, job 15 must report False.
			string registry = Path.Combine(dir, "registry" + installed);
			if (installed)
				Directory.CreateDirectory(Path.Combine(registry, "LocalMachine", "software", "fendadex.co", "visual finder"));
			Assert.Equal(exists, tool.RunWith(registry, "15")["ProductExists"]);
		}

		[Theory]
		[InlineData("Index was outside the bounds of the array.")]
		[InlineData("パラメーターが不足しています。", "8", "result.xml")]
		[InlineData("指定された処理タイプは無効です。", "4")]
		public void ErrorsAreReported(string error, params string[] args)
		{
			// With no arguments the exe reports an index error, job 8 with too few arguments a
			// missing-parameter error, and job 4 an invalid-type error.
			var ini = tool.Run(args);
			Assert.Equal("-1", ini["Rtn"]);
			Assert.Equal(error, ini["Error"]);
		}
	}
}
