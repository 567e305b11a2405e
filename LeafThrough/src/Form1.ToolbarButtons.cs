/*
 * Wires the main window's toolbar and menu handlers to the two file views: a page viewer with
 * several layout modes and a file-name list. SpecifyDispMode is the hub. It records which view is
 * current in mNowDispSelect, syncs files between the views when the layout is the side-by-side
 * one, shows one control and hides the other, and enables or disables the page-navigation buttons.
 * The static SetFilesToViewer and AddFileToViewer overloads read that same field through
 * threadForm1 to send new file lists to whichever view is current. The rest handles zoom, page
 * flips, auto-flip speed, helper-process launches, the version and license dialog, shutdown
 * cleanup, and expanding a downloaded container header into command-line arguments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Threading;
using LeafThroughPlugIn;
using LeafThrough.SearchByKeyword;
using StartSetup;

namespace LeafThrough
{
    public partial class Form1 : Form, IPlugInHost
    {
		#region ボタン処理

		#region アサート動作用ファンクション
        /// <summary>
        /// ツールバー
        /// [１頁めくり]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFlipPage_Click(object sender, EventArgs e)
		{
			// DispMode is set before SpecifyDispMode because SpecifyDispMode reads it. With
			// LINE_UP, coming from the list view copies the list's files into the page viewer
			// instead of forcing a full refresh.
			fastMultiViewerControl1.DispMode = FastMultiViewerControl.DisplayMode.LINE_UP;
			SpecifyDispMode(DispSelect.FastMultiViewer, true);
			SetSelectedMark();
        }

        /// <summary>
        /// ツールバー
        /// [並列めくり]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonBindUpFlip_Click(object sender, EventArgs e)
		{
			// While the last set folder text equals the localized COMPARISON resource string, this
			// button does nothing, so the current layout and view stay as they are.
			if(LastSetFolderFiles == rm.GetString("COMPARISON"))
			{
				return;
			}
            fastMultiViewerControl1.DispMode = FastMultiViewerControl.DisplayMode.BIND_UP;
			SpecifyDispMode(DispSelect.FastMultiViewer, true);
			SetSelectedMark();
        }

        /// <summary>
        /// ツールバー
        /// [配列順][一覧]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonArrangePage_Click(object sender, EventArgs e)
		{
			// TILE_UP never matches the LINE_UP checks in SpecifyDispMode, so picking this layout
			// always goes through Update_Menu_Click.
			fastMultiViewerControl1.DispMode = FastMultiViewerControl.DisplayMode.TILE_UP;
			SpecifyDispMode(DispSelect.FastMultiViewer, true);
			SetSelectedMark();
		}

		/// <summary>
		/// ツールバー
		/// [ファイル名][リスト]ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void toolStripButtonFileName_Click(object sender, EventArgs e)
		{
			// The same COMPARISON guard as the bind-up button applies here, so the list view
			// cannot be entered while that state is set.
			if(LastSetFolderFiles == rm.GetString("COMPARISON"))
			{
				return;
			}

			SpecifyDispMode(DispSelect.ListViewer, true);
			SetSelectedMark();
		}

        /**
         * 表示モードの指定
         * @param in inDispSelect 表示方式。
         * @param in updateFlag   画面を再描画するかどうか。
         */
        public void SpecifyDispMode(LeafThrough.Form1.DispSelect inDispSelect, bool updateFlag)
        {
            // With updateFlag true, the view is refreshed or synced before the controls are
            // swapped. Only a real switch between the two views in LINE_UP layout takes the
            // cheaper sync path; every other case, including picking the view that is already
            // shown, calls Update_Menu_Click.
            Debug.WriteLine("SpecifyDispMode:In(" + inDispSelect + ")(" + updateFlag + ")");

            if (updateFlag)
            {
                // mNowDispSelect is changed before the sync call, so the static SetFilesToViewer
                // overloads, which route on this field, already target the new view during the
                // sync.
                if(fastMultiViewerControl1.DispMode == FastMultiViewerControl.DisplayMode.LINE_UP &&
                    mNowDispSelect == DispSelect.ListViewer && inDispSelect == DispSelect.FastMultiViewer)
                {
                    mNowDispSelect = DispSelect.FastMultiViewer;
                    SetListFilesToFastMultiViewer();
                }
                else if (fastMultiViewerControl1.DispMode == FastMultiViewerControl.DisplayMode.LINE_UP &&
                        mNowDispSelect == DispSelect.FastMultiViewer && inDispSelect == DispSelect.ListViewer)
                {
                    mNowDispSelect = DispSelect.ListViewer;
                    SetFastMultiViewerToListFiles();
                }
                else
                {
                    // Update_Menu_Click is called with null sender and arguments, so it must not
                    // depend on them when called from here.
                    Update_Menu_Click(null, null);
                }
            }

            // The field is set again below even when updateFlag is false, so callers can swap
            // views without any refresh.
            if (inDispSelect == DispSelect.FastMultiViewer)
            {
                mNowDispSelect = DispSelect.FastMultiViewer;

                listViewerControl1.Visible = false;
                listViewerControl1.Enabled = false; 

                // Showing the page viewer turns on every page-navigation, zoom, folder and
                // auto-flip button. The list branch below turns the same set off, so the two
                // branches must list the same buttons.
                fastMultiViewerControl1.Visible = true;
                fastMultiViewerControl1.Enabled = true;

                /** ボタンアクセスの設定 */
                toolStripButtonAutoFlip.Enabled = true; 
                toolStripButtonAutoFlip2.Enabled = true;
                toolStripButtonClose.Enabled = true;
                toolStripButtonCompleteOpen.Enabled = true;
                toolStripButtonFlipLeftPage.Enabled = true;
                toolStripButtonFlipLeftPage10.Enabled = true;
                toolStripButtonFlipRightPage.Enabled = true;
                toolStripButtonFlipRightPage10.Enabled = true;
                toolStripButtonFolderBack.Enabled = true;
                toolStripButtonFolderGo.Enabled = true;
                toolStripButtonFolderUp.Enabled = true;
                toolStripButtonLeftSideBook.Enabled = true;
                toolStripButtonRightSideBook.Enabled = true;
                toolStripButtonToLeftPageEnd.Enabled = true;
                toolStripButtonToRightPageEnd.Enabled = true;
                toolStripButtonUncompleteOpen.Enabled = true;
                toolStripButtonZoomDown.Enabled = true;
                toolStripButtonZoomUp.Enabled = true;
                toolStripDropDownButtonFlipSpeed.Enabled = true;
            }
            // This is a separate if rather than else-if. A DispSelect value that is neither view
            // changes nothing here and leaves both controls as they were.
            if(inDispSelect == DispSelect.ListViewer)
            {
                mNowDispSelect = DispSelect.ListViewer;

                listViewerControl1.Visible = true;
                listViewerControl1.Enabled = true; 

                fastMultiViewerControl1.Visible = false;
                fastMultiViewerControl1.Enabled = false;

                /** ボタンアクセスの設定 */
                toolStripButtonAutoFlip.Enabled = false; 
                toolStripButtonAutoFlip2.Enabled = false;
                toolStripButtonClose.Enabled = false;
                toolStripButtonCompleteOpen.Enabled = false;
                toolStripButtonFlipLeftPage.Enabled = false;
                toolStripButtonFlipLeftPage10.Enabled = false;
                toolStripButtonFlipRightPage.Enabled = false;
                toolStripButtonFlipRightPage10.Enabled = false;
                toolStripButtonFolderBack.Enabled = false;
                toolStripButtonFolderGo.Enabled = false;
                toolStripButtonFolderUp.Enabled = false;
                toolStripButtonLeftSideBook.Enabled = false;
                toolStripButtonRightSideBook.Enabled = false;
                toolStripButtonToLeftPageEnd.Enabled = false;
                toolStripButtonToRightPageEnd.Enabled = false;
                toolStripButtonUncompleteOpen.Enabled = false;
                toolStripButtonZoomDown.Enabled = false;
                toolStripButtonZoomUp.Enabled = false;
                toolStripDropDownButtonFlipSpeed.Enabled = false;
            }

            Debug.WriteLine("SpecifyDispMode:Out");
        }

        /**
         * リスト表示からファストマルチビュアー表示に切り替える際の処理
         */
        private void SetListFilesToFastMultiViewer()
        {
            Debug.WriteLine("SetListFilesToFastMultiViewer:In");

            List<DisplayFile> files = new List<DisplayFile>();

            // Each list item's Tag must hold a file path string; the cast fails for any other Tag
            // type, and a null Tag passes null into DisplayFile.
            foreach(ListViewItem item in threadForm1.listViewerControl1.Items)
            {
                files.Add(new DisplayFile((string)item.Tag));
            }
            // SetFiles runs only when the page viewer's set differs from the list's, so switching
            // back and forth over the same files does not reload pages. The false argument is
            // passed in the createPreviewSW position used by SetFilesToViewer.
            if (threadForm1.fastMultiViewerControl1.IsDifferent(files))
            {
                threadForm1.fastMultiViewerControl1.SetFiles(files, false);
            }

            Debug.WriteLine("SetListFilesToFastMultiViewer:Out");
        }

        /**
         * ファストマルチビュアー表示からリスト表示に切り替える際の処理
         */
        private void SetFastMultiViewerToListFiles()
        {
            Debug.WriteLine("SetFastMultiViewerToListFiles:In");

            List<DisplayFile> files = new List<DisplayFile>();

            // The same list-to-DisplayFile conversion as SetListFilesToFastMultiViewer is used,
            // but here it only serves the comparison; the list itself is not changed.
            foreach (ListViewItem item in threadForm1.listViewerControl1.Items)
            {
                files.Add(new DisplayFile((string)item.Tag));
            }
            // When the page viewer holds a different set than the list, a full refresh runs;
            // mNowDispSelect is already ListViewer, so the refresh is aimed at the list.
            if (threadForm1.fastMultiViewerControl1.IsDifferent(files))
            {
                Update_Menu_Click(null, null);
            }

            Debug.WriteLine("SetFastMultiViewerToListFiles:Out");
        }

        /** ビュアーにファイル設定（メタファイル[複数]新規設定） */
        public static bool SetFilesToViewer(List<DisplayFile> argFiles, bool createPreviewSW)
        {
            Debug.WriteLine("SetFilesToViewer(1):In");

            try
            {
                // Routing uses the static mNowDispSelect, so this works from other threads or
                // plug-ins through threadForm1 without a Form1 reference. Any exception, or a
                // state that is neither view, yields false.
                if (mNowDispSelect == DispSelect.FastMultiViewer)
                {
                    Debug.WriteLine("SetFilesToViewer(1):Out(True)");
                    // The page viewer's own SetFiles result is returned as is.
                    return threadForm1.fastMultiViewerControl1.SetFiles(argFiles, createPreviewSW);
                }
                else if (mNowDispSelect == DispSelect.ListViewer)
                {
                    Debug.WriteLine("SetFilesToViewer(1):Out(True2)");
                    // The list view takes plain path strings, so the DisplayFile list is converted
                    // back with DisplayFile.NewFileList.
                    return threadForm1.listViewerControl1.SetFiles(DisplayFile.NewFileList(argFiles));
                }
            }
            catch (System.Exception e)
            {
            }
            Debug.WriteLine("SetFilesToViewer(1):Out(False)");
            return false;
        }

        /** ビュアーにファイル設定（メタファイル[複数]新規設定）
         *  ListViewerControl は sortFlag を使用しない */
        public static bool SetFilesToViewer(List<DisplayFile> argFiles, bool createPreviewSW, bool addFileFlag, bool sortFlag, string searchKeyword)
        {
            Debug.WriteLine("SetFilesToViewer(2):In(" + argFiles + ", " + createPreviewSW + ", " + addFileFlag + ", " + sortFlag + ", " + searchKeyword + ")");

            try
            {
                if (mNowDispSelect == DispSelect.FastMultiViewer)
                {
                    // In this branch neither argFiles nor searchKeyword is forwarded. The viewer
                    // gets an empty list and a null keyword, with createPreviewSW, addFileFlag and
                    // sortFlag passed through.
                    if (addFileFlag)
                    {
                        // まず検索キーワードと検索ページ数をクリアするための処理
                        return threadForm1.fastMultiViewerControl1.SetFiles(new List<DisplayFile>(), createPreviewSW, addFileFlag, sortFlag, null);
                    }
                    else
                    {
                        // For a non-add call, the full file list and search keyword go to the page
                        // viewer in one call.
                        return threadForm1.fastMultiViewerControl1.SetFiles(argFiles, createPreviewSW, addFileFlag, sortFlag, searchKeyword);
                    }
                }
                else if (mNowDispSelect == DispSelect.ListViewer)
                {
                    // The list branch forwards addFileFlag; searchKeyword and createPreviewSW are
                    // not passed.
                    return threadForm1.listViewerControl1.SetFiles(DisplayFile.NewFileList(argFiles), addFileFlag);
                }
            }
            catch (System.Exception e)
            {
            }
            Debug.WriteLine("SetFilesToViewer(2):Out(False)");
            return false;
        }

        /** ビュアーにファイル追加設定（１メタファイル追加指定） */
        public static void AddFileToViewer(string file)
        {
            Debug.WriteLine("AddFileToViewer:In");

            try
            {
                // Any exception from either view is caught, and the caller gets no signal, since
                // the method returns void.
                if (mNowDispSelect == DispSelect.FastMultiViewer)
                {
                    threadForm1.fastMultiViewerControl1.AddFiles(file);
                }
                else if (mNowDispSelect == DispSelect.ListViewer)
                {
                    // A single path is wrapped in a one-item list, with true in the position the
                    // five-argument SetFilesToViewer uses for addFileFlag.
                    List<string> files = new List<string>();
                    files.Add(file);
                    threadForm1.listViewerControl1.SetFiles(files, true);
                }
            }
            catch (Exception e)
            {
            }
            Debug.WriteLine("AddFileToViewer:Out");
        }

        /** ビュアーにファイル設定（メタファイル[複数]新規設定）*/
        public static bool SetFilesToViewer(List<string> argFiles, bool createPreviewSW, bool addFileFlag, string searchKeyword)
        {
            Debug.WriteLine("SetFilesToViewer(3):Out");
            // This overload fixes sortFlag to true. C# picks it over the next one when the fourth
            // argument is a string, including a string-typed null.
            return SetFilesToViewer(DisplayFile.NewDisplayFile(argFiles), createPreviewSW, addFileFlag, true, searchKeyword);
        }

        /** ビュアーにファイル設定（メタファイル[複数]新規設定）*/
        public static bool SetFilesToViewer(List<string> argFiles, bool createPreviewSW, bool addFileFlag, bool sortFlag)
        {
            Debug.WriteLine("SetFilesToViewer(3):Out");
            // This overload passes no search keyword, so a non-add call to the page viewer clears
            // any keyword.
            return SetFilesToViewer(DisplayFile.NewDisplayFile(argFiles), createPreviewSW, addFileFlag, sortFlag, null);
        }

        /** FastMultiViewerControl のハイライト文字設定 */
        public static void SetHighLightingText(string text)
        {
            Debug.WriteLine("SetHighLightingText:In(" + text + ")");

            // Both threadForm1 and its viewer are checked, so the method can be called before the
            // form exists and then does nothing.
            if (threadForm1 != null && threadForm1.fastMultiViewerControl1 != null)
            {
                if (text == null)
                {
                    threadForm1.fastMultiViewerControl1.HighLightingText = null;
                }
                else
                {
                    // Splits on both an ASCII space and a full-width space.
                    // StringSplitOptions.None keeps empty pieces, so "red  blue" with two spaces
                    // gives "red", "", "blue".
                    string[] strArray = text.Split(new string[] { " ", "　" }, StringSplitOptions.None);
                    // The pieces are joined with newlines, not commas: "red blue" becomes
                    // "red\nblue", and an empty input string gives an empty result rather than
                    // null.
                    string commaStr = null;
                    foreach (string aStr in strArray)
                    {
                        if (commaStr == null)
                        {
                            commaStr = aStr;
                        }
                        else
                        {
                            commaStr = commaStr + "\n" + aStr;
                        }
                    }
                    // A null text clears highlighting; any non-null text, even an empty one, sets
                    // a string.
                    threadForm1.fastMultiViewerControl1.HighLightingText = commaStr;
                }
            }
            Debug.WriteLine("SetHighLightingText:Out");
        }

        #endregion

        /// <summary>
        /// ツールバー
        /// [拡大]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonZoomUp_Click(object sender, EventArgs e)
        {
            // The zoom-in factor 1.5 and the zoom-out factor 1/1.5 multiply to 1, so one press of
            // each passes factors that cancel out.
            fastMultiViewerControl1.AddScale(1.5);
        }

        /// <summary>
        /// ツールバー
        /// [縮小]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonZoomDown_Click(object sender, EventArgs e)
        {
            fastMultiViewerControl1.AddScale(1 / 1.5);
        }

        /// <summary>
        /// ツールバー
        /// [>>]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonToRightPageEnd_Click(object sender, EventArgs e)
        {
            // All six flip buttons go through Flip1Page; only the FlipAction value differs: ends,
            // steps of ten, or single pages.
            fastMultiViewerControl1.Flip1Page(FastMultiViewerControl.FlipAction.TO_RIGHT_END);
        }

        /// <summary>
        /// ツールバー
        /// [10>]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFlipRightPage10_Click(object sender, EventArgs e)
        {
            fastMultiViewerControl1.Flip1Page(FastMultiViewerControl.FlipAction.TEN_RIGHT);
        }

        /// <summary>
        /// ツールバー
        /// [>]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFlipRightPage_Click(object sender, EventArgs e)
        {
            fastMultiViewerControl1.Flip1Page(FastMultiViewerControl.FlipAction.ONE_RIGHT);
        }

        /// <summary>
        /// ツールバー
        /// [<]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFlipLeftPage_Click(object sender, EventArgs e)
        {
            fastMultiViewerControl1.Flip1Page(FastMultiViewerControl.FlipAction.ONE_LEFT);
        }

        /// <summary>
        /// ツールバー
        /// [<10]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFlipLeftPage10_Click(object sender, EventArgs e)
        {
            fastMultiViewerControl1.Flip1Page(FastMultiViewerControl.FlipAction.TEN_LEFT);
        }

        /// <summary>
        /// ツールバー
        /// [<<]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonToLeftPageEnd_Click(object sender, EventArgs e)
        {
            fastMultiViewerControl1.Flip1Page(FastMultiViewerControl.FlipAction.TO_LEFT_END);
        }

        /// <summary>
        /// ツールバー
        /// [自動めくり]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonAutoFlip_Click(object sender, EventArgs e)
        {
            // After the toggle, the button image is reset from the viewer's new state.
            fastMultiViewerControl1.ToggleAutoFlipSW();
            ResetAutoFlipButtonImage();
        }

        /// <summary>
        /// ツールバー
        /// [自動で１頁めくり]→最速ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemMaxFast_Click(object sender, EventArgs e)
        {
            // The five speed menu items store 40, 30, 20, 10 or 5 in flipSpeed. The drop-down
            // handler below matches these exact values to decide which item shows a check.
            flipSpeed = 40;
            fastMultiViewerControl1.SetFlipSpeed(flipSpeed);
        }

        /// <summary>
        /// ツールバー
        /// [自動で１頁めくり]→高速ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemFast_Click(object sender, EventArgs e)
        {
            flipSpeed = 30;
            fastMultiViewerControl1.SetFlipSpeed(flipSpeed);
        }

        /// <summary>
        /// ツールバー
        /// [自動で１頁めくり]→普通ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemMedium_Click(object sender, EventArgs e)
        {
            flipSpeed = 20;
            fastMultiViewerControl1.SetFlipSpeed(flipSpeed);
        }

        /// <summary>
        /// ツールバー
        /// [自動で１頁めくり]→低速ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemSlow_Click(object sender, EventArgs e)
        {
            flipSpeed = 10;
            fastMultiViewerControl1.SetFlipSpeed(flipSpeed);
        }

        /// <summary>
        /// ツールバー
        /// [自動で１頁めくり]→最低速ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemMaxSlow_Click(object sender, EventArgs e)
        {
            flipSpeed = 5;
            fastMultiViewerControl1.SetFlipSpeed(flipSpeed);
        }

        /// <summary>
        /// ツールバー
        /// [自動で１頁めくり]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripDropDownButtonFlipSpeed_Click(object sender, EventArgs e)
        {
            // All five checks are cleared first, so exactly one item ends up checked for a known
            // speed.
            toolStripMenuItemMaxFast.Checked = toolStripMenuItemFast.Checked = toolStripMenuItemMedium.Checked =
                toolStripMenuItemSlow.Checked = toolStripMenuItemMaxSlow.Checked = false;
            // A flipSpeed outside 40, 30, 20, 10 and 5 matches no case, so no menu item is
            // checked.
            switch (flipSpeed)
            {
                case 40:
                    toolStripMenuItemMaxFast.Checked = true;
                    break;

                case 30:
                    toolStripMenuItemFast.Checked = true;
                    break;

                case 20:
                    toolStripMenuItemMedium.Checked = true;
                    break;

                case 10:
                    toolStripMenuItemSlow.Checked = true;
                    break;

                case 5:
                    toolStripMenuItemMaxSlow.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// ツールバー
        /// [閉じる]ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonClose_Click(object sender, EventArgs e)
        {
			// The zoomed object is made the selected object before zooming down, so the zoom-down
			// acts on the object being shown.
			fastMultiViewerControl1.setSelectedObject(fastMultiViewerControl1.getZoomObject());
            fastMultiViewerControl1.ZoomDownObject();
        }

		#endregion

		/// <summary>
		/// The resize handler is empty; resizing does no layout work in this file.
		/// </summary>
		private void Form1_Resize(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// ツールバー
		/// [閲覧用データ作成]ボタン
		/// プリフェッチャーを起動する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void toolStripButtonCreatePreview_Click(object sender, EventArgs e)
		{
			// The helper executable is found next to the running program through getExeFilePath.
			Process proc = new Process();
			try
			{
				// getExeFilePath returns null for a null name or on error, and FileName is then
				// left null.
				proc.StartInfo.FileName = getExeFilePath(PREVIEW_CREATER_EXE);
				string workFolder = FastMultiViewerControl.GetFullPath(LastSetFolderFiles);
				// The -d argument is added when the folder text begins with this prefix, or when
				// it names a folder that exists. Otherwise the helper starts with no arguments.
				if (workFolder.StartsWith("Outlook"))
				{
					proc.StartInfo.Arguments = "-d " + "\"" + workFolder + "\"";
				}
				else
				{
					DirectoryInfo di = new DirectoryInfo(workFolder);
					if (di.Exists)
					{
						proc.StartInfo.Arguments = "-d " + "\"" + workFolder + "\"";
					}
				}
			}
			catch (System.Exception err)
			{
			}
			// Start runs outside the try block, so an exception from it reaches the caller, unlike
			// those from building the arguments.
			proc.Start();
		}

		private void HelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The help menu item and the split button both end up in PreviewManualPDF through
			// showHelp.
			showHelp();
		}

        private void showHelp()
        {
            PreviewManualPDF();
        }

        private void PreviewManualPDF()
        {
            try
            {
                Process proc;

                // マニュアルフォルダ
                string manualFolder = Environment.CurrentDirectory + System.IO.Path.DirectorySeparatorChar + "manual";

                // Both folders are taken from Environment.CurrentDirectory, not from the
                // executable's folder, so they depend on the working directory at launch.
                string manualTempFolder = Environment.CurrentDirectory + System.IO.Path.DirectorySeparatorChar + ".preview";

                DirectoryInfo di = new DirectoryInfo(manualFolder);
                // With no manual folder, nothing is launched and no message is shown.
                if (!di.Exists)
                {
                    return;
                }


                // Only the first suitable entry GetFiles returns is opened; each loop below breaks
                // after one launch. An empty folder launches nothing.
                FileInfo[] files = di.GetFiles();

                // The boot type selects the viewer executable and its arguments. Three branches
                // point the preview folder at the .preview folder under the current directory; the
                // last branch uses Preview.PreviewFolder instead.
                if (bootType == StartSetupParam.BootType.BOOT_TYPE_CV_CORE_FUNCTION_ONLY)
                {
                    foreach (FileInfo file in files)
                    {
                        proc = new Process();
                        proc.StartInfo.FileName = getExeFilePath(LEAF_THROUGH_CV_EXE);
                        proc.StartInfo.Arguments = "-cv YOUR_CV_KEY -pf \"" + manualTempFolder + "\" -f \"" + file.FullName + "\" -zoomUpFirst";
                        proc.Start();
                        break;
                    }
                }
                else if (bootType == StartSetupParam.BootType.BOOT_TYPE_LTB)
                {
                    foreach (FileInfo file in files)
                    {
                        proc = new Process();
                        proc.StartInfo.FileName = getExeFilePath(LEAF_THROUGH_CV_LTB_EXE);
                        proc.StartInfo.Arguments = "-pf \"" + manualTempFolder + "\" -f \"" + file.FullName + "\" -zoomUpFirst";
                        proc.Start();
                        break;
                    }
                }
                else if (bootType == StartSetupParam.BootType.BOOT_TYPE_FREE_VIEWER)
                {
                    foreach (FileInfo file in files)
                    {
                        // In this branch, only files whose full name ends in .ltf count, and the
                        // first match is passed as a bare quoted path with -zoomUpFirst.
                        if (file.FullName.EndsWith(".ltf"))
                        {
                            proc = new Process();
                            proc.StartInfo.FileName = getExeFilePath("LeafThroughFV.exe");
                            proc.StartInfo.Arguments = "\"" + file.FullName + "\"" + " -zoomUpFirst";
                            proc.Start();
                            break;
                        }
                    }
                }
                else
                {
                    foreach (FileInfo file in files)
                    {
                        proc = new Process();
                        proc.StartInfo.FileName = getExeFilePath(LEAF_THROUGH_EXE);
                        // This branch passes -ft 0 and does not pass -zoomUpFirst, unlike the
                        // other three.
                        proc.StartInfo.Arguments = "-f \"" + file.FullName + "\""
                            + " -pf \"" + Preview.PreviewFolder + "\"" + " -ft 0";
                        proc.Start();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        private void VersionInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is set up before ShowDialog and disposed at the end of the method, after
            // any follow-up dialog has closed.
            CVersionInfomationDialog dlg = new CVersionInfomationDialog();

            // For these four boot types, button2 is hidden and button1 moves to x 150 on button3's
            // row, filling the gap.
            bool bIsSlipPage = (bootType == StartSetupParam.BootType.BOOT_TYPE_SERVER) ||
                (bootType == StartSetupParam.BootType.BOOT_TYPE_CV_CORE_FUNCTION_ONLY) ||
                (bootType == StartSetupParam.BootType.BOOT_TYPE_LTB) ||
                (bootType == StartSetupParam.BootType.BOOT_TYPE_FREE_VIEWER);
            if (bIsSlipPage)
            {
                dlg.button2.Enabled = false;
                dlg.button2.Visible = false;
                dlg.button1.Location = new Point(150, dlg.button3.Location.Y);
            }

            if (bootType == StartSetupParam.BootType.BOOT_TYPE_FREE_VIEWER)
            {
                dlg.label9.Visible = false;
            }

            // label5 shows the assembly's product version. label8 shows the license kind followed
            // by a boot-type suffix.
            dlg.label5.Text = Application.ProductVersion;
            // Evaluation licenses get a suffix only for the server boot type. Regular licenses get
            // one for each of the six boot types listed; any other type gets none.
            if (licenseType == LicenseType.EvaluationVersion)
            {
                dlg.label8.Text = rm.GetString("LICENSE_DEMO_VERSION");
                if (bootType == StartSetupParam.BootType.BOOT_TYPE_SERVER)
                {
                    dlg.label8.Text += "   " + rm.GetString("Server");
                }
            }
            else
            {
                dlg.label8.Text = rm.GetString("LICENSE_REGULAR_VERSION");
                switch (bootType)
                {
                    case StartSetupParam.BootType.BOOT_TYPE_FULL_STANDALONE:
                        dlg.label8.Text += "   " + rm.GetString("StandAlone");
                        break;
                    case StartSetupParam.BootType.BOOT_TYPE_VIEWER:
                        dlg.label8.Text += "   " + rm.GetString("Viewer");
                        break;
                    case StartSetupParam.BootType.BOOT_TYPE_SERVER:
                        dlg.label8.Text += "   " + rm.GetString("Server");
                        break;
                    case StartSetupParam.BootType.BOOT_TYPE_CV_CORE_FUNCTION_ONLY:
                        dlg.label8.Text += "   " + rm.GetString("ContentsViewer");
                        break;
                    case StartSetupParam.BootType.BOOT_TYPE_FREE_VIEWER:
                        dlg.label8.Text += "   " + rm.GetString("Reader");
                        break;
                    case StartSetupParam.BootType.BOOT_TYPE_LTB:
                        dlg.label8.Text += "   " + rm.GetString("ContentsViewer_LTB");
                        break;
                }
            }
            // The label is updated before ShowDialog, so its text and width are current when the
            // dialog appears.
            dlg.label8.Update();
            Point pSubscribeDateLabelLocation = dlg.label8.Location;
            Point pSubScribeDate = new Point(pSubscribeDateLabelLocation.X + dlg.label8.Width + 5, dlg.label8.Location.Y);
            // The result picks the follow-up: OK starts license certification, Yes shows the
            // license agreement read-only, and any other result only disposes the dialog.
            dlg.ShowDialog();

            // ライセンス認証を行う。
            if (dlg.DialogResult == DialogResult.OK)
            {
                // The license admin is built with the purchase URL from startSetup, and
                // certification runs with its own dialog.
                License.CLICAdmin cLicenseAdmin = new License.CLICAdmin(startSetup.getBuyLicenseUrl());
                if(cLicenseAdmin.certificateLICWithDialog())
                {
                    // 再起動
                    Process procRestart = new Process();
                    // After certification succeeds, a new copy of this executable is started
                    // before the current one is killed, so the app comes back under the new
                    // license.
                    procRestart.StartInfo.FileName = Application.ExecutablePath;
                    procRestart.Start();

                    // システム終了
                    Process proc = System.Diagnostics.Process.GetCurrentProcess();
                    // Kill ends the process at once, so Form1_FormClosing's saving and cleanup do
                    // not run on this path.
                    proc.Kill();
                }
            }
            else if (dlg.DialogResult == DialogResult.Yes)
            {
                // Each agreement dialog is shown in view-only form: Cancel and the checkbox are
                // hidden, and OK is visible, enabled and focused. Most variants use fixed
                // coordinates for OK and the text box.
                switch (startSetup.getBootType())
                {
                    case StartSetupParam.BootType.BOOT_TYPE_SERVER:
                        License.CLICAgreeDialogServer clicDlgSv = new License.CLICAgreeDialogServer();
                        clicDlgSv.buttonCancel.Visible = false;
                        clicDlgSv.buttonOK.Visible = true;
                        clicDlgSv.checkBox1.Visible = false;
                        clicDlgSv.buttonOK.Enabled = true;
                        clicDlgSv.OnlySee = true;
                        // The server variant uses its own fixed OK position and text box size,
                        // different from the 510,520 and 590,440 pair the other fixed layouts
                        // share.
                        Point pntSvButtonOK = new Point(515, 484);
                        clicDlgSv.buttonOK.Location = pntSvButtonOK;
                        Size sizeSvTextBoxSize = new Size(592, 390);
                        clicDlgSv.textBox1.Size = sizeSvTextBoxSize;
                        clicDlgSv.ActiveControl = clicDlgSv.buttonOK;
                        clicDlgSv.ShowDialog();
                        clicDlgSv.Dispose();
                        break;

                    case StartSetupParam.BootType.BOOT_TYPE_CV_CORE_FUNCTION_ONLY:
                        License.CLICAgreeDialogContents cvCoreFunctionDlg = new License.CLICAgreeDialogContents();
                        cvCoreFunctionDlg.buttonCancel.Visible = false;
                        cvCoreFunctionDlg.buttonOK.Visible = true;
                        cvCoreFunctionDlg.checkBox1.Visible = false;
                        cvCoreFunctionDlg.buttonOK.Enabled = true;
                        Point pnt = new Point(510, 520);
                        cvCoreFunctionDlg.buttonOK.Location = pnt;
                        Size size = new Size(590, 440);
                        cvCoreFunctionDlg.textBox1.Size = size;
                        cvCoreFunctionDlg.ActiveControl = cvCoreFunctionDlg.buttonOK;
                        cvCoreFunctionDlg.ShowDialog();
                        cvCoreFunctionDlg.Dispose();
                        break;

                    case StartSetupParam.BootType.BOOT_TYPE_LTB:
                        License.CLICAgreeDialogContentsLTB cvCoreFunctionDlgLTB = new License.CLICAgreeDialogContentsLTB();
                        cvCoreFunctionDlgLTB.buttonCancel.Visible = false;
                        cvCoreFunctionDlgLTB.buttonOK.Visible = true;
                        cvCoreFunctionDlgLTB.checkBox1.Visible = false;
                        cvCoreFunctionDlgLTB.buttonOK.Enabled = true;
                        // The LTB layout is computed from the dialog's controls. OK sits flush
                        // with the text box's right width and 20 pixels below it; with a 590-wide
                        // box and a 75-wide button, OK goes to x 515.
                        Point pntLTB = new Point(cvCoreFunctionDlgLTB.textBox1.Width - cvCoreFunctionDlgLTB.buttonOK.Width, cvCoreFunctionDlgLTB.textBox1.Location.Y + cvCoreFunctionDlgLTB.textBox1.Height + 20);
                        cvCoreFunctionDlgLTB.buttonOK.Location = pntLTB;
                        // The text box is resized after OK has moved, so its height comes from the
                        // new button top minus 100.
                        Size sizeLTB = new Size(cvCoreFunctionDlgLTB.Width - 38, cvCoreFunctionDlgLTB.buttonOK.Top - 100);
                        cvCoreFunctionDlgLTB.textBox1.Size = sizeLTB;
                        cvCoreFunctionDlgLTB.ActiveControl = cvCoreFunctionDlgLTB.buttonOK;
                        cvCoreFunctionDlgLTB.ShowDialog();
                        cvCoreFunctionDlgLTB.Dispose();
                        break;

                    case StartSetupParam.BootType.BOOT_TYPE_FREE_VIEWER:
                        License.CLICAgreeDialogFreeViewer dlgFreeViewer = new License.CLICAgreeDialogFreeViewer();
                        dlgFreeViewer.buttonCancel.Visible = false;
                        dlgFreeViewer.buttonOK.Visible = true;
                        dlgFreeViewer.checkBox1.Visible = false;
                        dlgFreeViewer.buttonOK.Enabled = true;
                        Point pntFv = new Point(510, 520);
                        dlgFreeViewer.buttonOK.Location = pntFv;
                        Size sizeFv = new Size(590, 440);
                        dlgFreeViewer.textBox1.Size = sizeFv;
                        dlgFreeViewer.ActiveControl = dlgFreeViewer.buttonOK;
                        dlgFreeViewer.ShowDialog();
                        dlgFreeViewer.Dispose();
                        break;

                    default:
                        // The license type is compared by its enum name, so this matches
                        // LicenseType.EvaluationVersion.
                        if (licenseType.ToString() == "EvaluationVersion")
                        {
                            // 評価版専用
                            CLICAgreeDialogForEvaluateVer dlgAgreementForEvaluateVer = new CLICAgreeDialogForEvaluateVer();
                            dlgAgreementForEvaluateVer.buttonCancel.Visible = false;
                            dlgAgreementForEvaluateVer.buttonOK.Visible = true;
                            dlgAgreementForEvaluateVer.checkBox1.Visible = false;
                            dlgAgreementForEvaluateVer.buttonOK.Enabled = true;
                            Point pnt202512OK = new Point(510, 520);
                            dlgAgreementForEvaluateVer.buttonOK.Location = pnt202512OK;
                            Size size202512 = new Size(590, 440);
                            dlgAgreementForEvaluateVer.textBox1.Size = size202512;
                            dlgAgreementForEvaluateVer.ActiveControl = dlgAgreementForEvaluateVer.buttonOK;
                            dlgAgreementForEvaluateVer.ShowDialog();
                            dlgAgreementForEvaluateVer.Dispose();
                        }
                        else
                        {
                            CLICAgreeDialog dlgAgreement = new CLICAgreeDialog();
                            dlgAgreement.buttonCancel.Visible = false;
                            dlgAgreement.buttonOK.Visible = true;
                            dlgAgreement.checkBox1.Visible = false;
                            dlgAgreement.buttonOK.Enabled = true;
                            Point pntAgreement = new Point(510, 520);
                            dlgAgreement.buttonOK.Location = pntAgreement;
                            Size sizeAgreement = new Size(590, 440);
                            dlgAgreement.textBox1.Size = sizeAgreement;
                            dlgAgreement.ActiveControl = dlgAgreement.buttonOK;
                            // For the viewer boot type, the general agreement's text is edited in
                            // place, replacing "Standalone Version" with "Viewer Version" before
                            // display.
                            if (startSetup.getBootType() == StartSetupParam.BootType.BOOT_TYPE_VIEWER)
                            {
                                dlgAgreement.textBox1.Text = dlgAgreement.textBox1.Text.Replace("Standalone Version", "Viewer Version");
                            }
                            dlgAgreement.ShowDialog();
                            dlgAgreement.Dispose();
                        }
                        break;
                }
            }
            // Disposal is reached on every path except the certified restart, which kills the
            // process first.
            dlg.Dispose();
        }

		private void toolStripButtonLeftSideBook_Click(object sender, EventArgs e)
		{
			// Both side-book buttons pass a left or right stitching direction to the viewer and
			// then refresh the selection marks.
			fastMultiViewerControl1.SetDocumentStitch(DSXDispParamsDir.DSCPARAM_DIR_LEFT);
			SetSelectedMark();
		}

		private void toolStripButtonRightSideBook_Click(object sender, EventArgs e)
		{
			fastMultiViewerControl1.SetDocumentStitch(DSXDispParamsDir.DSCPARAM_DIR_RIGHT);
			SetSelectedMark();
		}

		private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
		{
			showHelp();
		}

		private bool SetResistryFileExt()
		{
			// Always returns true without touching the registry.
			return true;
		}


        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each shutdown step has its own try block, so a failure in one does not skip the
            // next. The order is: stop threads, save settings, delete temp files, then clean up
            // further only when this is the last window.
            try
            {
                // スレッドの停止
                CancelThreadFunc();
            }
            catch
            {

            }

            // ウィンドウ位置情報の保存
            try
			{
				// Window bounds and the zoom navigator point are stored in startSetup here and
				// written to disk in the next step.
				startSetup.WindowsRectangle = new System.Drawing.Rectangle(Location.X, Location.Y, Width, Height);

				startSetup.ZoomNaviPoint = fastMultiViewerControl1.ZoomNaviPoint;
			}
			catch
			{

			}

			try
			{
				// Settings and the bookmark log are saved only when the window title contains this
				// fixed text, so windows titled otherwise do not overwrite them.
				if (this.Text.Contains("LeafThrough"))
				{
					startSetup.writeParam();
					if (bookmark != null)
					{
						bookmark.saveBookmarkLog();
					}
				}
			}
			catch
			{
			}
			try
			{
				// First this window's own temp path is deleted recursively; the shared parent
				// folder is handled later only if this is the last window.
				Directory.Delete(FastMultiViewerControl.GetTempPath(), true);
			}
			catch
			{
			}

			try
			{
				// When other windows are still open, or counting them fails, the method returns
				// here and skips all shared cleanup below, leaving the shared state for the last
				// window.
				if (!IsCurrentProcessLastWindow())
				{
					return;
				}
			}
			catch
			{
				return;
			}
			try
			{
				// As the last window, the remaining processes with these five names are killed
				// through KillRemainedProcess.
				KillRemainedProcess("LeafThrough", null);
				KillRemainedProcess("LeafThroughCV", null);
				KillRemainedProcess("LeafThroughFV", null);
				KillRemainedProcess("JawsPDFEditor", null);
				KillRemainedProcess("LeafThroughCV_LTB", null);
			}
			catch
			{
			}

			// テンポラリフォルダの削除
			string temporaryFolder;
			try
			{
				temporaryFolder = FastMultiViewerControl.GetTempPath();
				// A trailing separator is trimmed first because GetDirectoryName of a path ending
				// in one returns that same folder: "...\work\tmp\" becomes "...\work\tmp", and
				// then its parent "...\work".
				if (temporaryFolder[temporaryFolder.Length - 1] == Path.DirectorySeparatorChar)
				{
					temporaryFolder = temporaryFolder.Substring(0, temporaryFolder.Length - 1);
				}

				// The parent of the per-window temp path is unlocked and then deleted recursively,
				// removing every window's temp data.
				temporaryFolder = Path.GetDirectoryName(temporaryFolder);
				LeafThrough.Preview.UnLockLTBTempFolders(temporaryFolder);
				Directory.Delete(temporaryFolder, true);
			}
			catch
			{
			}

			// 検索結果初期化
			try
			{
				// Search results are cleared through a static member, so they do not carry over to
				// the next session.
				LeafThrough.SearchByKeyword.SearchByKeywordControl.clearSearchResults();
			}
			catch
			{

			}

			// プレビューファイル削除処理
			Process[] processesFVArrays;
			try
			{
				// Preview files are cleaned only outside the CV core and LTB boot types, and only
				// when workFolderCreateImageForDisplay is null.
				if (bootType != StartSetupParam.BootType.BOOT_TYPE_CV_CORE_FUNCTION_ONLY && bootType != StartSetupParam.BootType.BOOT_TYPE_LTB
					&& workFolderCreateImageForDisplay == null)
				{
					processesFVArrays = Process.GetProcessesByName("LeafThroughFV");

					// The length test passes only when exactly one process by that name is
					// running.
					if (processesFVArrays.Length != 0 && processesFVArrays.Length == 1)
					{
						fastMultiViewerControl1.cleanUpPreviewFolder(startSetup.getIsPrisaria());
					}
				}
			}
			catch (Exception err)
			{

			}

			// Server connections are closed last, and only when CONNECT_CHECK_TO_LTSERVER is set.
			if (CONNECT_CHECK_TO_LTSERVER)
			{
				// サーバに対して切断する。
				disConnectToAllLTServers();
			}
		}

		private bool IsCurrentProcessLastWindow()
		{
			// Without a main window title, this window is never treated as the last one, so the
			// shared cleanup is skipped.
			if (mainWindowTitle == null || mainWindowTitle.Length == 0)
			{
				return false;
			}
			// Each count comes from an external helper; a helper failure counts as 0 for that
			// name.
			int cntLeafThrough = GetWindowProcessCnt("LeafThrough");
			int cntCV = GetWindowProcessCnt("LeafThroughCV");
			int cntFV = GetWindowProcessCnt("LeafThroughFV");

			int cntCV_LTB = GetWindowProcessCnt("LeafThroughCV_LTB");

			// True only when the four counts add up to exactly 1, meaning this window is the only
			// one left.
			if (cntLeafThrough + cntCV + cntFV + cntCV_LTB == 1)
			{
				return true;
			}
			return false;
		}

		private int GetWindowProcessCnt(string processName)
		{
			try
			{
				using (Process proc = new Process())
				{
					// The helper is started by bare file name, so it is found relative to the
					// working directory or the search path, not next to this executable.
					proc.StartInfo.FileName = "ProcessFunc.exe";
					proc.StartInfo.Arguments = "GetWindowProcessCnt " + processName;
					proc.Start();
					proc.WaitForExit();
					// The helper's exit code is the window count. WaitForExit blocks the calling
					// UI thread until the helper ends, and this runs four times per close.
					return proc.ExitCode;
				}
			}
			catch
			{
			}
			// Any failure to start or wait on the helper returns 0.
			return 0;
		}

		public static string getExeFilePath(String inExeName)
		{
			string filePath = null;
			string executablePath = null;
			try
			{
				// A null name returns null without reading the executable path.
				if (inExeName != null)
				{
					executablePath = Application.ExecutablePath;
					FileInfo fInfo = new FileInfo(executablePath);
					// The result is the running executable's folder plus a separator plus the
					// name. For a program in "...\app", "x.exe" gives "...\app\x.exe".
					filePath = fInfo.DirectoryName + Path.DirectorySeparatorChar + inExeName;
				}
			}
			catch
			{
			}
			return filePath;
		}

		private void Form1_Load(object sender, EventArgs e)
		{
		}

        private void Form1_Shown(object sender, EventArgs e)
        {
            // The download runs from Shown rather than Load, so the window is already visible
            // while the container header is read.
            DoDownloadLtf();
        }

		private void DoDownloadLtf()
		{
			// args[0] is never read. args[1] is the container location, and any arguments from
			// index 2 on are copied to the end of the new argument list.
			string[] args = doDownloadLtfArgs;
			if (args != null && args.Length > 1)
			{
				if (args[1].StartsWith("http://") || args[1].StartsWith("../") || args[1].StartsWith("./"))
				{
					string outputHttp = getAbsoluteHttpPath(args[1]);
					// When the helper yields an absolute address, it replaces args[1] in the
					// shared array, so the container opens at the absolute address.
					if (!String.IsNullOrEmpty(outputHttp))
					{
						args[1] = outputHttp;
					}
					// readContainer is a field, so the background thread started below can work
					// with the container opened here.
					readContainer = new DSXContainer();
					readContainer.Open(args[1]);

					// The header is a string list with the file count N at index 1. Paths are at
					// 2, 4, ... up to 2N, names start at 2N+2, and sides start at 3N+2.
					List<string> contents = readContainer.ReadHeader();
					if (contents == null || contents.Count < 2)
					{
						return;
					}
					int cntFiles;
					// The count must parse, be non-negative, and fit the header. The long cast
					// keeps 2N+1 from overflowing, and N=2 needs at least 5 entries so the path at
					// index 4 exists.
					if (!int.TryParse(contents[1], out cntFiles) || cntFiles < 0 || (long)cntFiles * 2 + 1 > contents.Count)
					{
						return;
					}
					// The reader thread starts only after the header passes validation.
					// IsBackground means it does not keep the process alive after the window
					// closes.
					Thread th = new Thread(new ThreadStart(ReadContainerThread));
					th.Name = "ReadContainerThread";
					th.IsBackground = true;
					th.Start();

					// Names are used only when the header is not exactly 2N+3 long and reaches at
					// least 3N+2 entries. With N=2 and 10 entries, 10 is not 7 and is at least 8,
					// so names are used.
					int cntNames = 0;
					if (contents.Count != cntFiles * 2 + 3 && contents.Count >= (long)cntFiles * 3 + 2)
					{
						cntNames = cntFiles;
					}
					// Sides are used unless the header is exactly 3N+3 long. With N=2 and 10
					// entries, 10 is not 9, so each file gets an -ss pair.
					int cntSides = 0;
					if (contents.Count != cntFiles * 3 + 3)
					{
						cntSides = cntFiles;
					}
					// The array size is one slot for the executable, two per file for -f, two more
					// each when names or sides are on, plus the passed-through arguments and one
					// for -zoomUpFirst on the FV build. N=2 with names and sides and no extra
					// arguments gives 13.
					string[] newargs = null;
					if (startSetup.IsMyNameLeafThroughFV())
					{
						newargs = new string[cntFiles * 2 + 1 + (args.Length - 2) + cntNames * 2 + 1 + cntSides * 2];
					}
					else
					{
						newargs = new string[cntFiles * 2 + 1 + (args.Length - 2) + cntNames * 2 + cntSides * 2];
					}
					int idx = 0;
					// The first slot holds the executable name, in the position a normal command
					// line would have it, before DoArgs reads the array.
					newargs[idx++] = LEAF_THROUGH_EXE;
					if (startSetup.IsMyNameLeafThroughFV())
					{
						newargs[idx++] = "-zoomUpFirst";
					}
					// For each file, -f and its path are always emitted, then the optional -fn and
					// -ss pairs, so each file's options stay together in header order.
					for (int i = 0; i < cntFiles; i++)
					{
						newargs[idx++] = "-f";
						newargs[idx++] = contents[i * 2 + 2];
						if (cntNames > 0)
						{
							newargs[idx++] = "-fn";
							newargs[idx++] = contents[i + cntFiles * 2 + 2];
						}
						if (cntSides > 0)
						{
							newargs[idx++] = "-ss";
							// Side codes map "1" to left and "2" to right. Any other value, or a
							// header too short to hold the index, falls back to left.
							int sideIndex = i + cntFiles * 3 + 2;
							if (contents.Count > sideIndex)
							{
								if (contents[sideIndex] == "1")
								{
									newargs[idx++] = "left";
								}
								else if (contents[sideIndex] == "2")
								{
									newargs[idx++] = "right";
								}
								else
								{
									newargs[idx++] = "left";
								}

							}
							else
							{
								newargs[idx++] = "left";
							}

						}
					}
					// Extra launch arguments from index 2 on are appended after all the generated
					// file options.
					for (int i = 0; i < (args.Length - 2); i++)
					{
						newargs[idx++] = args[i + 2];
					}
					// The rebuilt arguments go through the same DoArgs path as a normal launch,
					// and then ShowSpecialFiles runs.
					DoArgs(startSetup, newargs);
					ShowSpecialFiles();
				}
			}
		}

	}


}
