/*
 * These tests run preview creation against temporary folders. MachineFixture writes a Mono
 * registry key, and each test instance points XDG_CONFIG_HOME at its own folder. Settings builds
 * and writes a StartSetupParam on an STA thread through Run, which also accepts the license dialog
 * if one opens. The tests then create PDFs or images and either call Program.Main with -d or watch
 * the folder with PreviewCreatorMain, and they read the results back through Preview. The
 * batch-window tests build BATCH_PARAMS rows relative to the current hour, so they hold at any
 * time of day.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LeafThrough;
using StartSetup;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace PreviewCreator.Tests
{
	/// <summary>
	/// Windows なら setup が書く .NET Framework 3.0 のキーを一時フォルダの Mono レジストリに用意し、
	/// 設定フォルダ (XDG_CONFIG_HOME) をテストごとの一時フォルダにする。
	/// </summary>
	public sealed class MachineFixture : IDisposable
	{
		/// <summary>
		/// The Guid suffix gives each fixture its own registry folder.
		/// </summary>
		readonly string mRegistryDir = Path.Combine(Path.GetTempPath(), "PreviewCreatorTests-reg-" + Guid.NewGuid().ToString("N"));

		public MachineFixture()
		{
			// Mono's file-based registry keeps a key as nested lowercase folders holding a
			// values.xml. This one sets InstallSuccess to 1.
			string setupKey = Path.Combine(mRegistryDir, "LocalMachine", "software", "microsoft", "net framework setup", "ndp", "v3.0", "setup");
			Directory.CreateDirectory(setupKey);
			File.WriteAllText(Path.Combine(setupKey, "values.xml"), "<values><value name=\"InstallSuccess\" type=\"int\">1</value></values>");
			// The variable is process-wide, so all code run later in this test process reads this
			// registry.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", mRegistryDir);
		}

		public void Dispose()
		{
			Directory.Delete(mRegistryDir, true);
		}
	}

	public sealed class PreviewCreatorTests : IClassFixture<MachineFixture>, IDisposable
	{
		readonly string mTemp = Path.Combine(Path.GetTempPath(), "PreviewCreatorTests-" + Guid.NewGuid().ToString("N"));
		readonly string mDocs;
		readonly string mPreviews;

		public PreviewCreatorTests()
		{
			mDocs = Path.Combine(mTemp, "docs");
			mPreviews = Path.Combine(mTemp, "previews");
			Directory.CreateDirectory(mDocs);
			// The variable is process-wide and reset by every constructor, so each test writes and
			// reads settings in its own config folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(mTemp, "config"));
		}

		public void Dispose()
		{
			Directory.Delete(mTemp, true);
		}

		/// <summary>
		/// UI スレッドで action を実行する。使用許諾ダイアログが開いたら、利用者として同意して OK を押す。
		/// </summary>
		static T Run<T>(Func<T> action)
		{
			// The action runs on a new STA thread, which Windows Forms needs. An exception is
			// caught there and rethrown on the caller wrapped in an outer one, and a default T is
			// returned when none occurs.
			T result = default(T);
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
				// The timer ticks only while the action pumps messages, as a modal dialog does. It
				// checks every 100 ms and handles at most one agreement dialog per tick.
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						License.CLICAgreeDialogBase agreement = form as License.CLICAgreeDialogBase;
						if (agreement != null)
						{
							// The agreement box is ticked before OK is pressed.
							agreement.checkBox1.Checked = true;
							agreement.buttonOK.PerformClick();
							return;
						}
					}
				};
				timer.Start();
				try { result = action(); }
				catch (Exception e) { error = e; }
				timer.Dispose();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				throw new Exception("UI thread failed", error);
			return result;
		}

		/// <summary>最初の起動(同意する)で設定を書く</summary>
		StartSetupParam Settings(Action<StartSetupParam> set)
		{
			// The preview folder and the target list are set before the caller's set, so set can
			// override them. writeParam then saves the settings under the config folder.
			return Run(() =>
			{
				StartSetupParam param = new StartSetupParam();
				param.setPreviewFolderPath(mPreviews);
				param.setTargetFolderList(new List<string> { mDocs });
				set(param);
				param.writeParam();
				return param;
			});
		}

		/// <summary>白紙のページが pages 枚の PDF</summary>
		static void WritePdf(string path, int pages)
		{
			PdfDocumentBuilder builder = new PdfDocumentBuilder();
			for (int i = 0; i < pages; i++)
				builder.AddPage(612, 792);
			File.WriteAllBytes(path, builder.Build());
		}

		static bool WaitFor(Func<bool> condition, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			// The condition is checked before the deadline, so a condition that is already true
			// returns at once. After the deadline, false is returned.
			while (!condition())
			{
				if (DateTime.Now > end)
					return false;
				Thread.Sleep(100);
			}
			return true;
		}

		static int Pages(string file)
		{
			Preview preview = new Preview(file);
			// Counts the pages of the data preview, or 0 when there is no data preview.
			return preview.ExistPreview(Preview.PreviewFileType.PFT_Data) ? preview.GetDocumentInfo().Count : 0;
		}

		[Fact]
		public void DashD_MakesThePreviewsOfTheFolder_AndCloses()
		{
			Settings(p => { });
			string pdf = Path.Combine(mDocs, "two.pdf");
			string png = Path.Combine(mDocs, "photo.png");
			WritePdf(pdf, 2);
			using (Bitmap bmp = new Bitmap(300, 200))
				bmp.Save(png, ImageFormat.Png);
			File.WriteAllText(Path.Combine(mDocs, "notes.bin"), "not a document");

			// Program.Main is static and non-public, so it is found by reflection through the
			// assembly that holds PreviewCreatorMain.
			MethodInfo main = typeof(PreviewCreatorMain).Assembly.GetType("PreviewCreator.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
			Run(() => main.Invoke(null, new object[] { new[] { "-d", mDocs } }));

			Assert.Equal(2, Pages(pdf));
			Assert.Equal(1, Pages(png));
			Preview preview = new Preview(pdf);
			Assert.True(preview.ExistPreview(Preview.PreviewFileType.PFT_Thumbnail));
			Assert.StartsWith(mPreviews, preview.GetPreviewFileName(2));
			using (Image page = Image.FromFile(preview.GetPreviewFileName(2)))
				Assert.Equal(1200, page.Height);
			// There must be one preview folder per document made, here the PDF and the PNG.
			Assert.Equal(2, Directory.GetDirectories(mPreviews).Length);    // notes.bin は作る種類でない
		}

		[Theory]
		[InlineData(false, 0, true)]    // 時間帯の設定が無い: いつでも作る
		[InlineData(true, 0, true)]     // 今を含む時間帯
		[InlineData(true, 2, false)]    // 今を含まない時間帯: 作らない
		public void Watching_MakesThePreviewOfANewFile_OnlyInTheBatchWindow(bool window, int hoursFromNow, bool made)
		{
			// The hour wraps with mod 24; at 23:xx with 2 added, it becomes 1.
			int hour = (DateTime.Now.Hour + hoursFromNow) % 24;
			// A row covers the whole chosen hour from minute 0 to 59. The empty string means no
			// window is set.
			StartSetupParam param = Settings(p => p.setBatchParams(window ? "|EveryDay:True:" + hour + ":0:" + hour + ":59|" : ""));
			FastMultiViewerControl fmv = new FastMultiViewerControl();
			PreviewCreatorMain main = new PreviewCreatorMain(fmv, param);
			main.StartWatching();
			string pdf = Path.Combine(mDocs, "new.pdf");
			WritePdf(pdf, 3);

			// The test waits up to 30 seconds when the preview should appear, and only 4 seconds
			// to confirm that it does not.
			Assert.Equal(made, WaitFor(() => Pages(pdf) == 3, made ? 30 : 4));
			// A RemainCount of 1 means the new file is still queued, outside the window.
			Assert.Equal(made ? 0 : 1, main.RemainCount);
			main.StopWatching();
		}

		[Fact]
		public void StopWatching_WaitsForTheFileInHand()
		{
			// A preview size of 2500 and 20 pages make the work long enough to catch CurrentFile
			// while it is not null.
			StartSetupParam param = Settings(p => p.setPreviewWH("2500"));
			FastMultiViewerControl fmv = new FastMultiViewerControl();
			PreviewCreatorMain main = new PreviewCreatorMain(fmv, param);
			main.StartWatching();
			string pdf = Path.Combine(mDocs, "long.pdf");
			WritePdf(pdf, 20);
			Assert.True(WaitFor(() => main.CurrentFile != null, 30));

			main.StopWatching();

			// StopWatching must return only after the file in hand is finished, with CurrentFile
			// cleared and all 20 pages made.
			Assert.Null(main.CurrentFile);
			Assert.Equal(20, Pages(pdf));
		}

		/// <summary>BATCH_PARAMS の１日分: 行、有効、h1:m1 から h2:m2(日付の行は今日)</summary>
		static string Row(string name, int h1, int h2)
		{
			// For example, Row("Day1", 9, 10) gives "|Day1:True:9:0:10:59" followed by today's
			// year, month and day.
			string row = "|" + name + ":True:" + h1 + ":0:" + h2 + ":59";
			return name.StartsWith("Day") ? row + ":" + DateTime.Today.Year + ":" + DateTime.Today.Month + ":" + DateTime.Today.Day : row;
		}

		[Theory]
		[InlineData("EveryDay", 0, 0, true)]
		[InlineData("EveryDay", 2, 2, false)]
		[InlineData("EveryDay", 0, 23, true)]   // 日をまたぐ時間帯(今の時から翌日の前の時まで)の夜の部分
		[InlineData("Today", 0, 0, true)]
		[InlineData("Day1", 0, 0, true)]
		[InlineData("Day1", 23, 23, false)]     // 前の時の 0 分から 59 分まで: 日をまたぐ時間帯ではない
		public void IsProcessingTime_AnswersForTheWindowSet(string row, int fromHour, int toHour, bool expected)
		{
			StartSetupParam param = Settings(p => { });
			int now = DateTime.Now.Hour;
			// "Today" becomes the first three letters of today's DayOfWeek, such as "Mon".
			string name = row == "Today" ? DateTime.Now.DayOfWeek.ToString().Substring(0, 3) : row;
			// Both hours wrap. At 10:xx, fromHour 0 and toHour 23 give 10:00 to 9:59 the next day.
			// Day1 with 23 and 23 gives only the previous hour.
			param.setBatchParams(Row(name, (now + fromHour) % 24, (now + toHour) % 24) + "|");

			Assert.Equal(expected, Run(() => new BatchSetUp(param).IsProcessingTime()));
		}

		[Fact]
		public void BatchSetUp_SavesTheSettings_AndTheNextStartReadsThemBack()
		{
			StartSetupParam param = Settings(p => { });
			string[] rows = { "EveryDay", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun", "Day1", "Day2", "Day3" };
			StringBuilder saved = new StringBuilder();
			for (int i = 0; i < rows.Length; i++)
			{
				// The rows alternate True and False, with start i:i*5 and end (23-i):(59-i). Rows
				// from Day1 on (i of 8 or more) add a fixed year, month i-5 and day i+10.
				saved.Append("|" + rows[i] + ":" + (i % 2 == 0 ? "True" : "False") + ":" + i + ":" + (i * 5) + ":" + (23 - i) + ":" + (59 - i));
				if (i >= 8)
					saved.Append(":2027:" + (i - 5) + ":" + (i + 10));
			}
			saved.Append("|");
			param.setBatchParams(saved.ToString());

			Assert.True(Run(() => new BatchSetUp(param).Save()));

			// A fresh StartSetupParam reads the saved settings back, and the string must match
			// exactly.
			Assert.Equal(saved.ToString(), Run(() => new StartSetupParam()).getBatchParams());
		}
	}
}
