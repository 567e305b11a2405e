/*
 * Drives a running LeafThrough through its viewer and favourites-tree context menus and checks the
 * files, clipboard, trash and saved bookmarks. The program is held by the LeafThroughProgram
 * fixture and shared by every test of the class. A test queues answers for the dialogs its command
 * will open before choosing the menu item. Dispose then asserts that Answers and Unanswered are
 * both empty. Private fields and methods are reached by name, and settings a test changes are set
 * back in finally blocks because the same program serves the next test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LeafThrough;
using Xunit;

namespace LeafThroughFiles.Tests
{
	/// <summary>
	/// ビューアの右クリックメニュー、ツリーのお気に入りのメニューを、起動した LeafThrough で使う。
	/// 文書は各テストが一時フォルダに作る。開いたダイアログには利用者として答える。
	/// </summary>
	public sealed class FilesTests : IClassFixture<LeafThroughProgram>, IDisposable
	{
		readonly LeafThroughProgram mLT;
		readonly string mDir;
		/// <summary>
		/// This suffix keeps the docs folder and favourites folder names apart between tests
		/// sharing the program.
		/// </summary>
		readonly string mId = Guid.NewGuid().ToString("N").Substring(0, 6);

		public FilesTests(LeafThroughProgram inProgram)
		{
			mLT = inProgram;
			mDir = Path.Combine(mLT.Root, "docs-" + mId);
			Directory.CreateDirectory(mDir);
			// Cleared so that leftovers from a failed earlier test do not count against this one.
			mLT.Answers.Clear();
			mLT.Unanswered.Clear();
		}

		public void Dispose()
		{
			Assert.Empty(mLT.Unanswered);
			Assert.Empty(mLT.Answers);
		}

		string Doc(string name, string folder = null)
		{
			string path = Path.Combine(folder ?? mDir, name);
			using (Bitmap page = new Bitmap(40, 60))
				page.Save(path, ImageFormat.Png);
			return path;
		}

		/// <summary>お気に入り (Bookmark) の一覧: null ならトップ、それ以外はサブフォルダ (無ければ null)</summary>
		static List<string> Favorites(object inBookmark, string inSubDir)
		{
			// A null sub-folder asks for the top list. An unknown sub-folder gives null info, and
			// so null here, which the tests use to check that a folder is gone.
			object info = inSubDir == null
				? inBookmark.GetType().GetMethod("getFavoriteTopDirInfo").Invoke(inBookmark, null)
				: inBookmark.GetType().GetMethod("getTargetFavoriteSubDirInfo").Invoke(inBookmark, new object[] { inSubDir });
			return info == null ? null : (List<string>)info.GetType().GetField("mFavoriteFileList").GetValue(info);
		}

		TreeNode FavoriteNode(string inText)
		{
			// Only direct children of the favourites node are searched.
			foreach (TreeNode node in mLT.Field<TreeNode>("favoriteNode").Nodes)
				if (node.Text == inText)
					return node;
			return null;
		}

		[Fact]
		public void CopyAndPaste_IntoTheShownFolder_MakesANumberedCopy()
		{
			string doc = Doc("a.png");
			mLT.ShowFolder(mDir);
			mLT.RightClick(doc);
			mLT.Choose("Copy_Menu");
			string text = null;
			mLT.Ui(() => text = Clipboard.GetText());
			Assert.Equal(doc, text);

			mLT.RightClick(null);
			mLT.Choose("Paste_Menu");

			// Pasting into the folder that already holds a.png is expected to make a(1).png with
			// the same bytes.
			Assert.Equal(File.ReadAllBytes(doc), File.ReadAllBytes(Path.Combine(mDir, "a(1).png")));
		}

		[Theory]
		[InlineData(false, "m.png")]
		[InlineData(true, "renamed.png")]
		public void Move_TakesTheFileToTheChosenFolder(bool inRenameAndMove, string inNewName)
		{
			string doc = Doc("m.png");
			string dest = Directory.CreateDirectory(Path.Combine(mDir, "dest")).FullName;
			mLT.ShowFolder(mDir);
			mLT.SetField("folderSelectedHistory", dest); // 前回選んだ移動先が選ばれた状態で開く
			mLT.SetField("mIsRenameAndMove", inRenameAndMove); // 設定「名前を変更して移動する」(起動時に読む)
			// The first answer accepts the folder dialog, which opens with dest selected. With
			// rename on, a second answer supplies the new name.
			mLT.Answers.Enqueue(LeafThroughProgram.Accept());
			if (inRenameAndMove)
				mLT.Answers.Enqueue(LeafThroughProgram.Accept(inNewName));
			try
			{
				mLT.RightClick(doc);
				mLT.Choose("Move_Menu");
			}
			finally
			{
				// Set back so that later tests see rename-and-move off.
				mLT.SetField("mIsRenameAndMove", false);
			}

			Assert.False(File.Exists(doc));
			Assert.True(File.Exists(Path.Combine(dest, inNewName)));
		}

		[Fact]
		public void Delete_MovesTheFileToTheUsersTrash()
		{
			string doc = Doc("d.png");
			byte[] content = File.ReadAllBytes(doc);
			mLT.ShowFolder(mDir);
			mLT.RightClick(doc);
			mLT.Choose("Delete_Menu");

			Assert.False(File.Exists(doc));
			// Uses the freedesktop.org trash layout: info/NAME.trashinfo with a Path= line, and
			// the file itself as files/NAME. The entry naming doc must hold the original bytes.
			string trash = Path.Combine(mLT.Root, "data", "Trash");
			foreach (string info in Directory.GetFiles(Path.Combine(trash, "info"), "*.trashinfo"))
			{
				if (Array.IndexOf(File.ReadAllLines(info), "Path=" + doc) >= 0)
				{
					Assert.Equal(content, File.ReadAllBytes(Path.Combine(trash, "files", Path.GetFileNameWithoutExtension(info))));
					return;
				}
			}
			Assert.True(false, "no .trashinfo for " + doc);
		}

		[Fact]
		public void Bookmark_IsFoundAfterARestart_AndIsRemovedFromTheFavorites()
		{
			string doc = Doc("b.png");
			mLT.ShowFolder(mDir);
			mLT.Answers.Enqueue(LeafThroughProgram.Accept()); // 追加先: お気に入りのトップ
			mLT.RightClick(doc);
			mLT.Choose("Bookmark_Menu");
			string dropped = Doc("b2.png"); // ビューアのお気に入り (トップ) へのドロップ
			// AddBookmark with the top node's FullPath adds the file to the top list, as a drop
			// onto the viewer does.
			mLT.Ui(() => Form1.AddBookmark(mLT.Field<TreeNode>("favoriteNode").FullPath, dropped));

			// 終了時と同じくファイルに書き、読み直す
			object bookmark = mLT.Field<object>("bookmark");
			mLT.Ui(() => bookmark.GetType().GetMethod("saveBookmarkLog").Invoke(bookmark, null));
			// A new object of the bookmark type, built with the same ResourceManager, reads the
			// saved log as the program would after a restart.
			object restarted = Activator.CreateInstance(bookmark.GetType(), mLT.Field<System.Resources.ResourceManager>("rm"));
			Assert.Contains(doc, Favorites(restarted, null));
			Assert.Contains(dropped, Favorites(restarted, null));

			// With the favourites node selected, the same menu item is expected to remove the
			// document after one confirmation.
			mLT.Ui(() => mLT.Tree.SelectedNode = mLT.Field<TreeNode>("favoriteNode"));
			mLT.Answers.Enqueue(LeafThroughProgram.Accept()); // 外してよいか: OK
			mLT.RightClick(doc);
			mLT.Choose("Bookmark_Menu");
			Assert.DoesNotContain(doc, Favorites(bookmark, null));
		}

		[Fact]
		public void FavoritesFolder_IsMadeRenamedAndDeletedFromTheTreeMenu()
		{
			object bookmark = mLT.Field<object>("bookmark");
			// The favourites node must bring up the favourites menu, and its delete item must be
			// off for the top node itself.
			Assert.Same(mLT.Field<ContextMenuStrip>("favoriteContextMenu"), mLT.RightClickNode(mLT.Field<TreeNode>("favoriteNode")));
			Assert.False(mLT.Enabled("DelFavoriteDir_Menu"));
			mLT.Answers.Enqueue(LeafThroughProgram.Accept("Work-" + mId));
			mLT.Choose("NewFavoriteDir_Menu");
			TreeNode node = FavoriteNode("Work-" + mId);
			Assert.NotNull(Favorites(bookmark, "Work-" + mId));

			mLT.RightClickNode(node);
			mLT.Answers.Enqueue(LeafThroughProgram.Accept("Done-" + mId));
			mLT.Choose("RenameFavoriteDir_Menu");
			// Renaming has to change both the tree node's text and the bookmark data, so no
			// sub-folder is left under the old name.
			Assert.Equal("Done-" + mId, node.Text);
			Assert.Null(Favorites(bookmark, "Work-" + mId));

			mLT.RightClickNode(node);
			mLT.Answers.Enqueue(LeafThroughProgram.Accept()); // 削除してよいか: OK
			mLT.Choose("DelFavoriteDir_Menu");
			Assert.Null(FavoriteNode("Done-" + mId));
			Assert.Null(Favorites(bookmark, "Done-" + mId));
		}

		[Fact]
		public void SaveFavorite_WritesAnLtfThatOpensAgainWithItsDocuments()
		{
			string[] docs = { Doc("p1.png"), Doc("p2.png") };
			string ltf = Path.Combine(mDir, "saved.ltf");
			mLT.Ui(() => mLT.Tree.SelectedNode = mLT.Field<TreeNode>("favoriteNode"));
			mLT.Answers.Enqueue(LeafThroughProgram.Accept("Ltf-" + mId));
			mLT.RightClickNode(mLT.Field<TreeNode>("favoriteNode"));
			mLT.Choose("NewFavoriteDir_Menu");
			TreeNode node = FavoriteNode("Ltf-" + mId);
			// Each lambda captures its own foreach variable, so each call adds a different
			// document.
			foreach (string doc in docs) // ビューアのお気に入りフォルダへのドロップ
				mLT.Ui(() => Form1.AddBookmark(node.Text, doc));

			mLT.RightClickNode(node);
			// The first answer is the .ltf path, and the second accepts embedding previews.
			mLT.Answers.Enqueue(LeafThroughProgram.Accept(ltf));
			mLT.Answers.Enqueue(LeafThroughProgram.Accept()); // プレビューを埋め込むか: はい
			mLT.Choose("SaveFavorite_Menu");

			// ReadContainer returns a command line, and its first and last -f values must be the
			// two documents in their original order.
			List<string> args = new List<string>((string[])mLT.Call("ReadContainer", ltf));
			Assert.Equal(docs, new[] { args[args.IndexOf("-f") + 1], args[args.LastIndexOf("-f") + 1] });
		}

		[Fact]
		public void DropOntoAFavoritesFolder_AddsTheDocumentThere_AndItIsKeptAfterARestart()
		{
			string doc = Doc("f.png"), more = Doc("g.png");
			// bin/ (作業フォルダ) にある ja フォルダと同じ名前のお気に入りフォルダと、名前の末尾がそれと同じフォルダ
			foreach (string[] folderAndDoc in new[] { new[] { "ja", doc }, new[] { "More-ja", more } })
			{
				mLT.Answers.Enqueue(LeafThroughProgram.Accept(folderAndDoc[0]));
				mLT.RightClickNode(mLT.Field<TreeNode>("favoriteNode"));
				mLT.Choose("NewFavoriteDir_Menu");
				// The new folder is selected before the drop so the dropped file goes into that
				// folder.
				mLT.Ui(() => mLT.Tree.SelectedNode = FavoriteNode(folderAndDoc[0]));
				mLT.Ui(() => mLT.Viewer.FastMultiViewerControl_DragDrop(mLT.Viewer,
					new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { folderAndDoc[1] }), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy)));
			}

			object bookmark = mLT.Field<object>("bookmark");
			mLT.Ui(() => bookmark.GetType().GetMethod("saveBookmarkLog").Invoke(bookmark, null));
			object restarted = Activator.CreateInstance(bookmark.GetType(), mLT.Field<System.Resources.ResourceManager>("rm"));
			// Each folder must hold only its own document, so "More-ja" and "ja" must not be mixed
			// up.
			Assert.Equal(new List<string> { doc }, Favorites(restarted, "ja"));
			Assert.Equal(new List<string> { more }, Favorites(restarted, "More-ja"));
		}

		[Fact]
		public void FolderRow_InTheFileNamesList_IsNotZoomed_AndItsDoubleClickOpensTheFolder()
		{
			Doc("x.png");
			string sub = Directory.CreateDirectory(Path.Combine(mDir, "inner")).FullName;
			mLT.ShowFolder(mDir);
			ListViewerControl list = mLT.Field<ListViewerControl>("listViewerControl1");
			mLT.Ui(() => mLT.Field<ToolStripButton>("toolStripButtonFileName").PerformClick());
			try
			{
				bool shown = false;
				// Polls up to 100 times at 100 ms for the row. Each pass selects only the row
				// whose Tag is the sub-folder path and deselects every other row.
				for (int i = 0; i < 100 && !shown; i++, System.Threading.Thread.Sleep(100))
					mLT.Ui(() => { foreach (ListViewItem item in list.Items) shown |= (item.Selected = item.Tag.ToString() == sub); });
				Assert.True(shown, "no row for " + sub);
				mLT.Ui(() =>
				{
					// MouseUp and then the double-click handler are invoked directly, as a left
					// click followed by a double click would.
					typeof(ListViewerControl).GetMethod("ListViewerControl_MouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
					typeof(ListViewerControl).GetMethod("_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { list, EventArgs.Empty });
				});
				// A folder row must not open a zoom, and sub must become the shown folder within
				// about 10 s.
				Assert.Null(mLT.Viewer.getZoomObject());
				for (int i = 0; i < 100 && Form1.LastSetFolderFiles != sub; i++)
					System.Threading.Thread.Sleep(100);
				Assert.Equal(sub, Form1.LastSetFolderFiles);
			}
			finally
			{
				// Switches back to page arrangement so the next test starts from it.
				mLT.Ui(() => mLT.Field<ToolStripButton>("toolStripButtonArrangePage").PerformClick());
			}
		}

		[Theory]
		[InlineData("file", true, true, true, true)]
		[InlineData("folder", true, false, false, true)]
		[InlineData("nothing", false, false, false, false)]
		public void ViewerMenu_EnablesTheCommandsThatFitTheSelection(string inWhat, bool inCopy, bool inMoveDelete, bool inRunApp, bool inOthers)
		{
			// "file" makes an image, "folder" a sub-folder, and "nothing" gives a null path.
			string path = inWhat == "file" ? Doc("e.png") : inWhat == "folder" ? Directory.CreateDirectory(Path.Combine(mDir, "sub")).FullName : null;
			mLT.ShowFolder(mDir);
			mLT.RightClick(path);
			// The menu is closed before the checks; only the enabled state of its items is read.
			mLT.Ui(() => mLT.Field<ContextMenuStrip>("rightClickContextMenuStrip").Close());

			Assert.Equal(inCopy, mLT.Enabled("Copy_Menu"));
			Assert.Equal(inMoveDelete, mLT.Enabled("Move_Menu"));
			Assert.Equal(inMoveDelete, mLT.Enabled("Delete_Menu"));
			Assert.Equal(inRunApp, mLT.Enabled("RunApp_Menu"));
			foreach (string item in new[] { "Bookmark_Menu", "OpenParentFoler_Menu", "OpenExplore_Menu", "OpenProperty_Menu" })
				Assert.Equal(inOthers, mLT.Enabled(item));
		}
	}
}
