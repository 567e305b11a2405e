/*
 * Tests StartSetupParam and the License classes against throwaway state. MachineFixture gives the
 * whole class one Mono registry folder holding the .NET Framework 3.0 setup value, and each test
 * gets its own empty config folder through XDG_CONFIG_HOME. Code that may open dialogs runs
 * through User.Run, whose counters then show which windows appeared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using License;
using Microsoft.Win32;
using Xunit;

namespace StartSetup.Tests
{
	/// <summary>
	/// Windows なら setup が書く .NET Framework 3.0 のキーを、一時フォルダの Mono レジストリ
	/// (MONO_REGISTRY_PATH) に用意する。このアセンブリで最初のレジストリアクセスより前に設定する。
	/// </summary>
	public sealed class MachineFixture : IDisposable
	{
		readonly string mRegistryDir = Path.Combine(Path.GetTempPath(), "StartSetupTests-reg-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Kept so Dispose can restore it; when it was unset this is null, and setting null removes
		/// the variable again.
		/// </summary>
		readonly string mOldRegistryPath = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");

		public MachineFixture()
		{
			// Mono's file-backed registry keeps each key as a lower-case folder under
			// LocalMachine, with the key's values in values.xml.
			string setupKey = Path.Combine(mRegistryDir, "LocalMachine", "software", "microsoft", "net framework setup", "ndp", "v3.0", "setup");
			Directory.CreateDirectory(setupKey);
			File.WriteAllText(Path.Combine(setupKey, "values.xml"), "<values><value name=\"InstallSuccess\" type=\"int\">1</value></values>");
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", mRegistryDir);

			// キーが見えなければ StartSetupParam はプロセスを終了させるので、ここで止める
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.0\Setup"))
			{
				if (key == null || !(key.GetValue("InstallSuccess") is int))
					throw new InvalidOperationException("Mono registry was read before MONO_REGISTRY_PATH was set");
			}
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", mOldRegistryPath);
			Directory.Delete(mRegistryDir, true);
		}
	}

	/// <summary>
	/// 各テストは空の設定フォルダ (アプリケーションデータ = XDG_CONFIG_HOME の一時フォルダ) から始まる。
	/// param.txt、ライセンスキー、試用開始日はすべてそこに置かれる。
	/// </summary>
	public sealed class StartSetupTests : IClassFixture<MachineFixture>, IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so each test gets its own folder and its own
		/// cleanup.
		/// </summary>
		readonly string mAppData = Path.Combine(Path.GetTempPath(), "StartSetupTests-" + Guid.NewGuid().ToString("N"));
		readonly string mOldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		/// <summary>
		/// One User per test, so its counters add up over every Start in that test.
		/// </summary>
		readonly User mUser = new User();

		public StartSetupTests()
		{
			Directory.CreateDirectory(mAppData);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mAppData);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mOldAppData);
			Directory.Delete(mAppData, true);
		}

		/// <summary>
		/// Path inside the LeafThrough subfolder; an empty name gives the subfolder itself, which
		/// tests create before writing into it.
		/// </summary>
		string LeafThroughData(string name)
		{
			return Path.Combine(Path.Combine(mAppData, "LeafThrough"), name);
		}

		/// <summary>
		/// Builds StartSetupParam on User's UI thread so the dialogs it opens get answered.
		/// </summary>
		StartSetupParam Start()
		{
			return mUser.Run(() => new StartSetupParam());
		}

		[Fact]
		public void WriteParam_IsReadBackByNextStart_AfterTheUserAgreed()
		{
			StartSetupParam first = Start();
			// The first start shows the agreement once, and OK stays disabled until the box is
			// checked.
			Assert.Equal(1, mUser.AgreementsShown);
			Assert.False(mUser.OkEnabledBeforeAgreeing);

			first.setPreviewFolderPath("/tmp/プレビュー");
			first.setFlagToConvertWord(false);
			first.setTargetFolderList(new List<string> { "/srv/docs/a", "/srv/docs/b" });
			first.setRenderingMode(StartSetupParam.RenderingMode.PDFXChange);
			first.setLogType(StartSetupParam.LogType.System);
			first.setNotesClientPassword("pass");
			first.WindowsRectangle = new Rectangle(10, 20, 800, 600);
			first.setBatchParams("|EveryDay:True:1:0:5:30|");
			Assert.True(first.writeParam());

			StartSetupParam next = Start();
			// Still one: the second start showed no agreement and no other window.
			Assert.Equal(1, mUser.AgreementsShown);
			Assert.Equal(0, mUser.OtherWindowsClosed);
			Assert.Equal(first.getParamFilePath(), next.getParamFilePath());
			Assert.Equal("/tmp/プレビュー", next.getPreviewFolderPath());
			Assert.False(next.getFlagToConvertWord());
			Assert.Equal(new[] { "/srv/docs/a", "/srv/docs/b" }, next.getTargetFolderList());
			Assert.Equal(StartSetupParam.RenderingMode.PDFXChange, next.getRenderingMode());
			Assert.Equal(StartSetupParam.LogType.System, next.getLogType());
			Assert.Equal("pass", next.getNotesClientPassword());
			Assert.Equal(new Rectangle(10, 20, 800, 600), next.WindowsRectangle);
			Assert.Equal("|EveryDay:True:1:0:5:30|", next.getBatchParams());
		}

		[Fact]
		public void WriteParam_ReportsFailure_WhenTheFolderIsGone()
		{
			StartSetupParam param = Start();
			Directory.Delete(Path.GetDirectoryName(param.getParamFilePath()), true);

			// Runs on a task with a 30-second limit, so a write that keeps retrying fails the test
			// instead of hanging it.
			Task<bool> write = Task.Run(() => param.writeParam());

			Assert.True(write.Wait(30000), "writeParam did not give up");
			Assert.False(write.Result);
		}

		[Fact]
		public void UpDate_ReReadsTheFileOnlyAfterItChangedOnDisk()
		{
			StartSetupParam param = Start();
			param.setPreviewFolderPath("/tmp/before");
			param.writeParam();
			Assert.False(param.UpDate());

			// The pause lets the rewrite get a later last-write time than the write just before.
			Thread.Sleep(50);
			Encoding sjis = Encoding.GetEncoding("Shift_JIS");
			string text = File.ReadAllText(param.getParamFilePath(), sjis).Replace("/tmp/before", "/tmp/after");
			File.WriteAllText(param.getParamFilePath(), text, sjis);

			Assert.True(param.UpDate());
			Assert.Equal("/tmp/after", param.getPreviewFolderPath());
		}

		/// <summary>
		/// A null key leaves no key file; the 20-letter string is a stored key that does not pass.
		/// </summary>
		[Theory]
		[InlineData(null)]
		[InlineData("ABCDEFGHIJKLMNOPQRST")]
		public void WithoutAValidStoredKey_StartIsTheEvaluationVersion(string storedKey)
		{
			if (storedKey != null)
			{
				Directory.CreateDirectory(LeafThroughData(""));
				File.WriteAllText(LeafThroughData("LIC.key"), storedKey);
			}

			// certificateLICWithStart returns 0 in both cases, and StartSetupParam then starts
			// stand-alone, not the right version type, with the agreement shown.
			Assert.Equal(0, new CLICAdmin("").certificateLICWithStart());
			StartSetupParam param = Start();
			Assert.False(param.getIsRightVerType());
			Assert.Equal(StartSetupParam.BootType.StandAlone, param.getBootType());
			Assert.Equal(1, mUser.AgreementsShown);
		}

		[Fact]
		public void CertificateLICWithDialog_RefusesAWrongKeyAndStoresNothing()
		{
			mUser.KeyToEnter = "ZZZZZZZZZZZZZZZZZZZZ";
			// User fills the key dialog once, clearing KeyToEnter, and closes exactly one other
			// window.
			Assert.False(mUser.Run(() => new CLICAdmin("http://localhost/").certificateLICWithDialog()));
			Assert.Null(mUser.KeyToEnter);
			Assert.Equal(1, mUser.OtherWindowsClosed);
			Assert.False(File.Exists(LeafThroughData("LIC.key")));
		}

		/// <summary>
		/// -1 writes no record; a start PROBATION_DAYS - 1 days ago is still inside the period, and
		/// exactly PROBATION_DAYS ago ends it.
		/// </summary>
		[Theory]
		[InlineData(-1, true)]
		[InlineData(CLICManageProbation.PROBATION_DAYS - 1, true)]
		[InlineData(CLICManageProbation.PROBATION_DAYS, false)]
		public void CheckProbation_EndsWhenTheRecordedStartIsAPeriodAgo(int startedDaysAgo, bool expected)
		{
			string record = LeafThroughData("probation.txt");
			if (startedDaysAgo >= 0)
			{
				Directory.CreateDirectory(LeafThroughData(""));
				File.WriteAllText(record, DateTime.Today.AddDays(-startedDaysAgo).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
			}

			Assert.Equal(expected, mUser.Run(() => new CLICManageProbation("http://localhost/").checkProbation()));
			Assert.Equal(1, mUser.OtherWindowsClosed);
			// With no record, checkProbation starts the period today and writes that date in the
			// same format.
			if (startedDaysAgo < 0)
				Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), File.ReadAllText(record));
		}
	}
}
