/*
 * These tests drive a shared Viewer fixture through Form1's toolbar buttons, menu handlers, keys
 * and private methods, then check the display mode, page expressions, zoomed document, files and
 * screen pixels that result. The fixture's folder holds the four files named in the class summary,
 * and most checks count on those pages. xUnit builds a new ViewerTests for every test while the
 * Viewer lives for the whole class, so the constructor calls Reset each time. Has and Highlight
 * scan a rendered bitmap for a color, and Viewer.Until polls wherever the viewer finishes its work
 * asynchronously.
 */
using System;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LeafThrough;
using Xunit;

namespace LeafThroughViewer.Tests
{
	/// <summary>
	/// ビュアーの各コマンドを Form1 のボタン・メニュー・キーの処理から動かす (フォルダ: a.png, b.pdf 2ページ, c.tif 2ページ, d.docx)
	/// </summary>
	public sealed class ViewerTests : IClassFixture<Viewer>
	{
		/// <summary>
		/// One Viewer instance is shared by every test in this class, so state one test leaves on
		/// the form is seen by the next unless Reset clears it.
		/// </summary>
		readonly Viewer v;

		public ViewerTests(Viewer viewer)
		{
			v = viewer;
			// This runs before every test, because xUnit creates a new ViewerTests per test but
			// keeps the class fixture.
			v.Reset();
		}

		/// <summary>
		/// Samples only pixels where both x and y are even, a quarter of the bitmap, and returns at
		/// the first match. Any colored block of at least 2x2 pixels contains one sampled pixel. An
		/// empty bitmap returns false.
		/// </summary>
		static bool Has(Bitmap bmp, Func<Color, bool> match)
		{
			for (int y = 0; y < bmp.Height; y += 2)
			{
				for (int x = 0; x < bmp.Width; x += 2)
				{
					if (match(bmp.GetPixel(x, y)))
					{
						return true;
					}
				}
			}
			return false;
		}

		static bool Highlight(Color c)
		{
			// Accepts yellowish colors. For example, (255,255,0) passes, white (255,255,255) fails
			// on blue, and SkyBlue (135,206,235) fails on red.
			return c.R > 240 && c.G > 220 && c.B < 190;
		}

		[Fact]
		public void Folder_ShowsEveryPageOfImagesTiffPdfAndAStandInForOffice()
		{
			// The single image and the .docx each count as one page, and the PDF and TIFF as two.
			Assert.Equal(1, v.Doc("a.png").GetTotalPageNum());
			Assert.Equal(2, v.Doc("b.pdf").GetTotalPageNum());
			Assert.Equal(2, v.Doc("c.tif").GetTotalPageNum());
			Assert.Equal(1, v.Doc("d.docx").GetTotalPageNum());
			using (Bitmap screen = v.Screen())
			{
				// Only RGB is compared, so the alpha of the captured screen does not matter. One
				// sampled pixel with exactly SkyBlue's RGB is enough.
				Assert.True(Has(screen, c => c.R == Color.SkyBlue.R && c.G == Color.SkyBlue.G && c.B == Color.SkyBlue.B));
			}
		}

		[Fact]
		public void Ltf_SavedWithItsPages_ShowsThemAfterTheOriginalIsGone()
		{
			string pdf = Path.Combine(v.Home, "gone.pdf"), ltf = Path.Combine(v.Home, "fav.ltf");
			File.WriteAllBytes(pdf, Viewer.Pdf("one", "two", "three"));
			// This is set before Save. Because it is static, it stays set for any container saved
			// later in this process.
			DSXContainer.saveOriginalFileSw = true;
			DSXContainer container = new DSXContainer();
			container.Add(new DSXObject(pdf, null, null));
			container.Save(ltf);
			// The PDF is deleted before the container is read, so the three pages checked below
			// can only come from the .ltf.
			File.Delete(pdf);

			// ReadContainer is private and is called by reflection. The expected array holds the
			// stored path, the file name without its extension, and a left binding.
			string[] args = (string[])v.Call("ReadContainer", ltf);
			Assert.Equal(new[] { "LeafThrough.exe", "-f", pdf, "-fn", "gone", "-ss", "left" }, args);
			// A progressCnt of -1 is treated as the end of loading, so the document is looked up
			// only after that.
			Viewer.Until(() => v.Get<int>("progressCnt") == -1);
			DSXObject shown = v.View.SelectObject(pdf, true);
			Assert.Equal(3, shown.GetTotalPageNum());
		}

		[Fact]
		public void ModeButtons_SwitchTheViewAndTheirCheckMarks()
		{
			// Each Click presses the named ToolStripButton. The asserts check that choosing
			// another mode clears the previous mode's check mark.
			v.Click("toolStripButtonArrangePage");
			Assert.Equal(FastMultiViewerControl.DisplayMode.TILE_UP, v.View.DispMode);
			Assert.True(v.Get<ToolStripButton>("toolStripButtonArrangePage").Checked);
			v.Click("toolStripButtonBindUpFlip");
			Assert.Equal(FastMultiViewerControl.DisplayMode.BIND_UP, v.View.DispMode);
			Assert.False(v.Get<ToolStripButton>("toolStripButtonArrangePage").Checked);
			// File-name mode swaps the visible control: the list viewer shows and the page view
			// hides.
			v.Click("toolStripButtonFileName");
			Assert.True(v.Get<Control>("listViewerControl1").Visible);
			Assert.False(v.View.Visible);
			v.Click("toolStripButtonFlipPage");
			// Going back to line-up mode reloads the folder asynchronously, so the test waits for
			// all four documents before it reads pages.
			Viewer.Until(() => v.View.ObjectList.Count == 4);
			Assert.Equal(FastMultiViewerControl.DisplayMode.LINE_UP, v.View.DispMode);

			v.Click("toolStripButtonCompleteOpen");
			// Page expressions are strings: "1-2" when both pages of b.pdf show at once, "1" for
			// one page.
			Assert.Equal("1-2", v.Page("b.pdf"));
			Assert.True(v.Get<ToolStripButton>("toolStripButtonCompleteOpen").Checked);
			v.Click("toolStripButtonSingleOpen");
			Assert.Equal("1", v.Page("b.pdf"));
			v.Click("toolStripButtonRightSideBook");
			Assert.Equal(DSXDispParamsDir.DSCPARAM_DIR_RIGHT, v.View.GetDocumentStitch());
			Assert.True(v.Get<ToolStripButton>("toolStripButtonRightSideBook").Checked);
		}

		/// <summary>
		/// Each row names a binding and the buttons that go forward and back for it. With a left
		/// binding the right-flip button advances; with a right binding the left-flip button does.
		/// </summary>
		[Theory]
		[InlineData("toolStripButtonLeftSideBook", "toolStripButtonFlipRightPage", "toolStripButtonFlipLeftPage")]
		[InlineData("toolStripButtonRightSideBook", "toolStripButtonFlipLeftPage", "toolStripButtonFlipRightPage")]
		public void PagingButtons_TurnTowardsTheBindingsReadingDirection(string binding, string forward, string back)
		{
			v.Click(binding);
			v.Click(forward);
			Assert.Equal("2", v.Page("b.pdf"));
			Assert.Equal("2", v.Page("c.tif"));
			v.Click(back);
			Assert.Equal("1", v.Page("b.pdf"));
			// With only two pages, only the last end button decides the result. ToRightPageEnd
			// ends on "2" with a left binding and on "1" with a right binding.
			v.Click("toolStripButtonFlipRightPage10");
			v.Click("toolStripButtonToLeftPageEnd");
			v.Click("toolStripButtonToRightPageEnd");
			Assert.Equal(binding.Contains("Left") ? "2" : "1", v.Page("b.pdf"));
		}

		[Fact]
		public void AutoFlip_AdvancesAtTheChosenSpeedUntilStopped()
		{
			// The fastest speed is chosen before starting, so the poll for page 2 does not wait on
			// a slow interval.
			v.Click("toolStripMenuItemMaxFast");
			v.Click("toolStripButtonAutoFlip");
			Assert.True(v.View.GetToggleAutoFlipSW());
			Viewer.Until(() => v.Page("b.pdf") == "2");
			// F4 is the key that must turn auto flip back off.
			v.Key(Keys.F4);
			Assert.False(v.View.GetToggleAutoFlipSW());
		}

		[Fact]
		public void ClickZoomsADocument_ZoomAndPageSliderWork_F6ClosesIt()
		{
			// Zooming b.pdf makes it the zoom object, and its current width is kept as the
			// baseline.
			v.ZoomUp("b.pdf");
			DSXObject doc = v.View.getZoomObject();
			Assert.Equal("b.pdf", Path.GetFileName(doc.Target));
			int width = doc.GetArea().Width;
			v.Key(Keys.F2);
			v.View.Refresh();
			// F2 must scale the width by 1.5 within 2 pixels; a 500-pixel width must become 748 to
			// 752. Refresh is called first so GetArea reflects the new layout.
			Assert.InRange(doc.GetArea().Width, width * 1.5 - 2, width * 1.5 + 2);
			v.Get<ToolStripMenuItem>("Zoom100_Menu").PerformClick();
			v.View.Refresh();
			// At 100 percent the page must be 792 to 795 pixels wide, whatever the earlier zoom.
			Assert.InRange(doc.GetArea().Width, 792, 795);

			v.Click("toolStripButtonPageNum");
			// jumpPageSlider is a static form on Form1, and its first control is taken to be the
			// TrackBar.
			Form slider = Form1.jumpPageSlider;
			TrackBar track = (TrackBar)slider.Controls[0];
			track.Value = 2;
			// Setting Value alone does not raise Scroll. OnScroll is protected, so it is invoked
			// by reflection to fire the same handler a drag would.
			typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(track, new object[] { EventArgs.Empty });
			Assert.Equal("2", v.View.GetPageExpression(doc));
			slider.Close();
			// The toolbar text is updated asynchronously after the slider closes, so the test
			// waits for "current / total" to read "2 / 2".
			Viewer.Until(() => v.Get<ToolStripButton>("toolStripButtonPageNum").Text == "2 / 2");

			v.Key(Keys.F6);
			Assert.Null(v.View.getZoomObject());
		}

		[Fact]
		public void FullScreenLoupeAndZoomNavigator_Toggle()
		{
			v.Key(Keys.F11);
			// The first F11 removes the border and hides toolStrip3, and the second restores a
			// Sizable border.
			Assert.Equal(FormBorderStyle.None, v.Form.FormBorderStyle);
			Assert.False(v.Get<ToolStrip>("toolStrip3").Visible);
			v.Key(Keys.F11);
			Assert.Equal(FormBorderStyle.Sizable, v.Form.FormBorderStyle);

			// The starting flags are captured, so each menu click only has to flip its flag,
			// whatever it started as.
			bool loupe = v.View.getIsLoupeSW(), navi = v.View.getIsZoomNaviSW();
			v.Call("Loupe_Menu_Click", null, EventArgs.Empty);
			v.Call("ZoomNavi_Menu_Click", null, EventArgs.Empty);
			Assert.NotEqual(loupe, v.View.getIsLoupeSW());
			Assert.NotEqual(navi, v.View.getIsZoomNaviSW());
		}

		[Fact]
		public void StickyAndClickableMapLink_OnTheZoomedPage()
		{
			string map = Path.Combine(v.Home, "links.map");
			// A single tab-separated row for b.pdf page 1 whose last field is "#2". The click
			// below must turn the zoomed page to 2.
			File.WriteAllText(map, "b.pdf\t1\t0.1\t0.05\t0.5\t0.1\t#2\n");
			// DoArgs gets the startSetup object and a command line with -clmap, the same route a
			// launch argument takes.
			v.Call("DoArgs", v.Get<object>("startSetup"), new[] { "LeafThrough.exe", "-clmap", map });
			v.ZoomUp("b.pdf");
			ToolStripButton sticky = v.Get<ToolStripButton>("toolStripButtonAddSticky");
			// The sticky button becomes enabled only after the zoom settles, so the test polls
			// before clicking.
			Viewer.Until(() => sticky.Enabled);
			sticky.PerformClick();
			// A new sticky shows up as a TextBox child of the view.
			Assert.Contains(v.View.Controls.Cast<Control>(), c => c is TextBox);

			v.Click("toolStripButtonLink");
			Rectangle page = v.View.getZoomObject().GetArea();
			// The point is 30 percent across and 10 percent down the zoomed page, in integer math.
			// A page at X=100 that is 800 wide is clicked at x=340.
			v.ClickAt(new Point(page.X + page.Width * 3 / 10, page.Y + page.Height / 10));
			Assert.Equal("2", v.View.GetPageExpression(v.View.getZoomObject()));
			v.Click("toolStripButtonLink");
		}

		[Fact]
		public void Comparison_ShowsTwoDocumentsSideBySideWithDifferencesInRed()
		{
			// Both documents are selected and added in turn. Afterwards the view must hold one
			// combined object.
			foreach (string name in new[] { "b.pdf", "c.tif" })
			{
				v.View.setSelectedObject(v.Doc(name));
				v.Call("AddDiffFolder_Menu_Click", null, EventArgs.Empty);
			}
			Viewer.Until(() => v.View.ObjectList.Count == 1);
			DSXObject diff = v.View.ObjectList[0];
			// Four pages are the two documents' two pages each, and "1-2" means two pages show
			// side by side.
			Assert.Equal(4, diff.GetTotalPageNum());
			Assert.Equal("1-2", v.View.GetPageExpression(diff));
			using (Bitmap screen = v.Screen())
			{
				// A difference counts as found when pure red (255,0,0) appears on screen.
				Assert.True(Has(screen, c => c.R == 255 && c.G == 0 && c.B == 0));
			}
		}

		[Fact]
		public void Print_OpensThePrintPreviewOfTheSelectedDocument()
		{
			v.View.setSelectedObject(v.Doc("b.pdf"));
			bool previewed = false;
			// This is the Windows Forms Timer, because System.Threading is not imported. Its Tick
			// runs on the UI message loop, so it fires while Print_Menu_Click is blocked in a
			// modal dialog and can close that dialog.
			Timer user = new Timer { Interval = 200 };
			user.Tick += delegate
			{
				// 最後に開いたものから閉じる (プリンタの無いこの環境では Mono がエラーを出す)
				System.Collections.ArrayList open = new System.Collections.ArrayList(Application.OpenForms);
				// The ArrayList copy lets forms be closed during the loop, since closing a form
				// removes it from Application.OpenForms.
				open.Reverse();
				foreach (Form form in open)
				{
					if (!(form is Form1))
					{
						// previewed becomes true only if a PrintPreviewDialog was open while the
						// printing flag was set. The |= keeps a true from an earlier tick.
						previewed |= form is PrintPreviewDialog && v.View.getIsPrintingFlag();
						form.Close();
					}
				}
			};
			user.Start();
			v.Call("Print_Menu_Click", null, EventArgs.Empty);
			user.Stop();
			Assert.True(previewed);
			// The printing flag must be cleared once the preview has been closed.
			Assert.False(v.View.getIsPrintingFlag());
		}

		/// <summary>
		/// "banana" must take the zoomed PDF to page 2 and show a highlight. "cherry" must leave it
		/// on page 1 with no highlight.
		/// </summary>
		[Theory]
		[InlineData("banana", "2", true)]
		[InlineData("cherry", "1", false)]
		public void SearchWord_F3FlipsToTheHitAndHighlightsIt(string word, string page, bool highlighted)
		{
			v.ZoomUp("b.pdf");
			// The search word is static state on Form1 and must be set before F3.
			Form1.SetHighLightingText(word);
			v.Key(Keys.F3);
			Assert.Equal(page, v.View.GetPageExpression(v.View.getZoomObject()));
			using (Bitmap screen = v.Screen())
			{
				Assert.Equal(highlighted, Has(screen, Highlight));
			}
		}

		[Fact]
		public void DroppingAFile_CopiesItIntoTheShownFolder()
		{
			string outside = Path.Combine(v.Home, "e.pdf");
			File.WriteAllBytes(outside, Viewer.Pdf("dropped"));
			DataObject data = new DataObject(DataFormats.FileDrop, new[] { outside });
			// The drop handler is called directly with a FileDrop DataObject, so no mouse input is
			// needed.
			v.View.FastMultiViewerControl_DragDrop(v.View, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
			try
			{
				Assert.True(File.Exists(Path.Combine(v.Folder, "e.pdf")));
				Assert.Equal(1, v.Doc("e.pdf").GetTotalPageNum());
			}
			finally
			{
				// This runs even when an assert fails: the copied file is deleted and F5 is sent
				// to the viewer.
				File.Delete(Path.Combine(v.Folder, "e.pdf"));
				v.Key(Keys.F5);
			}
		}

		[Fact]
		public void RenderWorker_WritesTheLeftAndRightPagesWithTheHighlight()
		{
			string work = Path.Combine(v.Home, "cm"), pdf = Path.Combine(v.Folder, "b.pdf");
			Directory.CreateDirectory(work);
			string param = Path.Combine(work, "params1.txt");
			// The left entry is page 1 of b.pdf with 400. The right entry is page 2 with 400, 0,
			// 0, 400, 300. Only the left entry is checked for the highlighted word.
			File.WriteAllText(param, "highlight=apple\nleft=" + pdf + "\t1\t400\nright=" + pdf + "\t2\t400\t0\t0\t400\t300\n");
			// Two private static fields are set by reflection to point the worker at this folder
			// and params file. CreateImageForDisplayFunc then runs on the test thread.
			typeof(Form1).GetField("workFolderCreateImageForDisplay", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, work);
			typeof(Form1).GetField("threadCreateImageForDisplayParams", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, param);
			v.Call("CreateImageForDisplayFunc");

			using (Bitmap left = new Bitmap(Path.Combine(work, "left.img")))
			using (Bitmap right = new Bitmap(Path.Combine(work, "right.img")))
			{
				// The left image is checked only for width 400, and the right for 400x300.
				Assert.Equal(400, left.Width);
				Assert.Equal(new Size(400, 300), right.Size);
				Assert.True(Has(left, Highlight));
				Assert.False(Has(right, Highlight));
			}
			// The worker deletes the params file once it has read it.
			Assert.False(File.Exists(param));
		}
	}
}
