/*
 * Handles the settings dialog, the search entry points, file and directory filtering, and the
 * background file-listing worker for the main form. The settings handler copies dialog values into
 * startSetup, saves them with writeParam, then applies them again to the server list, the tree
 * nodes and the viewer. Directory and search results pass through FindAll predicates (isRightFile,
 * isContainKeyword), which read path fields that their callers set just before, and matching paths
 * are mapped from UNC form back to the drive form in upper case. Folder listing runs on a static
 * worker thread that polls funcName every 100 ms. SetFolderFiles and CancelThreadFunc cancel the
 * running fetch and wait until that worker is idle before arming the next one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management;
using System.Text;
using System.Threading;
using System.Security;
using System.Windows.Forms;
using CommonCollection;

using Net2 = System.Net;

using Microsoft.Win32;
using LeafThroughPlugIn;
using CServerAdministrateUsrAccount;
using CServerAdministrateUsrAccount.forms;
using ContentsViewer.MessageManager;
using SearchLTB;


using Keyboard = LeafThrough.INIFile;
using _ReceiveLogon = LeafThrough.Login.ReceiveLogon;
using WEBIDENTIFY;
using NotesAccess;
using IBMNotes;

using DXREADERAPILib;

using LeafThrough.DirectorySearch;
using WDSapi;

using com.lanmenia.deploy.ltws;
using com.lanmenia.deploy.ltws.Param;
using com.lanmenia.deploy.ltws.Service;

using ltdownloader;
using System.Data;     //CstwsClass2(共通部分)
using System.Data.SqlTypes;   //CstwsClass2(共通部分)
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;


namespace LeafThrough
{
	/// <summary>
	/// メインフォーム
	/// </summary>
	public partial class Form1 : Form, IPlugInHost
	{

        /// <summary>
        /// ２文字列の先頭から同一の文字列数を算出する
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int GetSameLength(string x, string y)
        {
            // The compare window is the shorter of the two lengths, so indexing x[i] and y[i]
            // below never runs past either string.
            int sameLength = 0;
            if (x.Length > y.Length) sameLength = y.Length;
            else sameLength = x.Length;

            // i is declared outside the loop because its final value, the first differing index or
            // the window length, is the raw shared-prefix length.
            int i = 0;
            for (; i < sameLength; i++)
            {
                if (x[i] != y[i]) break;
            }

            // Trailing digits are trimmed off the shared prefix, so a number in the middle of
            // being matched is not split. Example: "file123a" and "file124b" share "file12" (i =
            // 6); '2' and '1' are digits, so i falls to 4 and the result is 4 ("file").
            while(i > 0)
            {
                if (('0' <= x[i-1]) && (x[i-1] <= '9')) i--;
                else break;
            }

            // Returns 0 when either string is empty or the first characters differ, and also when
            // the whole shared prefix is digits.
            return (i);
        }

        /// <summary>
        /// DSXファイル単独保存時の確認メッセージの処理
        /// </summary>
        /// <param name="fileList"></param>
        /// <returns></returns>
        private bool AskSaveOriginalFile(List<string> fileList)
        {
            // Yes turns on embedding of the original file and may lead to a second question about
            // compression. No embeds nothing. Cancel aborts the save.
            DialogResult dlgRet;

            dlgRet = MessageBox.Show(rm.GetString("MS_EMBED_PREVIEW_DATA"), rm.GetString("MS_TITLE_SAVE_FAVORITE"),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (dlgRet == DialogResult.Yes)
            {
                // saveOriginalFileSw is a static switch on DSXContainer, so the answer stays in
                // force for later saves until it is set again.
                DSXContainer.saveOriginalFileSw = true;
                // The compression question is only asked when the getCompImageWhenSaveLTF setting
                // is on; otherwise Yes alone is enough to go on.
                if (startSetup.getCompImageWhenSaveLTF() == true)
                {
                    // The save goes on only if the compression question is not cancelled as well.
                    return AskCompressImageFile(fileList);
                }
                else
                    return true;
            }
            else if (dlgRet == DialogResult.No)
            {
                DSXContainer.saveOriginalFileSw = false;
                return true;
            }
            else if (dlgRet == DialogResult.Cancel)
            {
                // false tells the caller to stop the save.
                return false;
            }

            // Reached only for a result other than the three buttons; it is treated as going on
            // with the save.
            return true;
        }

        /// <summary>
        /// DSXファイルのイメージファイルの画像圧縮する
        /// </summary>
        /// <param name="fileList"></param>
        /// <returns></returns>
        private bool AskCompressImageFile(List<string> fileList)
        {
            // Stays true when no file in the list is an image, so the save goes on with
            // saveOriginalImageCompressSW unchanged.
            bool retBool = true;
            DialogResult dlgRet;

            try
            {
                // The question is asked at most once, at the first image-type file; the single
                // answer sets the static switch that applies to the whole container.
                foreach (string file in fileList)
                {
                    Preview.FileType fileType;

                    fileType = Preview.GetFileType(file);
                    // Both plain images and original images count as compressible; every other
                    // file type is passed over without a prompt.
                    if ((fileType == Preview.FileType.FT_Image) ||
                            (fileType == Preview.FileType.FT_OriginalImage))
                    {
                        dlgRet = MessageBox.Show(rm.GetString("MS_IMAGE_BY_JPEG"), rm.GetString("MS_TITLE_SAVE_FAVORITE"),
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        if (dlgRet == DialogResult.Yes)
                        {
                            // Yes means store the image data compressed as JPEG.
                            DSXContainer.saveOriginalImageCompressSW = true;
                        }
                        else if (dlgRet == DialogResult.No)
                        {
                            DSXContainer.saveOriginalImageCompressSW = false;
                        }
                        else
                        {
                            // Cancel stops the scan and makes the caller abandon the save.
                            retBool = false;
                            break;
                        }
                        // After a Yes or No answer the loop ends, because the static switch
                        // already covers every remaining image.
                        retBool = true;
                        break;
                    }
                }
            }
            catch
            {
                // Any exception, for example from GetFileType or a resource lookup, is reported as
                // a cancelled save.
                retBool = false;
            }

            return retBool;
        }

        /// <summary>
        /// 環境設定画面 呼出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Menu entry for the settings screen; all work is done in setteingStart.
            setteingStart();
        }

        /// <summary>
        /// 環境設定画面を立ち上げる
        /// </summary>
        private void setteingStart()
        {
            List<string> list;

            // A new dialog is built each time and kept in DialogObj, because
            // applyNewSettingToLTServersList reads its mNewSettingLTServersList after the dialog
            // has closed.
            DialogObj = new Form1SettingDialog(startSetup, fastMultiViewerControl1, rm);

            if (startSetup.getIsEnableWebDAV())
            {
                // The WebDAV controls are only switched on when the saved setting already enables
                // WebDAV.
                DialogObj.MakeWebDAVEnable();
            }

            // The server reserve limit is a text value in GB; it is multiplied by 1000 further
            // down to get MB.
            DialogObj.textBox1.Text = startSetup.getServerReserveLimit();

            if (mUserSettingPreviewServersList != null && mUserSettingPreviewServersList.Count > 0)
            {
                // Fills the list box with the names of the known preview servers so that the user
                // edits the current list.
                foreach (LTServer server in mUserSettingPreviewServersList)
                {
                    DialogObj.PreviewServerListbox.Items.Add(server.mLTServerName);
                }
            }

            // For the boot types started from LTB, LTWEB, intranet or SEARCHLTB, groupBox4 is
            // locked; only STANDALONE and unlisted boot types leave it enabled.
            switch (bootType)
            {
                case StartSetup.StartSetupParam.BootType.FROMLTB:
                case StartSetup.StartSetupParam.BootType.FROMLTWEB:
                case StartSetup.StartSetupParam.BootType.FROMINTRANET:
                case StartSetup.StartSetupParam.BootType.SEARCHLTB:
                    DialogObj.groupBox4.Enabled = false;
                    break;
                case StartSetup.StartSetupParam.BootType.STANDALONE:
                    break;
                default:
                    break;
            }

            // Modal; nothing below runs until the dialog closes, and all of it is skipped unless
            // the user pressed OK.
            DialogObj.ShowDialog();

            if (DialogObj.DialogResult == DialogResult.OK)
            {
                startSetup.setServerReserveLimit(DialogObj.textBox1.Text);
                startSetup.setCashCleanupAliveFlag(DialogObj.checkBox1.Checked);

                startSetup.setIsEnableWebDAV(DialogObj.checkBox2.Checked);
                startSetup.setIsVisibleNotSupportedFile(DialogObj.checkBox4.Checked);
                // GUI effect mode is stored as the text "1" when checkBox5 is checked and "0"
                // otherwise.
                int iSel = 0;
                if (DialogObj.checkBox5.Checked == true)
                {
                    iSel = 1;
                }
                startSetup.setGuiEffectMode(Convert.ToString(iSel));

                decimal d = DialogObj.numericUpDown1.Value;
                // The numeric value is truncated, not rounded, before it is stored: 12.7 becomes
                // 12.
                startSetup.setDisplayIconMaxNum(Convert.ToInt32(Decimal.Floor(d).ToString()));

                startSetup.setIsRenameAndMove(DialogObj.checkBox6.Checked);
                startSetup.setIsEnableOutlook(DialogObj.checkBox7.Checked);

                // A non-empty UNC result means the chosen folder is on the network; such a path is
                // rejected with a message and the previous preview folder setting stays.
                string s = Preview.GetUNCPath(DialogObj.textBox2.Text);
                if (s.Length > 0)
                {
                    MessageBox.Show(rm.GetString("CAN_NOT_SET_NETWORK_PREVIEW_FOLDER"), "LeafThrough Error", MessageBoxButtons.OK, MessageBoxIcon.Error);  //ネットワーク上のフォルダはプレビュの保存先に指定できません
                }
                else
                {
                    startSetup.setPreviewFolderPath(DialogObj.textBox2.Text);
                }

                // This check runs on the text box value whether or not the path was accepted
                // above.
                if (!String.IsNullOrEmpty(DialogObj.textBox2.Text))
                {
                    // When the folder holds no file whose name contains "&&", a "Folder"
                    // subdirectory is created in it; a failure to create it is ignored.
                    string[] files = System.IO.Directory.GetFiles(DialogObj.textBox2.Text, "*&&*");
                    if (files.Length < 1)
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(DialogObj.textBox2.Text + @"\" + "Folder");
                        }
                        catch
                        {
                        }
                    }
                }
                startSetup.setSyncScrollSW(DialogObj.checkBox9.Checked);

                // The shared list is cleared and then filled again from the list box, so entries
                // the user removed disappear from the saved list.
                mPreviewServerListBoxitems.Clear();
                foreach (String itemStr in DialogObj.PreviewServerListbox.Items)
                {
                    mPreviewServerListBoxitems.Add(itemStr);
                }
                startSetup.setPreviewServerList(mPreviewServerListBoxitems);

                // writeParam saves the settings before SetUpParamsFromStartSetupParams reads them
                // back into the form's working fields; the calls after it depend on those fields
                // and on DialogObj's server changes.
                startSetup.writeParam();
                SetUpParamsFromStartSetupParams();
                applyNewSettingToLTServersList();
                // After adds and deletes have been applied, only the servers marked as connectable
                // are given to the viewer.
                list = getConnectableLTServers();
                fastMultiViewerControl1.SetPreivewServerList(list);

                // The Outlook, Notes and WebDAV tree nodes are drawn or removed to match the new
                // flags, so turning a source off takes it out of the tree at once.
                if (startSetup.getIsEnableOutlook())
                {
                    DrawOutlookNode();
                }
                else
                {
                    RemoveOutlookNode();    // ツリービューから削除
                }

                if (startSetup.getIsEnableNotes())
                {
                    DrawNotesNode();
                }
                else
                {
                    RemoveNotesNode();    // ツリービューから削除
                }

                // WEBDAVチェックボックスが変更されていた場合は後処理
                if (startSetup.getIsEnableWebDAV() == true)
                {
                    DrawWebDAVServerNode();
                }
                else
                {
                    RemoveWebDAVServerNode();
                }

                // Cleanup is only active when both the cache-cleanup flag and WebDAV are on (see
                // IsEnableCleanUpWebPreviewCache). The GB text is turned into MB: "2" becomes
                // 2000.
                fastMultiViewerControl1.SetCleanupParam(IsEnableCleanUpWebPreviewCache(), Convert.ToInt32(Convert.ToDouble(DialogObj.textBox1.Text) * 1000));

                // 背景色が変更されていたら保存して再表示する
                UInt32 iNewColor = (UInt32)DialogObj.button_BkgndColor.BackColor.ToArgb();
                // Colors are compared as 32-bit ARGB values; only a real change is saved and
                // triggers a redraw.
                if (iNewColor != FastMultiViewerControl.BkgndColor)
                {
                    // Saved as eight hex digits, for example opaque white as FFFFFFFF.
                    startSetup.setBkgndColor(String.Format("{0:X8}", iNewColor));
                    FastMultiViewerControl.BkgndColor = iNewColor;

                    // Called with null sender and args only to refresh the view with the new
                    // background color.
                    Update_Menu_Click(null, null);
                }
            }
        }

        /// <summary>
        /// ユーザアカウント管理画面 呼出 & サーバー管理 等
        /// メニュー＞ユーザアカウント管理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Runs the account registration wizard; if it reports a change, the form is flagged to
            // rebuild its tree view and the wizard's flag is cleared.
            CServerAdministrateUsrAccount.CServerAdministrateUsrAccount mUsrAccount
                = new CServerAdministrateUsrAccount.CServerAdministrateUsrAccount();
            mUsrAccount.StartRegisterWizard();
            if (mUsrAccount.UpdateFlag)
            {
                // mUpdateTreeviewFlag is only set here; the tree refresh that uses it happens
                // elsewhere.
                mUpdateTreeviewFlag = true;
                mUsrAccount.UpdateFlag = false;
            }
        }

        /// <summary>
        /// 環境設定画面で入力した内容をLTServersListに反映する
        /// </summary>
        private void applyNewSettingToLTServersList()
        {
            string serverName;
            string message;
            LTServer ltServer;
            bool isConnectable;

            try
            {
                // Each entry is a pending add or remove that the user made in the settings dialog;
                // with no entries nothing changes.
                if (DialogObj.mNewSettingLTServersList != null && DialogObj.mNewSettingLTServersList.Count > 0)
                {
                    foreach (Form1SettingDialog.NewSettingLTServer newServer in DialogObj.mNewSettingLTServersList)
                    {
                        serverName = newServer.mServerName;
                        message = null;
                        // An existing server object is reused when known; otherwise one is created
                        // and added to the list, also for a removal, so that the removal below
                        // always has an object to delete.
                        ltServer = getAlreadyLTServerFromList(serverName);

                        if (ltServer == null)
                        {
                            ltServer = new LTServer(serverName);
                            mUserSettingPreviewServersList.Add(ltServer);
                        }

                        // 接続や削除に失敗したサーバはその旨を伝え、残りのサーバを続ける
                        try
                        {
                            // With connection checking on, an add is confirmed by a connect
                            // request and its result is stored in mIsEnableToConnect; a remove
                            // sends a disconnect request (false) only to servers marked
                            // connectable and then removes the entry.
                            if (CONNECT_CHECK_TO_LTSERVER)
                            {
                                if (newServer.mIsAdd)
                                {
                                    isConnectable = mRequestToServer.requestToConnectToLTServer(ltServer.mLTServerName, true, ref message);
                                    ltServer.mIsEnableToConnect = isConnectable;
                                    if (!isConnectable)
                                    {
                                        System.Windows.Forms.MessageBox.Show("LTサーバ " + serverName + " に接続出来ませんでした");
                                    }
                                }
                                else
                                {
                                    if (ltServer.mIsEnableToConnect)
                                    {
                                        mRequestToServer.requestToConnectToLTServer(ltServer.mLTServerName, false, ref message);
                                    }
                                    delLTServerFromList(ltServer);
                                }
                            }
                            else
                            {
                                // Without connection checking, added servers stay in the list with
                                // their default connectability and only removals are applied.
                                if (!newServer.mIsAdd)
                                {
                                    delLTServerFromList(ltServer);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show("LTサーバ " + serverName + ": " + ex.Message);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void ShowSearchedFiles(string inNetWorkDrive)
        {
        }

        /// <summary>
        /// DirectorySearchLog処理に渡された情報を基に選択基準外ファイルを絞込み、
        /// 正規にフィルタを通過したファイルを呼び元に返す
        /// </summary>
        /// <param name="inFiles">対象となっている全ファイル</param>
        /// <returns>正規にフィルタを通過したファイル(無い場合は空の配列)</returns>
        private List<string> extractRightFilesFromWDSResult(List<string> inFiles, string inNetworkDir)
        {
            // When either argument is null, null is returned, not an empty list.
            List<string> rightFiles = null;

            if ((inFiles == null) || (inNetworkDir == null)) return (rightFiles);

            // These fields are read by isRightFile during FindAll, so they must be set before the
            // predicate runs.
            _networkDir = inNetworkDir;
            _uncPath = Preview.GetUNCPath(_networkDir);

            List<string> checkedFileList = new List<string>();
            Predicate<string> aPredicate = new Predicate<string>(isRightFile);

            // Each path is kept only if isRightFile accepts it; see that method for the order of
            // checks.
            checkedFileList = inFiles.FindAll(aPredicate);

            rightFiles = new List<string>();

            if ((checkedFileList != null) && (checkedFileList.Count > 0))
            {
                string rightFilePath;

                foreach (string checkedFilePath in checkedFileList)
                {
                    // The whole path is upper-cased and the UNC prefix is replaced by the network
                    // directory. For example, with _uncPath "\\srv\share" and _networkDir "Z:",
                    // "\\srv\share\a.txt" becomes "Z:\A.TXT".
                    rightFilePath = checkedFilePath.ToUpper().Replace(_uncPath.ToUpper(), _networkDir.ToUpper());
                    rightFiles.Add(rightFilePath);
                }
            }

            return (rightFiles);
        }

        /// <summary>
        /// ファイルフィルタ
        /// </summary>
        /// <param name="inUncFilePath">調査対象ファイル</param>
        /// <returns>正規なファイルならば true、不正なものならば false</returns>
        public bool isRightFile(string inUncFilePath)
        {
            // The checks run from cheapest to most costly and each one only runs while the file is
            // still accepted: exists as a file, opens for read, lies under _uncPath, is supported
            // or unsupported files are shown, is not a preview file, and has preview data when the
            // viewer shows only previewed files.
            bool rightFile = true;

            // 同名ディレクトリがファイルとして認識され、誤結果になる場合があるので先ず制御する
            if( ! System.IO.File.Exists( inUncFilePath)) rightFile = false;   // ディレクトリ

            if (rightFile)
            {
                // 取得したファイルが有効なファイル（サブフォルダも含む）
                if (!isReadOKFile(inUncFilePath)) rightFile = false;  // Open 関数での例外発生でエラーファイル
            }

            if (rightFile)
            {
                rightFile = false;
                // The prefix test is case-insensitive, and the next test demands a separator at
                // the boundary, so with _uncPath "\\srv\share" a file "\\srv\share2\a.txt" is
                // rejected.
                if (inUncFilePath.ToUpper().StartsWith(_uncPath.ToUpper()))
                {
                    if (_uncPath.EndsWith("\\") || inUncFilePath[_uncPath.Length] == '\\')   // "\"終了でなければファイル名が一致しない
                    {
                        rightFile = true;
                    }
                }
            }

            if (rightFile == true)
            {
                // Unsupported formats are dropped unless the user setting asks to show them.
                if ((Preview.IsSupportedFile(inUncFilePath) == false) && (startSetup.getIsVisibleNotSupportedFile() == false))
                {
                    rightFile = false;
                }
            }

            // Files that the viewer itself reports as preview files are left out of the results.
            if ((rightFile == true) && (threadForm1.fastMultiViewerControl1.IsPreviewFiles(inUncFilePath) == true))
            {
                rightFile = false;
            }

            if ((rightFile == true) && (threadForm1.fastMultiViewerControl1.ShowPreviewFilesOnlySW == true))
            {
                //プレビュ有無のチェック
                string convertedPath;
                // Preview data is looked up by the drive-form path, mapped the same way as in
                // extractRightFilesFromWDSResult.
                convertedPath = inUncFilePath.ToUpper().Replace(_uncPath.ToUpper(), _networkDir.ToUpper());
                Preview previewData = new Preview(convertedPath);
                if (previewData.ExistPreview(Preview.PreviewFileType.PFT_Data) == false)
                {
                    rightFile = false;
                }
            }

            return (rightFile);
        }

        /// <summary>
        /// ファイルが読み取り可能かを調べる
        /// ※アクセス権限が無い場合は System.UnauthorizedAccessException が発生する
        /// </summary>
        /// <param name="inFilePath"></param>
        /// <returns></returns>
        private bool isReadOKFile(string inFilePath)
        {
            // Returns true for a file that does not exist and for most I/O failures; only
            // UnauthorizedAccessException and SecurityException give false.
            FileStream fs = null;
            bool rc = true;

            if (System.IO.File.Exists(inFilePath))
            {
                try
                {
                    // Read access with FileShare.Read; the stream is closed at once because only
                    // the open is being tested.
                    fs = new FileStream(inFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    fs.Close();
                }
                catch (System.UnauthorizedAccessException )
                {
                    rc = false;
                }
                catch (System.Security.SecurityException )
                {
                    rc = false;
                }
                catch (System.Exception )
                {
                }
            }

            return (rc);
        }

        /// <summary>
        /// 前頁へ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonSearchBack_Click(object sender, EventArgs e)
        {
            // Moves the search result display one page back; FlipToSearchedPage does the work.
            FlipToSearchedPage(FlipToSearchedPageEnum.Prev);
        }

        /// <summary>
        /// 次頁へ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonSearchNext_Click(object sender, EventArgs e)
        {
            // Moves the search result display one page forward.
            FlipToSearchedPage(FlipToSearchedPageEnum.Next);
        }


        /// <summary>
        ///  Enterキーで検索を実行する(検索文字列)
        /// </summary>
        private void toolStripTextBoxSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key; Handled stops the text box from taking the key any further
            // after the search has started.
            if (e.KeyChar == '\r')
            {
                toolStripButtonSearch_Click(sender, e);
                e.Handled = true;
            }
        }

        private void toolStripButtonSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // ブートタイプがLTB BOX のときは特別扱い
                if (bootType == StartSetup.StartSetupParam.BootType.SEARCHLTB)
                {
                    SearchLTB();
                    return;
                }

                // The search dialog is placed at the form's right edge, level with its top.
                mSearchByKeyword.showSearchDialog(this.Location.X + this.Width, this.Location.Y);


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, rm.GetString("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SearchLTB()
        {
            try
            {
                // The highlight text is set first, because both redraw paths below read it from
                // fastMultiViewerControl1.
                SetHighLightingText(toolStripTextBoxSearch.Text);

                // ZOOM表示中なら ZOOM 対象 1件について、ハイライト対象文字列が反映されたオブジェクトで再表示する
                DSXObject zoomObj = fastMultiViewerControl1.getZoomObject();
                // In zoom view only the zoomed object is redrawn; its static HighLightingText is
                // copied from the control before the page flip and the redraw to memory.
                if (zoomObj != null)
                {
                    DSXObject.HighLightingText = fastMultiViewerControl1.HighLightingText;

                    FlipToSearchedPage(FlipToSearchedPageEnum.AnyWhere);

                    fastMultiViewerControl1.DrawObjectsToMemory(true);

                    return;
                }

                // ZOOM表示でなければ、表示中のオブジェクトを検索文字列付きで再表示させる
                List<DSXObject> objList = fastMultiViewerControl1.ObjectList;
                List<DisplayFile> files = new List<DisplayFile>();
                foreach (DSXObject obj in objList)
                {
                    DisplayFile file = new DisplayFile(obj.Target, 1, obj.DisplayName);
                    files.Add(file);
                }
                SetFilesToViewer(files, false, false, false, toolStripTextBoxSearch.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// テキストボックスの文字列が変更されたら、フラグを立てる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripTextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // Only records that the search text changed; the flag is read and reset elsewhere.
            textChangedEvent = true;
        }

        #region スレッドで呼び出されている関数たち

        /*****スレッド立てる部分****/

        public static string LastSetFolderFiles
        {
            get
            {
                // Backed by the static sLastSetFolderFiles; the worker thread reads this to decide
                // which source to list.
                return sLastSetFolderFiles;
            }
            set
            {
                sLastSetFolderFiles = value;
                // The value is also copied to FastMultiViewerControl.lastSetFolderFiles so that
                // the control sees the same current folder.
                FastMultiViewerControl.lastSetFolderFiles = sLastSetFolderFiles;
            }
        }

        /// <summary>
        /// Static worker loop. It sleeps in 100 ms steps while funcName is Null or Waiting, handles
        /// a SetFolderFiles request, and sets funcName back to Null when done, which is what
        /// CancelThreadFunc waits for.
        /// </summary>
        private static void ThreadDoFastMultiViewerControlFunc()
        {
            try
            {
                while (true)
                {
                    //Wait 
                    while ((funcName == ThreadFuncName.Null) || (funcName == ThreadFuncName.Waiting))
                        Thread.Sleep(100);
                    // Only SetFolderFiles is handled; any other request value goes straight to the
                    // reset below.
                    if (funcName == ThreadFuncName.SetFolderFiles)
                    {
                        // The inner catch swallows errors from one request, so funcName is still
                        // reset and the loop keeps serving; an exception outside it is logged and
                        // ends the thread.
                        try
                        {
                            List<string> files = new List<string>();

                            //WebDAV
                            if (LastSetFolderFiles.StartsWith(TopNodeName))
                            {
                                // Below the top node, cleanup is tied to the selected account's
                                // server URI; ConvertGbtoMb turns the GB limit into MB.
                                if (NowSelectedNode.FullPath != TopNodeName)
                                {
                                    threadForm1.fastMultiViewerControl1.SetCleanupParam(IsEnableCleanUpWebPreviewCache(), ConvertGbtoMb(startSetup.getServerReserveLimit()), ((CServerAdministrateUsrAccount.CServerUsrAccount)NowSelectedNode.Tag).getServerUri());
                                }
                                // With subfolders on, the top node is still listed without
                                // recursion; other nodes recurse according to showSubFolderSW.
                                if ((threadForm1.showSubFolderSW == true) && NowSelectedNode.FullPath == TopNodeName)
                                    files = getServerFiles(NowSelectedNode, false, false);
                                else
                                    files = getServerFiles(NowSelectedNode, false, threadForm1.showSubFolderSW);
                                // In preview-only mode, WebDAV files are kept only when a
                                // thumbnail preview exists (local files are checked for data
                                // previews in isRightFile instead).
                                if (threadForm1.fastMultiViewerControl1.ShowPreviewFilesOnlySW == true)
                                {
                                    List<string> correctFiles = new List<string>();
                                    foreach (string file in files)
                                    {
                                        WebDAVPreview previewData = new WebDAVPreview(file);
                                        if (previewData.ExistPreview(Preview.PreviewFileType.PFT_Thumbnail) == true)
                                        {
                                            correctFiles.Add(file);
                                        }
                                    }

                                    files = correctFiles;
                                }

                                if ((files != null) && (files.Count != 0))
                                {
                                    // The cancel flag is cleared and pending preview creation is
                                    // stopped before the new list replaces the view.
                                    cancelGetServerFilesFlag = false;
                                    threadForm1.fastMultiViewerControl1.CancelCreatePreview();

                                    if ((files != null) && (files.Count != 0))
                                    {
                                        SetFilesToViewer(files, true, false, null);
                                    }
                                }
                            }
                            else if (LastSetFolderFiles.StartsWith("Outlook\\"))
                            {
                                //Outlook
                            }
                            else if (LastSetFolderFiles.StartsWith("Notes"))
                            {
                                //Notes
                                string notesPath = (string)NowSelectedNode.Tag;
                                // A Notes node without a string Tag gets its Notes path from the
                                // tree path.
                                if (notesPath == null)
                                {
                                    notesPath = threadForm1.ConvertToNotesPath(LastSetFolderFiles);
                                }
                                // The viewer is first given the still empty list with the add flag
                                // on; GetNotesDocuments then passes each document to
                                // AddFileToViewer, so results show up as they are found.
                                SetFilesToViewer(files, createPreviewFlag, true, null);
                                threadForm1.fastMultiViewerControl1.GetNotesDocuments(files, notesPath, threadForm1.showSubFolderSW, maxFiles, AddFileToViewer);
                            }
                            else
                            {
                                threadForm1.fastMultiViewerControl1.SetCleanupParam(IsEnableCleanUpWebPreviewCache(), ConvertGbtoMb(startSetup.getServerReserveLimit()), "");
                                // Without subfolders the listing is collected with no callback and
                                // then shown at once as a whole.
                                if (threadForm1.showSubFolderSW == false)
                                {
                                    // ローカルPC or 共有フォルダ
                                    threadForm1.fastMultiViewerControl1.GetFolderFiles(files, LastSetFolderFiles, threadForm1.showSubFolderSW, maxFiles, null);
                                    SetFilesToViewer(files, createPreviewFlag, false, null);
                                }
                                // ローカルPC or 共有フォルダ（サブフォルダを含む）
                                else
                                {
                                    // With subfolders the view is started empty and filled file by
                                    // file through AddFileToViewer while the recursive listing
                                    // runs.
                                    SetFilesToViewer(files, createPreviewFlag, true, null);
                                    threadForm1.fastMultiViewerControl1.GetFolderFiles(files, LastSetFolderFiles, threadForm1.showSubFolderSW, maxFiles, AddFileToViewer);
                                }
                            }

                            // Reaching maxFiles means the listing may have been cut off, so a
                            // limit message with the count is queued in showMessage.
                            if (maxFiles <= files.Count)
                            {
                                threadForm1.showMessage = rm.GetString("MESSAGE_FILE_COUNT_LIMIT") + "  ( " + maxFiles + "files )";
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    // Back to idle; the loop waits again for the next request.
                    funcName = ThreadFuncName.Null;
                }
            }
            catch (Exception ex)
            {
                CSystemLogger.WriteLog(CSystemLogger.loggingTag.WARN, "ThreadDoFastMultiViewerControlFunc ", ex.Message);
            }
        }

        /// <summary>
        /// ウェブプレビューキャッシュ状態を返す関数
        /// </summary>
        /// <returns></returns>
        private static bool IsEnableCleanUpWebPreviewCache()
        {
            // True only when the cache-cleanup flag and WebDAV support are both on.
            if (startSetup.getCashCleanupAliveFlag() && startSetup.getIsEnableWebDAV())
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// GB単位の数値文字列をMB単位の整数値に変換する
        /// </summary>
        /// <param name="Gb"></param>
        /// <returns></returns>
        private static int ConvertGbtoMb(string Gb)
        {
            double Mb = Convert.ToDouble(Gb) * 1000.0;

            return (Convert.ToInt32(Mb));
        }

        private void CancelThreadFunc()
        {
            // Stops the folder listing, clears the viewer, and then blocks until the worker has
            // finished its current SetFolderFiles pass and reset funcName.
            this.fastMultiViewerControl1.CancelGetFolderFiles();
            this.fastMultiViewerControl1.SetFiles(null, false, false);
            while (funcName == ThreadFuncName.SetFolderFiles)
                Thread.Sleep(100);
        }

        /// <summary>
        /// Prepares a new folder request: clears the result label, records the path, cancels the
        /// running work, and leaves funcName at Waiting, which the worker still treats as idle.
        /// </summary>
        private void SetFolderFiles(string strPath)
        {
            toolStripLabelSearchResult.Text = "";
            LastSetFolderFiles = strPath;

            // For http paths cancelGetServerFilesFlag is raised so that a running server listing
            // stops; the worker clears it again before showing new server files.
            if ((strPath != null) && strPath.StartsWith("http"))
            {
                //httpフォルダが選択されていた時
                cancelGetServerFilesFlag = true;
            }

            // The cancel must finish before funcName is changed, otherwise the worker's reset to
            // Null could overwrite the new state.
            CancelThreadFunc();
            funcName = ThreadFuncName.Waiting;
        }

        private string getSearchPlace()
        {
            string strSearchPlace = null;

            return strSearchPlace;
        }

        /// <summary>
        /// ディレクトリ検索
        /// 検索対象となる全ローカルドライブ
        /// </summary>
        /// <param name="inDirs"></param>
        /// <returns></returns>
        private List<string> extractContainedKeywordDir(List<string> inDirs)
        {
            List<string> dir = null;

            // With no search drive set there is nothing to filter against, so null is returned.
            if (_dir_search_Drive == null) return (null);

            // グローバル設定
            _dir_search_Drive_uncPath = Preview.GetUNCPath(this._dir_search_Drive);

            if (inDirs != null)
            {
                Predicate<string> aPredicate = new Predicate<string>(isContainKeyword);
                // Keeps only directories whose own name matches the keyword; see isContainKeyword.
                dir = inDirs.FindAll(aPredicate);
            }

            // これに続く処理は「ディレクトリ構造」の取り込みのみ なので、以下の実施をパスする
            if (_dir_search_Drive == DIRSEARCH_LOCAL) return (dir);

            // 以下のケースは、今回のキーワード検索で使う「ディレクトリ構造」の取り込み 対象
            List<string> rightDirectoryInfos = new List<string>();
            if ((dir != null) && (dir.Count > 0))
            {
                string rightDirectoryInfo;

                foreach (string directoryInfo in dir)
                {
                    rightDirectoryInfo = directoryInfo.ToUpper().Replace(_dir_search_Drive_uncPath.ToUpper(), _dir_search_Drive.ToUpper());
                    rightDirectoryInfos.Add(rightDirectoryInfo);
                }
            }

            return (rightDirectoryInfos);
        }

        /// <summary>
        /// ディレクトリ名がキーワードを包含するかを調べます。
        /// </summary>
        /// <param name="inDirPath"></param>
        /// <returns></returns>
        public bool isContainKeyword(string inDirPath)
        {
            bool contain = true;
            string targetPath = null;

            try
            {
                // 処理削減的検討
                if (_dir_search_Drive == DIRSEARCH_LOCAL)
                {
                    // Local results may start with "file:"; those five characters are removed so
                    // that the rest can be checked as a normal path.
                    if (inDirPath.StartsWith("file:")) targetPath = inDirPath.Substring(5);
                    else targetPath = inDirPath;    // イレギュラーだが検査可能
                }
                else
                {
                    contain = false;

                    // 前方一致条件で calc しないと選択ドライブ配下以外のディレクトリが選択される
                    if (inDirPath.ToUpper().StartsWith(_dir_search_Drive_uncPath.ToUpper()))
                    {
                        // 末尾が区切外れ文字へのキーワードによる命中を防止
                        if (_dir_search_Drive_uncPath.EndsWith("\\") || inDirPath[_dir_search_Drive_uncPath.Length] == '\\')
                        {
                            targetPath = inDirPath;
                            contain = true;
                        }
                    }
                }

                // If the prefix test failed, targetPath is still null, this constructor throws,
                // and the catch returns false.
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(targetPath);

                if (contain == true && dirInfo.Exists)
                {
                    // With a '*', the keyword parts must appear in the directory name in the given
                    // order, each searched after the end of the previous match. Example: "AB*CD"
                    // matches "XABYCDZ" ("AB" at 1 leaves "YCDZ", then "CD" is found) but not
                    // "XCDAB" (after "AB" nothing is left to hold "CD").
                    if (_dir_search_Keyword.Contains("*"))
                    {
                        // ワイルドカードキーワードの場合
                        string tKey = _dir_search_Keyword.ToUpper();
                        string[] keysplace = tKey.Split('*');  // '*'対応
                        string tName = dirInfo.Name.ToUpper();
                        int pickUp;

                        foreach (string key in keysplace)
                        {
                            // Empty parts from a leading, trailing or doubled '*' are skipped, so
                            // "*AB*" behaves like "AB".
                            if (key != null && key.Length > 0)
                            {
                                if (tName.Contains(key))
                                {
                                    pickUp = tName.IndexOf(key);
                                    tName = tName.Substring(pickUp + key.Length);
                                }
                                else
                                {
                                    contain = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // ワイルドカードキーワードではない場合
                        if (!dirInfo.Name.ToUpper().Contains(_dir_search_Keyword.ToUpper()))
                        {
                            contain = false;
                        }
                    }
                }
                else
                {
                    contain = false;
                }
            }
            catch
            {
                // Any exception, such as a bad path, counts as no match.
                contain = false;
            }

            return contain;
        }

        /// <summary>
        /// キーワード検索 & 処理
        /// 検索結果、取得件数ログ出力処理
        /// </summary>
        /// <param name="inDirs">検索結果ディレクトリ配列</param>
        /// <param name="inDirSearchLog">ログ出力管理ファイル</param>
        private void writeSearchLog(List<string> inDirs, DirectorySearchLog inDirSearchLog)
        {
            System.IO.StreamWriter sw = null;
            string outFilePath = null;
            System.IO.DirectoryInfo outDirectory = null;

            try
            {
                // The log folder is created when missing.
                outDirectory = new System.IO.DirectoryInfo(mDirSearchLogDirPath);
                if (outDirectory != null)
                {
                    if (!outDirectory.Exists) outDirectory.Create();       // ディレクトリが無ければ作る
                }
                else
                {
                    return;
                }

                outFilePath = mDirSearchLogDirPath + @"\" + inDirSearchLog.mLogFileName;
                // An existing log is deleted so each search writes a new file, one path per line.
                if (System.IO.File.Exists(outFilePath)) System.IO.File.Delete(outFilePath);     // ファイルが有れば消して作り直す

                // Shift_JIS is used here and in readSearchLog; both sides must use the same
                // encoding, or non-ASCII paths will not read back correctly.
                sw = new System.IO.StreamWriter(new System.IO.FileStream(outFilePath, System.IO.FileMode.Create), System.Text.Encoding.GetEncoding("Shift_JIS"));

                if ((inDirs != null) && (inDirs.Count > 0))
                {
                    foreach (string checkedFilePath in inDirs)
                    {
                        sw.WriteLine(checkedFilePath);
                    }
                }

                sw.Close();
            }
            catch
            {
                if (sw != null) sw.Close();
            }
        }

        /// <summary>
        /// キーワード検索 & 処理
        /// 検索結果、テキストファイル読込処理
        /// </summary>
        /// <param name="inDirSearchLog">ログ出力管理ファイル</param>
        /// <returns></returns>
        private List<string> readSearchLog(DirectorySearchLog inDirSearchLog)
        {
            List<string> getFiles = null;
            string filePath = null;
            System.IO.StreamReader streamReader = null;
            string readLine = null;

            try
            {
                // Reads the same file name that writeSearchLog builds from mDirSearchLogDirPath
                // and mLogFileName.
                filePath = mDirSearchLogDirPath + @"\" + inDirSearchLog.mLogFileName;
                streamReader = new System.IO.StreamReader(filePath, System.Text.Encoding.GetEncoding("Shift_JIS"));

                // Returns null when the file cannot be opened; when a read fails partway, the
                // lines read up to then are returned.
                getFiles = new List<string>();
                //一行ずつ読み込む
                while (streamReader.Peek() != -1)
                {
                    readLine = streamReader.ReadLine();
                    getFiles.Add(readLine);
                }
                streamReader.Close();
            }
            catch
            {
                if (streamReader != null) streamReader.Close();
            }

            return (getFiles);
        }


        /// <summary>
        /// 検索結果ファイルパスリスト を　画面に表示
        /// </summary>
        /// <param name="inResults"></param>
        /// <param name="createPreviewSW"></param>
        /// <param name="addFileFlag"></param>
        public static void SetSearchResultFilesToViewer(List<string> inResults, bool createPreviewSW, bool addFileFlag, string searchKeyword)
        {
            // 検索時ハイライトするキーワードをクリア
            SetHighLightingText(null);

            if (inResults != null)
            {
                // 検索時ハイライトするキーワード設定
                SetHighLightingText(searchKeyword);

                // Results beyond maxFiles are cut off. Example: with maxFiles 500 and 620 results,
                // the first 500 are shown and the limit message below is set.
                if (inResults.Count > maxFiles)
                {
                    //表示件数の上限までに絞り込む
                    List<string> partFileList = new List<string>(maxFiles);
                    partFileList = inResults.GetRange(0, maxFiles);
                    // Both calls pass the static createPreviewFlag on; the createPreviewSW and
                    // addFileFlag parameters are not read in this method.
                    SetFilesToViewer(partFileList, createPreviewFlag, false, searchKeyword);
                }
                else
                {
                    SetFilesToViewer(inResults, createPreviewFlag, false, searchKeyword);
                }

                if (inResults.Count > maxFiles)
                {
                    //表示件数を超えている場合に、その旨を通知
                    threadForm1.showMessage = rm.GetString("MESSAGE_FILE_COUNT_LIMIT") + "  ( " + maxFiles + "files )";
                }
            }
        }

        private bool IsVista()
        {
            try
            {
                // True only when the IsVistaControlEnable switch is on and startSetup reports
                // Vista; any exception gives false.
                if (IsVistaControlEnable && startSetup.IsVISTA()) return (true);
            }
            catch (Exception)
            {       // 対象外
            }

            return (false);
        }

        /// <summary>
        /// サムネイル表示部分で右クリックした時のコンテキストメニュー制御開始地点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rightClickContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // Plug-ins are loaded and every menu item is reset before the checks below switch
                // items on and off; the checks run in this order and later ones may override
                // earlier ones.
                LoadPlugins();
                MakeAllMenuInitialize();

                // リストビューのコンテキストメニュー処理部
                if (mNowDispSelect == DispSelect.ListViewer)
                {
                    if (listViewerControl1.GetSelectedObject() != "")
                    {
                        fastMultiViewerControl1.setSelectedObject(new DSXObject(listViewerControl1.GetSelectedObject(), null, null));
                    }
                    else
                    {
                        fastMultiViewerControl1.setSelectedObject(null);
                    }
                }

                if (fastMultiViewerControl1.getSelectedObject() != null)
                {
                    // Print is enabled only when the selected object reports that it can be
                    // printed.
                    Print_Menu.Enabled = fastMultiViewerControl1.getSelectedObject().IsPrintable();
                }

                Loupe_Menu.Checked = fastMultiViewerControl1.getIsLoupeSW();
                // The loupe is disabled in zoom view, and the zoom menu and zoom navigator are
                // only usable there.
                if (fastMultiViewerControl1.getZoomObject() != null)
                {
                    Loupe_Menu.Enabled = false;
                }

                if (fastMultiViewerControl1.getZoomObject() != null)
                {
                    Zoom_Menu.Visible = true;
                }
                else
                {
                    Zoom_Menu.Visible = false;
                }

                ZoomNavi_Menu.Checked = fastMultiViewerControl1.getIsZoomNaviSW();
                if (fastMultiViewerControl1.getZoomObject() == null)
                {
                    ZoomNavi_Menu.Enabled = false;
                }

                // Copy is left as initialized for web or WebDAV selections; Outlook items can
                // always be copied, other items only while they exist.
                if ((fastMultiViewerControl1.getSelectedObject() != null) && (IsWebDAVFolderSelected() == false) && (IsWebFileSelected() == false))
                {
                    if ((fastMultiViewerControl1.getSelectedObject().Target) != null && (fastMultiViewerControl1.getSelectedObject().Target.StartsWith("Outlook")))
                    {
                        Copy_Menu.Enabled = true;
                    }
                    else
                    {
                        Copy_Menu.Enabled = fastMultiViewerControl1.getSelectedObject().IsExist();
                    }
                }

                // Paste needs a non-empty file drop list on the clipboard and a non-WebDAV node
                // under Desktop that is not exactly Desktop\My Computer.
                if (Clipboard.ContainsFileDropList() == true && ((string[])Clipboard.GetData(DataFormats.FileDrop)).Length > 0)
                {
                    if ((IsWebDAVFolderSelected() == false) && NowSelectedNode != null)
                    {
                        if (NowSelectedNode.FullPath.StartsWith(rm.GetString("DESKTOP")) == true)
                        {
                            if (NowSelectedNode.FullPath.CompareTo(rm.GetString("DESKTOP") + @"\" + rm.GetString("MY_COMPUTER")) != 0)
                            {
                                Paste_Menu.Enabled = true;
                            }
                            else
                            {
                                Paste_Menu.Enabled = false;
                            }
                        }
                        else
                        {
                            Paste_Menu.Enabled = false;
                        }
                    }
                    else
                    {
                        Paste_Menu.Enabled = false;
                    }
                }
                else
                {
                    Paste_Menu.Enabled = false;
                }

                // Move and Delete remain possible only for a selected real file: not a directory,
                // not web or WebDAV, and not an Outlook item.
                bool flag = (fastMultiViewerControl1.getSelectedObject() != null && fastMultiViewerControl1.getSelectedObject().Target != null
                    && IsWebDAVFolderSelected() == false && IsWebFileSelected() == false
                    && fastMultiViewerControl1.getSelectedObject().IsDirectory() == false && !fastMultiViewerControl1.getSelectedObject().Target.StartsWith("Outlook"));

                if (flag == false)
                {
                    Move_Menu.Enabled = false;
                    Delete_Menu.Enabled = false;
                }

                // Run App is enabled for any non-directory item in a WebDAV folder and for Outlook
                // items, for other files only when they exist, and for directories only when
                // Amaterasu recognizes them.
                if ((fastMultiViewerControl1.getSelectedObject() != null) && (fastMultiViewerControl1.getSelectedObject().IsDirectory() == false))
                {
                    if (IsWebDAVFolderSelected() == true)
                    {
                        RunApp_Menu.Enabled = true;
                    }
                    else if ((fastMultiViewerControl1.getSelectedObject().Target) != null && (fastMultiViewerControl1.getSelectedObject().Target.StartsWith("Outlook")))
                    {
                        RunApp_Menu.Enabled = true;
                    }
                    else
                    {
                        RunApp_Menu.Enabled = fastMultiViewerControl1.getSelectedObject().IsExist();
                    }
                }
                else if ((fastMultiViewerControl1.getSelectedObject() != null)
                    && (fastMultiViewerControl1.getSelectedObject().IsDirectory() == true)
                    && (Amaterasu.IsAmaterasFolder(fastMultiViewerControl1.getSelectedObject().Target) == true))
                {
                    RunApp_Menu.Enabled = true;
                }

                if (toolStripButtonAutoFlip.Visible)
                {
                    // The icon shows the state of the auto-flip button on the toolbar.
                    AutoFlip_Menu.Image = LeafThrough.Properties.Resources._24pix08_03_AUTO;
                }
                else
                {
                    AutoFlip_Menu.Image = LeafThrough.Properties.Resources._24pix08_06_AUTO_stop;
                }

                //お気に入りフォルダや、そのサブフォルダならば
                if ((NowSelectedNode.TreeView != null) && (NowSelectedNode.FullPath.StartsWith(rm.GetString("FAVORITE")) == true))
                {
                    Move_Menu.Enabled = false;
                    Delete_Menu.Enabled = false;
                    Bookmark_Menu.Text = rm.GetString("DEL_FAVORITE_MENU");
                }
                else
                {
                    Bookmark_Menu.Text = rm.GetString("ADD_FAVORITE_MENU");
                }

                DSXObject obj = fastMultiViewerControl1.getSelectedObject();
                // Bookmarks need a real target that is not a web, WebDAV or Outlook item.
                if ((obj == null) || (obj.Target == null) || (IsWebDAVFolderSelected() == true) || (IsWebFileSelected() == true) || (obj.Target.StartsWith("Outlook")))
                {
                    Bookmark_Menu.Enabled = false;
                }

                if ((obj == null) || (IsWebDAVFolderSelected() == true) || (IsWebFileSelected() == true))
                {
                    OpenParentFoler_Menu.Enabled = false;
                }

                // Open in Explorer always follows Open Parent Folder; it is copied again after
                // each later change to that item.
                OpenExplore_Menu.Enabled = OpenParentFoler_Menu.Enabled;

                // The special files node gets a per-boot-type menu layout; only FROMINTRANET uses
                // the free viewer layout.
                if (treeView1.SelectedNode == specialFiles)
                {
                    switch (bootType)
                    {
                        case StartSetup.StartSetupParam.BootType.FROMINTRANET:
                            PrepareForFreeViewer();
                            break;
                        case StartSetup.StartSetupParam.BootType.SEARCHLTB:
                            PrepareForContentsViewer();
                            break;
                        case StartSetup.StartSetupParam.BootType.STANDALONE:
                            PrepareForContentsViewer();
                            break;
                        default:
                            PrepareForContentsViewer();
                            break;
                    }
                }

                if (bootType == StartSetup.StartSetupParam.BootType.FROMLTB)
                {
                    ReCreatePreview_Menu.Visible = false;
                }

                if (mNowDispSelect == DispSelect.ListViewer)
                {
                    PrepareForListView();
                }

                // A logical drive has no parent folder to open.
                if ((obj == null) || (IsLogicalDrive(obj.Target) == true) || (obj.Target == null))
                {
                    OpenParentFoler_Menu.Enabled = false;
                }

                OpenExplore_Menu.Enabled = OpenParentFoler_Menu.Enabled;

                // Outlook items have no file system location, so both folder items end up disabled
                // whatever was set before.
                if ((obj == null) || (obj.Target == null) || (obj.Target.StartsWith("Outlook")))
                {
                    OpenParentFoler_Menu.Enabled = false;
                    OpenExplore_Menu.Enabled = false;
                }

                // Recreate Preview is offered only for local non-directory files that are not leaf
                // data and already have preview data.
                if ((obj != null) && (obj.Target != null) && (IsLocalFile(obj.Target) == true) && (obj.IsDirectory() == false) && (obj.FileType != Preview.FileType.FT_Leafdata))
                {
                    Preview previewData = new Preview(obj.Target);
                    if (previewData.ExistPreview(Preview.PreviewFileType.PFT_Data) == true)
                    {
                        ReCreatePreview_Menu.Enabled = true;
                    }
                }

                // Add Diff Folder has the same preview-data condition but also allows files that
                // are not local.
                if ((obj != null) && (obj.Target != null) && (obj.IsDirectory() == false) && (obj.FileType != Preview.FileType.FT_Leafdata))
                {
                    Preview previewData = new Preview(obj.Target);
                    if (previewData.ExistPreview(Preview.PreviewFileType.PFT_Data) == true)
                    {
                        AddDiffFolder_Menu.Enabled = true;
                    }
                }

                if ((obj != null) && (obj.Target != null))
                {
                    // Properties only for targets that exist on disk as a file or a directory.
                    if (File.Exists(obj.Target) == true || Directory.Exists(obj.Target) == true)
                    {
                        OpenProperty_Menu.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while preparing the menu is shown to the user, and the menu still
                // opens with the states set so far.
                MessageBox.Show(ex.Message, rm.GetString("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

	}
}
