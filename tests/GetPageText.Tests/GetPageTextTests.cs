/*
 * Runs GetPageText.exe under mono on PDFs built with PdfPig and checks what it leaves behind: one
 * text file per page (out.N), one file of character rectangles per page (out.rect.N), and, next to
 * the exe, an .exitCode file holding the page count. Each test works in its own temp folder, which
 * Dispose removes. The .exitCode file is one path shared by every test, so the constructor deletes
 * it first and a value from an earlier run cannot pass the check.
 */
using System;
using System.Diagnostics;
using System.IO;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace Tests.GetPageText
{
	/// <summary>
	/// GetPageText.exe を README の起動方法どおりに動かし、出力ファイルを確かめる
	/// </summary>
	public class GetPageTextTests : IDisposable
	{
		private static readonly string Exe = Path.Combine(Path.GetDirectoryName(typeof(GetPageTextTests).Assembly.Location), "GetPageText.exe");
		private static readonly string ExitCodeFile = Exe + ".exitCode";
		private readonly string dir = Path.Combine(Path.GetTempPath(), "GetPageTextTests_" + Guid.NewGuid().ToString("N"));

		public GetPageTextTests()
		{
			Directory.CreateDirectory(dir);
			File.Delete(ExitCodeFile);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>各ページの行 (null は文字の無いページ) から A4 の PDF を作る</summary>
		private string WritePdf(params string[][] pages)
		{
			PdfDocumentBuilder builder = new PdfDocumentBuilder();
			PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
			foreach (string[] lines in pages)
			{
				PdfPageBuilder page = builder.AddPage(PageSize.A4);
				// A null page leaves lines null, so the page is added with no text. Lines step
				// down 20 points from y=700, giving 700, 680, 660 and so on.
				for (int i = 0; lines != null && i < lines.Length; i++)
				{
					page.AddText(lines[i], 12, new PdfPoint(72, 700 - 20 * i), font);
				}
			}
			string path = Path.Combine(dir, "in.pdf");
			File.WriteAllBytes(path, builder.Build());
			return path;
		}

		private void Run(params string[] args)
		{
			// Each argument is wrapped in double quotes and joined, so ("in.pdf", "out", "True")
			// becomes mono "<exe>" "in.pdf" "out" "True". Quotes inside an argument are not
			// escaped.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Exe + "\" \"" + string.Join("\" \"", args) + "\"");
			info.UseShellExecute = false;
			using (Process process = Process.Start(info))
			{
				// Waits at most 60 s. A run that hangs is killed and the test fails instead of
				// blocking.
				if (!process.WaitForExit(60000))
				{
					process.Kill();
					Assert.Fail("GetPageText did not finish");
				}
			}
		}

		private static short[] ReadRects(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			// Two bytes make one short, in the machine's byte order. An odd trailing byte is
			// dropped.
			short[] rects = new short[bytes.Length / 2];
			Buffer.BlockCopy(bytes, 0, rects, 0, rects.Length * 2);
			return rects;
		}

		[Fact]
		public void TwoPagePdf_GivesTextAndCharacterRectsOfEachPage_AndPageCount()
		{
			string outBase = Path.Combine(dir, "out");
			Run(WritePdf(new[] { "Hello World", "second line" }, new[] { "Another page" }), outBase, "True");

			Assert.Equal("2", File.ReadAllText(ExitCodeFile));
			string[][] words = { new[] { "Hello World", "second line" }, new[] { "Another page" } };
			for (int p = 1; p <= 2; p++)
			{
				string text = File.ReadAllText(outBase + "." + p);
				foreach (string w in words[p - 1])
				{
					Assert.Contains(w, text);
				}
				short[] rects = ReadRects(outBase + ".rect." + p);
				// Each character has four shorts (x, y, width, height), which is 8 bytes, so a
				// 20-character text needs a 160-byte rect file.
				Assert.Equal(text.Length * 8, new FileInfo(outBase + ".rect." + p).Length);
				for (int i = 0; i < text.Length; i++)
				{
					short x = rects[i * 4], y = rects[i * 4 + 1], w = rects[i * 4 + 2], h = rects[i * 4 + 3];
					// 595 x 842 is the A4 page in points, so every box must have a positive size
					// and lie inside the page.
					Assert.True(x >= 0 && y >= 0 && w > 0 && h > 0 && x + w <= 595 && y + h <= 842, "char " + i + " of page " + p + ": " + x + "," + y + "," + w + "," + h);
				}
			}
		}

		[Fact]
		public void PageWithoutText_GivesXAndEightZeroBytes()
		{
			string outBase = Path.Combine(dir, "out");
			Run(WritePdf(new string[][] { null }), outBase, "True");

			Assert.Equal("1", File.ReadAllText(ExitCodeFile));
			Assert.Equal("X", File.ReadAllText(outBase + ".1"));
			// A page with no text still gives one placeholder character, "X", and one rectangle of
			// zeros.
			Assert.Equal(new byte[8], File.ReadAllBytes(outBase + ".rect.1"));
		}

		[Fact]
		public void MissingFile_Ends_WithPageCountZero()
		{
			string outBase = Path.Combine(dir, "out");
			Run(Path.Combine(dir, "nope.pdf"), outBase, "True");

			// A missing input still writes the exit-code file, with 0 pages and no page output.
			Assert.Equal("0", File.ReadAllText(ExitCodeFile));
			Assert.False(File.Exists(outBase + ".1"));
		}
	}
}
