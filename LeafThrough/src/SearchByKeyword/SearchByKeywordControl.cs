/*
 * Runs keyword searches from a modeless search dialog and feeds the hits into the viewer form, its
 * search-history tree and a saved result log. A search dispatches through CallWDS to a local
 * search, a search of one server drive, or a loop over every configured server. Raw hits then pass
 * through extractRightResults, which uses isContainKeyword to keep matching entries and rewrites
 * paths into local or drive-letter form. The shared fields SearchPlace and _searchPlace_uncPath
 * must describe the current place before filtering, because the predicate and the path rewriters
 * read them. Notes searches and replays of logged results go through separate entry points but
 * update the same dialog label and history.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Drawing;
using LeafThrough;

namespace LeafThrough.SearchByKeyword
{
    public class SearchByKeywordControl
    {
        /// <summary>
        /// Starts from the static resource value; the constructor replaces it with the string from
        /// the supplied resource manager, which extractRightResults and isContainKeyword then
        /// compare SearchPlace against.
        /// </summary>
        public String LOCAL = LeafThrough.LT_Resource.Ja_LT_Resource1.LOCAL;

        private SearchSettingInfo      mSearchSettingInfo;
	    private SearchDlg              mSearchDlg;
        private SetupParamForSearch    mSetupParamForSearch;
        private CallWDS                mCallWDS;
        private SaveSearchResults      mSaveSearchResults;
        private Form1                  mViewerForm;
        private StartSetup.StartSetupParam mStartSetupParam;
        private System.Resources.ResourceManager mRsrcMng;
        /// <summary>
        /// UNC form of the current SearchPlace, set just before each extractRightResults call; the
        /// server branch of isContainKeyword and replaceUNCPathToNetworkDir both match hits against
        /// it.
        /// </summary>
        private String                 _searchPlace_uncPath;

        /// <summary>
        /// The settings object has to exist before SetupParamForSearch wraps it, and loading the
        /// saved parameters comes last so they fill an object that is already built.
        /// </summary>
        public SearchByKeywordControl(Form1 inForm, StartSetup.StartSetupParam inSetupParam, System.Resources.ResourceManager inRm)
        {
            mViewerForm = inForm;
            mStartSetupParam = inSetupParam;
            mRsrcMng = inRm;
            LOCAL = mRsrcMng.GetString("LOCAL");

            mSearchSettingInfo = new SearchSettingInfo(mRsrcMng, mViewerForm.ActiveNetworkDrives);

            mSetupParamForSearch = new SetupParamForSearch(mSearchSettingInfo, mStartSetupParam);
            mSaveSearchResults = new SaveSearchResults();

            mSetupParamForSearch.getSettingInfoFromSetupParam();
        }

        /// <summary>
        /// Only one visible dialog is allowed; a hidden or closed one is replaced by a new
        /// instance. The dialog is placed so that its right edge sits at locationX, e.g. locationX
        /// 900 with a 300-wide dialog gives left 600.
        /// </summary>
        public void showSearchDialog(int locationX, int locationY)
        {
            if ((mSearchDlg != null) && (mSearchDlg.Visible))
                return;

            mSearchDlg = new SearchDlg(mSearchSettingInfo, this, mRsrcMng);
            mSearchDlg.Owner = mViewerForm;
            mSearchDlg.Location = new System.Drawing.Point(locationX - mSearchDlg.Width, locationY);
            mSearchDlg.Show();
        }

        /// <summary>
        /// mSearchHistoryClick is held false for the whole search and set back to true at the end
        /// or in the catch block.
        /// </summary>
        public void excecuteSearch()
        {
            mViewerForm.mSearchHistoryClick = false;
            List<String> results = new List<String>();
            List<String> all = null;

            try
            {
                mSearchSettingInfo.IsEnableOutlook = mStartSetupParam.getIsEnableOutlook();

                mCallWDS = new CallWDS(mSearchSettingInfo, mRsrcMng);
                if (mCallWDS != null)
                {
                    // Clears the viewer before searching, so an empty or failed search leaves no
                    // stale files shown.
                    Form1.SetFilesToViewer(new List<String>(), false, false, null);

                    if (mSearchSettingInfo.SearchPlace == mRsrcMng.GetString("ALL_SERVER_SEARCH"))
                    {
                        List<String> allServerResults = new List<String>();
                        List<String> serverResults = null;

                        if (Preview.PreviewServerLIST == null || Preview.PreviewServerLIST.Count == 0)
                        {
                            MessageBox.Show(mRsrcMng.GetString("MESSAGE_PREVIEW_SERVER_NOT_SETUP"), mRsrcMng.GetString("PREVIEW_SERVER_NOT_SETUP"));
                        }
                        else
                        {
                            // Entries equal to the LOCAL or all-server strings are skipped, so
                            // only server places are queried.
                            foreach (String serverString in mSearchSettingInfo.SearchTargetPlaceList)
                            {
                                try
                                {
                                    if (serverString != mRsrcMng.GetString("LOCAL") && serverString != mRsrcMng.GetString("ALL_SERVER_SEARCH"))
                                    {
                                        // SearchPlace is switched to each server in turn because
                                        // WDSearchServer, GetUNCPath and the filtering all read
                                        // it. An exception for one server is swallowed, so the
                                        // loop moves on to the remaining servers.
                                        mSearchSettingInfo.SearchPlace = serverString;
                                        all = mCallWDS.WDSearchServer(null);
                                        // Must be set before extractRightResults, which matches
                                        // and rewrites hits against this UNC prefix.
                                        _searchPlace_uncPath = Preview.GetUNCPath(mSearchSettingInfo.SearchPlace);
                                        serverResults = extractRightResults(all);
                                        if (serverResults != null && serverResults.Count > 0)
                                        {
                                            allServerResults.AddRange(serverResults);
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        results = allServerResults;
                        // Restores the all-server marker after the loop, so the history key and
                        // log below are recorded under the all-server place rather than the last
                        // server queried.
                        mSearchSettingInfo.SearchPlace = mRsrcMng.GetString("ALL_SERVER_SEARCH");
                    }
                    else
                    {
                        // A non-null value is the two-character drive of a last-opened folder that
                        // maps to a UNC path, and it forces a server search even when the place
                        // looks local.
                        String selectedDrive = SelectedServerFolder();
                        if (selectedDrive == null && (mSearchSettingInfo.SearchPlace == mRsrcMng.GetString("LOCAL") || Form1.IsLocalFile(mSearchSettingInfo.SearchPlace)))
                        {
                            all = mCallWDS.WDSearchLocal();
                        }
                        else
                        {
                            if (Preview.PreviewServerLIST == null || Preview.PreviewServerLIST.Count == 0)
                            {
                                MessageBox.Show(mRsrcMng.GetString("MESSAGE_PREVIEW_SERVER_NOT_SETUP"), mRsrcMng.GetString("PREVIEW_SERVER_NOT_SETUP"));
                            }
                            else
                            {
                                all = mCallWDS.WDSearchServer(selectedDrive);
                                // Narrows the server hits to the last-opened folder's UNC subtree.
                                all = SelectFilesInSelectedFolder(all);
                            }
                        }
                        // When no preview server is configured, all stays null, so
                        // extractRightResults returns null and the count reads 0.
                        _searchPlace_uncPath = Preview.GetUNCPath(mSearchSettingInfo.SearchPlace);
                        results = extractRightResults(all);
                    }


                    // Keeps the unfiltered list: the count label and the saved log use it, while
                    // only the viewer gets the preview-only subset.
                    List<String> saveAll = results;

                    if (mViewerForm.showPreviewOnly.Checked && results != null)
                    {
                        Predicate<string> predicate = new Predicate<string>(mViewerForm.isExistPreviewPredicate);
                        results = results.FindAll(predicate);
                    }

                    if(saveAll != null)
                    {
                        mSearchDlg.searchResultLabel.Text = saveAll.Count + " " + mRsrcMng.GetString("SEARCH_RESULTS");
                    }
                    else
                    {
                        mSearchDlg.searchResultLabel.Text = "0 " + mRsrcMng.GetString("SEARCH_RESULTS");
                    }

                    Form1.SetSearchResultFilesToViewer(results, false, false, mSearchSettingInfo.SearchKeyword);

                    string keyword = mSearchSettingInfo.SearchKeyword + " (" + mSearchSettingInfo.SearchPlace + ")";
                    // Uses the first two characters as the place key, e.g. "C:\docs" gives "C:";
                    // Math.Min keeps a one-character place from throwing.
                    string Place = mSearchSettingInfo.SearchPlace.Substring(0, Math.Min(2, mSearchSettingInfo.SearchPlace.Length));    // ルート "/" は 1 文字
                    if (Form1.IsLocalFile(Place))
                    {
                        Place = mRsrcMng.GetString("LOCAL");
                    }

                    mViewerForm.addSearchKeyToTreeView(keyword, Place);
                    // Logs under the same keyword and place pair that getPreviousSearchResult
                    // later looks up.
                    mSaveSearchResults.saveSearchResultLog(keyword, Place, saveAll);


                    mViewerForm.mSearchHistoryClick = true;
                    

                }
            }
            catch (Exception ex)
            {
                // ツリーの選択が読み込まれなくならないよう戻し、失敗を伝える
                mViewerForm.mSearchHistoryClick = true;
                MessageBox.Show(ex.Message, "Search Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Searches the notes source whose URI is the Tag of the node selected in the viewer.
        /// </summary>
        public void excecuteSearchNotes()
        {
            try
            {
                List<String> results = null;

                // A null Tag skips the search and history entirely, yet the viewer below is still
                // given the null result list.
                string httpUri = (string)Form1.NowSelectedNode.Tag;
                if (httpUri != null)
                {
                    results = FastMultiViewerNotes.Search(httpUri, mSearchSettingInfo.SearchKeyword);

                    if(results != null)
                    {
                        mSearchDlg.searchResultLabel.Text = results.Count + " " + mRsrcMng.GetString("SEARCH_RESULTS");
                    }
                    else
                    {
                        mSearchDlg.searchResultLabel.Text = "0 " + mRsrcMng.GetString("SEARCH_RESULTS");
                    }

                    string keyword = mSearchSettingInfo.SearchKeyword + " (" + mSearchSettingInfo.SearchPlace + ")";
                    // Needs SearchPlace to be at least two characters long; a shorter value makes
                    // Substring throw, and the catch shows the message.
                    string Place = mSearchSettingInfo.SearchPlace.Substring(0, 2);
                    if (Form1.IsLocalFile(Place))
                    {
                        Place = mRsrcMng.GetString("LOCAL");
                    }

                    mViewerForm.addSearchKeyToTreeView(keyword, Place);
                    mSaveSearchResults.saveSearchResultLog(keyword, Place, results);
                    


                    mViewerForm.mSearchHistoryClick = true;
                }

                Form1.SetSearchResultFilesToViewer(results, false, false, mSearchSettingInfo.SearchKeyword);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Search Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the first two characters of the last-opened folder's full path, e.g. "Z:", only
        /// when that path resolves to a non-empty UNC path. Otherwise it returns null, which
        /// excecuteSearch reads as a local selection.
        /// </summary>
        private String SelectedServerFolder()
        {
            String selectedDrive;
            if (Form1.LastSetFolderFiles != null)
            {
                String path = FastMultiViewerControl.GetFullPath(Form1.LastSetFolderFiles);
                String uncPath = FastMultiViewerPreviewFileName.GetUNCPath(path);
                if (uncPath.Length > 0)
                {
                    selectedDrive = path.Substring(0, 2);
                    return selectedDrive;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps only the files whose path starts, ignoring case, with the last-opened folder's UNC
        /// path. For example, "\\srv\share\docs" keeps "\\SRV\Share\Docs\a.txt". With no folder, or
        /// no UNC mapping, the list comes back unchanged.
        /// </summary>
        private List<String> SelectFilesInSelectedFolder(List<String> files)
        {
            if (Form1.LastSetFolderFiles != null)
            {
                String path = FastMultiViewerControl.GetFullPath(Form1.LastSetFolderFiles);
                String uncPath = FastMultiViewerPreviewFileName.GetUNCPath(path).ToLower();

                if (uncPath.Length > 0)
                {
                    List<String> selectedFiles = new List<String>(); ;
                    foreach (String file in files)
                    {
                        if (file.ToLower().StartsWith(uncPath))
                        {
                            selectedFiles.Add(file);
                                                    }
                    }
                    return selectedFiles;

                }
            }

            return files;
        }


        /// <summary>
        /// Replays a logged search: it loads the stored list for the history key, puts the bare
        /// keyword taken from the node text back into the dialog's text box, and updates the count
        /// label.
        /// </summary>
        public List<String> getPreviousSearchResult(String inKeyword, String inPlace)
        {
            List<String> results = mSaveSearchResults.getSearchResultLog(inKeyword, inPlace);
            mSearchDlg.searchTextBox_Kewyword.Text = Form1.GetSearchKeyWordFromNodeText(inKeyword);
            if (results != null)
            {
                mSearchDlg.searchResultLabel.Text = results.Count + " " + mRsrcMng.GetString("SEARCH_RESULTS");
            }
            else
            {
                mSearchDlg.searchResultLabel.Text = "0 " + mRsrcMng.GetString("SEARCH_RESULTS");
            }
            return results;
        }

        /// <summary>
        /// Writes the current search settings back into the startup parameters.
        /// </summary>
        public void saveParamToSetupParam()
        {
            mSetupParamForSearch.setSettingInfoToSetupParam();
        }



        // ディレクトリ名にキーワードが含まれるリストを返す
        private List<String> extractRightResults(List<String> inDirs)
        {
            // Returns null when SearchPlace or the input is null. Otherwise it filters the input
            // with isContainKeyword and then normalises paths: local places lose the "file:" mark,
            // and server places get their UNC prefix replaced by the place name.
            List<String> results = null;
            if (mSearchSettingInfo.SearchPlace == null)
            {
                return null;
            }

            if (inDirs != null)
            {
                Predicate<string> predicate = new Predicate<string>(this.isContainKeyword);
                results = inDirs.FindAll(predicate);
            }
            else
            {
                return null;
            }

            if (mSearchSettingInfo.SearchPlace == LOCAL || Form1.IsLocalFile(mSearchSettingInfo.SearchPlace))
            {
                if (results != null)
                {
                    return removeHeadLocalSearchMark(results);
                }
                else
                {
                    return results;
                }
            }
            else
            {
                if (results != null)
                {
                    return replaceUNCPathToNetworkDir(results);
                }
                else
                {
                    return results;
                }
            }

        }

        /// <summary>
        /// Swaps the UNC prefix, compared ignoring case, for SearchPlace. With prefix "\\srv\share"
        /// and place "Z:", the hit "\\srv\share\a\b.doc" becomes "Z:\a\b.doc". Non-matching entries
        /// pass through unchanged. An exception is swallowed, and the entries converted so far are
        /// returned.
        /// </summary>
        private List<String> replaceUNCPathToNetworkDir(List<String> inResults)
        {
            List<String> rightResults = new List<String>();
            try
            {
                if (inResults == null)
                {
                    return null;
                }

                if (rightResults != null && inResults.Count > 0)
                {
                    foreach (String inString in inResults)
                    {
                        String rightString = inString.ToUpper().StartsWith(_searchPlace_uncPath.ToUpper()) ? mSearchSettingInfo.SearchPlace + inString.Substring(_searchPlace_uncPath.Length) : inString;
                        rightResults.Add(rightString);
                    }
                }
            }
            catch
            {

            }

            return rightResults;
        }

        /// <summary>
        /// Strips a leading "file:", matched ignoring case, and turns forward slashes into
        /// backslashes except in Outlook entries. For example, "file:C:/d/a.txt" becomes
        /// "C:\d\a.txt". As in the server version, an exception returns the entries converted so
        /// far.
        /// </summary>
        private List<String> removeHeadLocalSearchMark(List<String> inResults)
        {
            List<String> rightResults = new List<String>();
            try
            {
                if (inResults == null)
                {
                    return null;
                }
                
                if (rightResults != null && inResults.Count > 0)
                {
                    foreach (String inString in inResults)
                    {
                        String rightString = null;
                        if (inString.ToUpper().StartsWith("file:".ToUpper()))
                        {
                            rightString = inString.Substring(5);
                        }
                        else
                        {
                            rightString = inString;
                        }

                        if (!rightString.StartsWith("Outlook") && rightString.Contains("/"))
                        {
                            rightString = rightString.Replace("/", "\\");
                        }

                        rightResults.Add(rightString);
                    }
                }
            }
            catch
            {

            }

            return rightResults;
        }


        /// <summary>
        /// Predicate used by extractRightResults. For local places it strips "file:", matched
        /// case-sensitively here, and accepts Outlook items outright. For server places the path
        /// must start with the UNC prefix, ignoring case, at a backslash boundary.
        /// </summary>
        public bool isContainKeyword(String inDirPath)
        {
            bool isOk = true;

            String dirPath = null;

            try
            {
                if (mSearchSettingInfo.SearchPlace == LOCAL || Form1.IsLocalFile(mSearchSettingInfo.SearchPlace))
                {
                    if (inDirPath.StartsWith("file:"))
                    {
                        dirPath = inDirPath.Substring(5);
                    }
                    else
                    {
                        if (inDirPath.StartsWith("Outlook"))
                        {
                            return true;
                        }
                        else
                        {
                            dirPath = inDirPath;
                        }
                    }
                }
                else
                {
                    if (inDirPath.ToUpper().StartsWith(_searchPlace_uncPath.ToUpper()))
                    {
                        // The boundary check rejects sibling shares: prefix "\\srv\share" does not
                        // accept "\\srv\share2\x". A path exactly equal to the prefix indexes past
                        // its end, and the catch returns false.
                        if (_searchPlace_uncPath.EndsWith("\\") || inDirPath[_searchPlace_uncPath.Length] == '\\')
                        {
                            dirPath = inDirPath;
                            isOk = true;
                        }
                        else
                        {
                            isOk = false;
                        }
                    }
                    else
                    {
                        isOk = false;
                    }
                }

                // Paths of a recognised file type are accepted without a name check. Only other
                // paths are treated as directories and tested against the keyword.
                if (Preview.GetFileTypeRaw(dirPath) != Preview.FileType.Unknown)
                {
                    return isOk;
                }
                else
                {
                    // When isOk is already false the result is false either way: through the else
                    // branch, or through the catch when dirPath is null.
                    DirectoryInfo directoryInfo = new DirectoryInfo(dirPath);
                    if (isOk)
                    {
                        // A directory that does not exist keeps isOk true, so such entries are
                        // retained.
                        if (directoryInfo.Exists)
                        {
                            if (mSearchSettingInfo.SearchKeyword.Contains("*"))
                            {
                                // Each non-empty piece split on '*' must occur in order, ignoring
                                // case. For keyword "re*26" and directory "REPORT2026", "RE" is
                                // found at 0, leaving "PORT2026", and then "26" is found, so the
                                // directory matches. Adjacent or edge stars produce empty pieces,
                                // which are skipped.
                                String[] pkeys = mSearchSettingInfo.SearchKeyword.ToUpper().Split('*');
                                String dirName = directoryInfo.Name.ToUpper();
                                foreach (String pkey in pkeys)
                                {
                                    if (pkey != null && pkey.Length > 0)
                                    {
                                        if (dirName.Contains(pkey))
                                        {
                                            int position = dirName.IndexOf(pkey);
                                            dirName = dirName.Substring(position + pkey.Length);
                                        }
                                        else
                                        {
                                            isOk = false;
                                            break;
                                        }

                                    }
                                }
                            }
                            else if (!directoryInfo.Name.ToUpper().Contains(mSearchSettingInfo.SearchKeyword.ToUpper()))
                            {
                                isOk = false;
                            }
                        }
                    }
                    else
                    {
                        isOk = false;
                    }
                }
            }
            catch
            {
                isOk = false;
            }
            return isOk;
        }

        /// <summary>
        /// Deletes the stored search history through the static helper; no instance is needed.
        /// </summary>
        public static void clearSearchResults()
        {
            SaveSearchResults.delSearchHistory();
        }

   }
}
