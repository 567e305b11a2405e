/*
 * Keeps the user's favorites in memory and stores them as Shift_JIS text files in a '.favorite'
 * directory. There is a top-level list of file and folder paths, plus named sub-folders that each
 * hold their own path list. The constructor finds or creates that directory and loads every file
 * in it through setFavoriteList, readBookmarkLog and getKeyValue. saveBookmarkLog later empties
 * the directory and rewrites it from memory, using writeString for each folder-name line. Between
 * load and save, bookmarkFile, dropBookmarkFile and the sub-folder make, delete and rename methods
 * change the lists after a modal dialog or a confirmation box. Name and path lookups run through
 * List.Find predicates that read the shared fields mBookmarkFile and mTargetFavoriteSubDir, so
 * each field must be set before its search.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.IO;
using System.Windows.Forms;

namespace LeafThrough.Bookmark
{
    class Bookmark
    {
        /// <summary>
        /// Starting name of the top list; the constructor replaces it with the resource string
        /// "FAVORITE".
        /// </summary>
        private const string FAVORITE_TOP_NAME = "お気に入り";
        private const string FAVORITE_LOG_DIRNAME = ".favorite";
        /// <summary>
        /// Fixed file name that marks the top list; setFavoriteList compares it case-sensitively
        /// with each file's name.
        /// </summary>
        private const string FAVORITE_TOP_LOG_FILENAME = "Favorite.topinfo";
        /// <summary>
        /// Prefix of the name line in a sub-folder file; the folder name follows in double quotes.
        /// </summary>
        private const string FAVORITE_DIRNAME_KEY = "**FAVORITE_SUBDIR_NAME:";
        /// <summary>
        /// Sub-folder files are named this prefix, then a counter starting at 1, then
        /// FAVORITE_LOG_EXTENSION, for example LTFavorite_Sub1.info; the counter is reassigned on
        /// every save.
        /// </summary>
        private const string FAVORITE_LOG_NAME_STARTWITH = "LTFavorite_Sub";
        private const string FAVORITE_LOG_EXTENSION = ".info";

        /// <summary>
        /// One favorites folder: its display name and the file or directory paths it holds, in the
        /// order they were added.
        /// </summary>
        public class FavoriteDirInfo
        {
            public string mFavoriteDirName;
            public List<string> mFavoriteFileList = new List<string>();

            public FavoriteDirInfo(string inFavDirname)
            {
                this.mFavoriteDirName = inFavDirname;
            }
        }

        FavoriteDirInfo mFavoriteTopInfo = new FavoriteDirInfo(FAVORITE_TOP_NAME);
        /// <summary>
        /// Sub-folders in load or creation order; saveBookmarkLog numbers their files in this
        /// order.
        /// </summary>
        List<FavoriteDirInfo> mFavoriteSubInfoList = new List<FavoriteDirInfo>();

        DirectoryInfo mFavoriteLogDI;
        /// <summary>
        /// Folder name used by the last successful bookmarkFile call, passed to the next
        /// BookmarkDlg.
        /// </summary>
        string mLastAddedDir;

        /// <summary>
        /// Path being bookmarked; isContainFile reads it during the duplicate search.
        /// </summary>
        string mBookmarkFile;
        /// <summary>
        /// Folder name that isContainDir compares against; both bookmarkFile and
        /// getTargetFavoriteSubDirInfo overwrite it.
        /// </summary>
        string mTargetFavoriteSubDir;

        ResourceManager mRsrcMng;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inRm"></param>
        public Bookmark(ResourceManager inRm)
        {
            string sCurDir = null;
            string sFavoriteLogDir = null;

            try
            {
                mRsrcMng = inRm;
                mFavoriteTopInfo.mFavoriteDirName = inRm.GetString("FAVORITE"); //ツリーのお気に入りノードと同じ名前 (英語版でも)

                //お気に入り保存ファイル格納ディレクトリの作成
                //カレントディレクトリの取得
                sCurDir = Environment.CurrentDirectory;
                //カレントディレクトリ末尾の'\'を削除
                if (sCurDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    // Dropping the trailing separator avoids a doubled separator when the
                    // directory name is appended, so "C:\" becomes "C:\.favorite".
                    sCurDir = sCurDir.Remove(sCurDir.Length - 1);
                }
                //カレントディレクトリ直下に格納用ディレクトリ'.favorite'ディレクトリの生成
                sFavoriteLogDir = sCurDir + System.IO.Path.DirectorySeparatorChar + FAVORITE_LOG_DIRNAME;
                //なかったら、ユーザーのアプリケーションデータの下にも、お気に入りファイルがあるかみてみる
                if (!System.IO.Directory.Exists(sFavoriteLogDir))
                {
                    // The application data path is used whenever the current-directory copy is
                    // missing, and the directory is created there below, so a first run stores
                    // favorites under that path.
                    sFavoriteLogDir = StartSetup.StartSetupParam.GetApplicationDataPath()
                        + System.IO.Path.DirectorySeparatorChar + FAVORITE_LOG_DIRNAME;
                }
                mFavoriteLogDI = new DirectoryInfo(sFavoriteLogDir);
                if (mFavoriteLogDI != null && !mFavoriteLogDI.Exists)
                {
                    mFavoriteLogDI.Create();
                }

                // Loading runs last because it needs mFavoriteLogDI; the empty catch means any
                // failure leaves whatever was loaded so far and shows no error.
                setFavoriteList();
            }
            catch { }
        }

        /// <summary>
        /// お気に入りが保存されているファイルが指し示すファイルを保存。
        /// </summary>
        public void saveBookmarkLog()
        {
            System.IO.StreamWriter sw = null;
            string sFavoriteLogFile = null;
            // Counter for sub-folder file names; it advances only for folders with a non-empty
            // name, so folders named A, "" and B are written to Sub1 and Sub2.
            int iCount = 1;

            try
            {
                if (!mFavoriteLogDI.Exists)
                {
                    //ディレクトリが存在しない
                    mFavoriteLogDI.Create();
                }
                else
                {
                    //ディレクトリが存在する場合は現在保存されているバックアップを削除する。
                    System.IO.FileInfo[] sArrayBackup;

                    //バックアップファイル削除
                    sArrayBackup = mFavoriteLogDI.GetFiles();
                    // Every file in the directory is deleted, not only files this class wrote, so
                    // files of removed or renumbered folders do not come back on the next load; a
                    // file that cannot be deleted is skipped.
                    if (sArrayBackup != null && sArrayBackup.Length > 0)
                    {
                        foreach (System.IO.FileInfo fi2 in sArrayBackup)
                        {
                            try
                            {
                                fi2.Delete();
                            }
                            catch (Exception) { }
                        }
                    }
                }

                //TOPのお気に入り
                if (mFavoriteTopInfo != null)
                {
                    sFavoriteLogFile = mFavoriteLogDI.FullName + System.IO.Path.DirectorySeparatorChar
                        + FAVORITE_TOP_LOG_FILENAME;
                    // FileMode.Create truncates an existing file; paths are written one per line
                    // in Shift_JIS, the same encoding readBookmarkLog uses.
                    sw = new System.IO.StreamWriter(
                       new System.IO.FileStream(sFavoriteLogFile, FileMode.Create),
                       System.Text.Encoding.GetEncoding("Shift_JIS"));

                    if (sw != null)
                    {
                        if (mFavoriteTopInfo.mFavoriteFileList != null
                            && mFavoriteTopInfo.mFavoriteFileList.Count > 0)
                        {
                            foreach (string str in mFavoriteTopInfo.mFavoriteFileList)
                            {
                                sw.WriteLine(str);
                            }
                        }
                        // An empty top list still produces an empty Favorite.topinfo, which loads
                        // back as an empty list.
                        sw.Close();
                    }
                }
            }
            catch
            {
                // A failure while writing the top list only closes the writer; the sub-folder pass
                // below still runs.
                if (sw != null)
                {
                    sw.Close();
                }
            }

            try
            {
                if (mFavoriteSubInfoList != null
                  && mFavoriteSubInfoList.Count > 0)
                {
                    foreach (FavoriteDirInfo fdi in mFavoriteSubInfoList)
                    {
                        // 一つのフォルダが書けなくても、残りのフォルダは書く
                        try
                        {
                            // Folders with a null or empty name are not written and take no
                            // number.
                            if (fdi.mFavoriteDirName != null && fdi.mFavoriteDirName.Length > 0)
                            {
                                sFavoriteLogFile = mFavoriteLogDI.FullName + System.IO.Path.DirectorySeparatorChar
                                    + FAVORITE_LOG_NAME_STARTWITH + iCount.ToString() + FAVORITE_LOG_EXTENSION;
                                iCount++;
                                sw = new System.IO.StreamWriter(
                                   new System.IO.FileStream(sFavoriteLogFile, FileMode.Create),
                                   System.Text.Encoding.GetEncoding("Shift_JIS"));

                                if (sw != null)
                                {
                                    // The quoted name line is what readBookmarkLog uses to recover
                                    // the folder name; the saved paths follow it.
                                    writeString(sw, FAVORITE_DIRNAME_KEY, fdi.mFavoriteDirName);

                                    if (fdi.mFavoriteFileList != null
                                        && fdi.mFavoriteFileList.Count > 0)
                                    {
                                        foreach (string str in fdi.mFavoriteFileList)
                                        {
                                            sw.WriteLine(str);
                                        }
                                    }

                                    sw.Close();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            if (sw != null)
                            {
                                sw.Close();
                            }
                            // Each failing folder gets its own message box titled with its name,
                            // then the loop moves on to the next folder.
                            MessageBox.Show(ex.Message, fdi.mFavoriteDirName);
                        }
                    }
                }

            }
            catch
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Writes the key and the value wrapped in double quotes as one line, for example the key
        /// followed by "Photos"; getKeyValue reverses this, and write errors are swallowed.
        /// </summary>
        private void writeString(StreamWriter inSW, string inKeyName, string inStr)
        {
            try
            {
                inSW.WriteLine(inKeyName + "\"" + inStr + "\"");
            }
            catch { }
        }

        /// <summary>
        /// 指定ファイルのブックマークのログを読み込んでお気に入りリストにセット。
        /// </summary>
        /// <param name="inFile"></param>
        /// <returns></returns>
        private bool readBookmarkLog(string inFile, ref string outFavoriteDir, ref List<string> outFiles)
        {
            bool bRes = false;
            System.IO.StreamReader sr = null;
            string sStr = null;
            List<string> sFavNameList = null;
            string sFavoriteName = null;

            //ブックマークの読み込みと、ファイルが存在するか確認してからブックマークリストにセット
            try
            {
                sr = new System.IO.StreamReader(inFile, Encoding.GetEncoding("Shift_JIS"));
                sFavNameList = new List<string>();

                // Peek returns -1 at end of stream, so the loop reads every line.
                while (sr.Peek() != -1)
                {
                    sStr = sr.ReadLine();

                    // A line with the key prefix sets the folder name; if several appear, the last
                    // non-empty one wins, and an empty or malformed name leaves outFavoriteDir as
                    // it was.
                    if (sStr.StartsWith(FAVORITE_DIRNAME_KEY))
                    {
                        //読み込んだファイルのKeyの先頭に固有のスタートキーがついていたらサブディレクトリのInfoファイル
                        sFavoriteName = getKeyValue(FAVORITE_DIRNAME_KEY, sStr);
                        if (sFavoriteName != null && sFavoriteName.Length > 0)
                        {
                            outFavoriteDir = sFavoriteName;
                        }
                    }
                    else if (System.IO.File.Exists(sStr))
                    {
                        // Only paths that still exist as a file or directory are kept; missing
                        // paths and empty lines are dropped, so deleted items disappear from
                        // favorites on load and from disk at the next save.
                        sFavNameList.Add(sStr);
                    }
                    else if (System.IO.Directory.Exists(sStr))
                    {
                        sFavNameList.Add(sStr);
                    }
                }

                // A fresh list is assigned on each successful read, so each FavoriteDirInfo built
                // from it owns its own list; on failure outFiles is left unchanged and false is
                // returned.
                outFiles = sFavNameList;
                bRes = true;

                sr.Close();
            }
            catch (Exception e1)
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

            return bRes;
        }

        /// <summary>
        /// Returns the text between the quotes that follow inKeyName, or "" when the line does not
        /// have that shape; it assumes inStr starts with the key and only checks the quotes.
        /// </summary>
        private string getKeyValue(string inKeyName, string inStr)
        {
            string sRes = "";
            int iKeyLength = 0;
            int iFileNameLength = 0;

            // The test amounts to at least one character between the two quotes: with the
            // 23-character key and a line ending "Photos" (length 31), 30 - 23 = 7 > 1, indexes 23
            // and 30 are quotes, and Substring(24, 6) gives Photos, while "" fails the length
            // test.
            try
            {
                //Keyの長さを取得
                iKeyLength = inKeyName.Length;

                //ファイル名の長さを取得
                iFileNameLength = inStr.Length;
                //KeyのIndex部分がダブルクオーテーションであるかと、末尾がダブルクオーテーションであるかチェック
                if (((iFileNameLength - 1) - iKeyLength > 1)
                  && (inStr[iKeyLength] == '\"')
                  && (inStr[iFileNameLength - 1] == '\"'))
                {
                    //問題なければKeyとダブルクオーテーションをを除いた値をゲット
                    sRes = inStr.Substring(iKeyLength + 1, (iFileNameLength - iKeyLength - 2));
                }
            }
            catch (Exception e1) { }

            return sRes;
        }

        /// <summary>
        /// お気に入りを読み込んでメンバーにセット。
        /// </summary>
        private void setFavoriteList()
        {
            System.IO.FileInfo[] sFiList = null;
            bool bRes = false;
            string sFavoriteDirname = null;
            List<string> listFiles = new List<string>();

            if (mFavoriteLogDI != null && mFavoriteLogDI.Exists)
            {
                // GetFiles returns every file regardless of name or extension, in the order the
                // file system gives, and that order becomes the order of mFavoriteSubInfoList.
                sFiList = mFavoriteLogDI.GetFiles();

                if (sFiList != null && sFiList.Length > 0)
                {
                    foreach (System.IO.FileInfo fi in sFiList)
                    {
                        //ファイルを読み込んでブックマークをセット。
                        bRes = readBookmarkLog(fi.FullName, ref sFavoriteDirname, ref listFiles);
                        // A file that cannot be read is skipped because bRes is false.
                        if (bRes)
                        {
                            // Only the exact name Favorite.topinfo fills the top list; any other
                            // readable file becomes a sub-folder.
                            if (fi.Name == FAVORITE_TOP_LOG_FILENAME)
                            {
                                mFavoriteTopInfo.mFavoriteFileList = listFiles;
                            }
                            else if (sFavoriteDirname != null)
                            {
                                // sFavoriteDirname starts null and is shared across the loop, so
                                // files read before the first folder name has been found are not
                                // added.
                                FavoriteDirInfo currFDI = new FavoriteDirInfo(sFavoriteDirname);
                                currFDI.mFavoriteFileList = listFiles;
                                mFavoriteSubInfoList.Add(currFDI);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// お気に入りを追加。
        /// </summary>
        /// <param name="inFilePath"></param>
        public bool bookmarkFile(string inFilePath, ref List<string> outNewSubDirs)
        {
            bool bRes = false;
            BookmarkDlg sBmDlg = null;
            List<string> sSubDirNameList = null;
            List<string> listNewSubDir = null;

            try
            {
                // Kept in a field because isContainFile, the duplicate predicate, reads it.
                mBookmarkFile = inFilePath;

                // Null when there are no sub-folders; the dialog receives that null as it is.
                sSubDirNameList = getFavoriteSubDirNameList();

                sBmDlg = new BookmarkDlg(sSubDirNameList, mBookmarkFile, mLastAddedDir, mRsrcMng);
                // The dialog is modal, so the results below are read after it closes.
                sBmDlg.ShowDialog();

                mTargetFavoriteSubDir = sBmDlg.getTargetDirForBookmark();
                listNewSubDir = sBmDlg.getNewFavoriteSubDir();
                // Folders created in the dialog are added to memory and returned through
                // outNewSubDirs even if the bookmark itself is not added; outNewSubDirs is
                // untouched when there are none.
                if (listNewSubDir != null && listNewSubDir.Count > 0)
                {
                    FavoriteDirInfo sNewFDI = null;
                    foreach (string str in listNewSubDir)
                    {
                        sNewFDI = new FavoriteDirInfo(str);
                        mFavoriteSubInfoList.Add(sNewFDI);
                        outNewSubDirs = listNewSubDir;
                    }
                }

                // A null target adds nothing, and the call returns false.
                if (mTargetFavoriteSubDir != null)
                {
                    if (sBmDlg.isFavoriteTopDir())
                    {
                        // The duplicate check ignores case, so C:\A.txt and c:\a.txt count as the
                        // same entry and nothing is added.
                        if (!isContainBookmarkFile(mFavoriteTopInfo.mFavoriteFileList))
                        {
                            mFavoriteTopInfo.mFavoriteFileList.Add(mBookmarkFile);
                            bRes = true;
                            mLastAddedDir = mTargetFavoriteSubDir;
                        }
                    }
                    else
                    {
                        // This lookup also sets mTargetFavoriteSubDir to the same name before
                        // searching.
                        FavoriteDirInfo sCurFDI = getTargetFavoriteSubDirInfo(mTargetFavoriteSubDir);
                        if (sCurFDI != null && sCurFDI.mFavoriteFileList != null)
                        {
                            if (!isContainBookmarkFile(sCurFDI.mFavoriteFileList))
                            {
                                sCurFDI.mFavoriteFileList.Add(mBookmarkFile);
                                bRes = true;
                                mLastAddedDir = mTargetFavoriteSubDir;
                            }
                        }
                    }
                }
            }
            catch { }

            // True only when a path was added to one of the lists.
            return bRes;
        }

        /// <summary>
        /// お気に入りエリアにドラッグアンドドロップされたファイルをお気に入りから削除
        /// </summary>
        /// <param name="inFavoriteDir"></param>
        /// <param name="inFilePath"></param>
        /// <returns></returns>
        public bool dropBookmarkFile(string inFavoriteDir, string inFilePath, bool inIsTop)
        {
            bool bRes = false;

            try
            {
                // inFavoriteDir must be non-null even when the path is removed from the top list.
                if (inFavoriteDir != null && inFilePath != null)
                {
                    // FileInfo is used here only to show the last path segment in the confirmation
                    // text.
                    System.IO.FileInfo fi = new System.IO.FileInfo(inFilePath);

                    string sMessage = mRsrcMng.GetString("CONFIRM_MESSAGE_REMOVE_FILE_FROM_FAVORITE")
                      + "\n\n" + fi.Name;

                    if (MessageBox.Show(sMessage, mRsrcMng.GetString("CONFIRM_REMOVE_FILE_FROM_FAVORITE"),
                      MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        if (inIsTop)
                        {
                            // Contains and Remove compare exactly, so unlike the duplicate check
                            // when adding, the path must match the stored string's case.
                            if (mFavoriteTopInfo.mFavoriteFileList.Contains(inFilePath))
                            {
                                mFavoriteTopInfo.mFavoriteFileList.Remove(inFilePath);
                                bRes = true;
                            }
                        }
                        else
                        {
                            FavoriteDirInfo tarFDI = getTargetFavoriteSubDirInfo(inFavoriteDir);

                            if (tarFDI != null)
                            {
                                if (tarFDI.mFavoriteFileList.Contains(inFilePath))
                                {
                                    tarFDI.mFavoriteFileList.Remove(inFilePath);
                                    bRes = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        bRes = false;
                    }
                }
            }
            catch { }

            // True only when the user confirmed and a matching path was removed.
            return bRes;
        }

        /// <summary>
        /// お気に入りのサブディレクトリを作成。
        /// </summary>
        /// <param name="outFavoriteSubDir"></param>
        /// <returns></returns>
        public bool makeFavoriteSubDir(ref string outFavoriteSubDir)
        {
            bool bRes = false;
            MakeFavoriteSubDirDlg md = null;
            List<string> sFavoriteSubDirList = null;
            string sNewDirName = null;

            try
            {
                // The existing names are passed to the dialog.
                sFavoriteSubDirList = getFavoriteSubDirNameList();

                md = new MakeFavoriteSubDirDlg(sFavoriteSubDirList, mRsrcMng);
                md.ShowDialog();

                sNewDirName = md.getNewDirName();
                // A non-null name is appended as an empty folder; it reaches disk only at the next
                // saveBookmarkLog.
                if (sNewDirName != null)
                {
                    FavoriteDirInfo fdi = new FavoriteDirInfo(sNewDirName);
                    if (fdi != null)
                    {
                        mFavoriteSubInfoList.Add(fdi);
                        outFavoriteSubDir = sNewDirName;
                        bRes = true;
                    }
                }
            }
            catch { }

            return bRes;
        }

        /// <summary>
        /// お気に入りのサブディレクトリを削除。
        /// </summary>
        /// <param name="inFavoriteSubDir"></param>
        /// <returns></returns>
        public bool delFavoriteSubDir(string inFavoriteSubDir)
        {
            bool bRes = false;

            if (inFavoriteSubDir != null)
            {
                string sMessage = mRsrcMng.GetString("CONFIRM_MESSAGE_DEL_FAVORITE_FOLDER")
                  + "\n\n" + inFavoriteSubDir;

                if (MessageBox.Show(sMessage, mRsrcMng.GetString("CONFIRM_DEL_FAVORITE_FOLDER"),
                  MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // The lookup ignores case and removes the first match with all its paths; its
                    // file leaves the disk at the next save, because saving deletes every file
                    // first.
                    FavoriteDirInfo delFDI = getTargetFavoriteSubDirInfo(inFavoriteSubDir);
                    if (delFDI != null)
                    {
                        mFavoriteSubInfoList.Remove(delFDI);
                        bRes = true;
                    }
                }
                else
                {
                    bRes = false;
                }
            }
            return bRes;
        }

        /// <summary>
        /// お気に入りのサブディレクトリ名を変更。
        /// </summary>
        /// <param name="inRenameBeforeDir"></param>
        /// <param name="outRenameAfter"></param>
        /// <returns></returns>
        public bool renameFavoriteSubDir(string inRenameBeforeDir, ref string outRenameAfter)
        {
            bool bRes = false;
            RenameFavoriteSubDirDlg rd = null;
            List<string> sFavoriteSubDirList = null;
            string sNewDirName = null;

            try
            {
                if (inRenameBeforeDir != null)
                {
                    sFavoriteSubDirList = getFavoriteSubDirNameList();
                    rd = new RenameFavoriteSubDirDlg(sFavoriteSubDirList, inRenameBeforeDir, mRsrcMng);
                    rd.ShowDialog();

                    sNewDirName = rd.getRenameAfterDir();

                    if (sNewDirName != null)
                    {
                        // If no folder matches, fdi is null, the exception is caught and false is
                        // returned; a renamed folder keeps its place in the list and therefore its
                        // file number.
                        FavoriteDirInfo fdi = getTargetFavoriteSubDirInfo(inRenameBeforeDir);
                        fdi.mFavoriteDirName = sNewDirName;
                        outRenameAfter = sNewDirName;
                        bRes = true;
                    }
                }
            }
            catch { }

            return bRes;
        }

        /// <summary>
        /// トップのお気に入りFavoriteDirInfoを取得。
        /// </summary>
        /// <returns></returns>
        public FavoriteDirInfo getFavoriteTopDirInfo()
        {
            // Returns the live object, so a caller's changes are what saveBookmarkLog writes.
            return mFavoriteTopInfo;
        }

        /// <summary>
        /// お気に入りのサブ群のFavoriteDirInfoリストを取得。
        /// </summary>
        /// <returns></returns>
        public List<FavoriteDirInfo> getFavoritSubDirInfo()
        {
            // Returns the live list, not a copy; adding or removing through it changes what is
            // saved and searched.
            return mFavoriteSubInfoList;
        }

        /// <summary>
        /// 指定のファイルが入っているか。
        /// </summary>
        /// <param name="inList"></param>
        /// <returns></returns>
        private bool isContainBookmarkFile(List<string> inList)
        {
            bool bRes = false;
            try
            {
                // A null or empty list counts as no duplicate.
                if (inList != null && inList.Count > 0)
                {
                    //重複チェック
                    Predicate<string> findFile = isContainFile;
                    // Find returns the first entry equal to mBookmarkFile ignoring case, or null
                    // when none matches.
                    string sRes = inList.Find(findFile);
                    if (sRes != null)
                    {
                        bRes = true;
                    }
                }
            }
            catch { }

            return bRes;
        }

        /// <summary>
        /// 指定のファイルが含まれているか。
        /// </summary>
        /// <param name="inFilePath"></param>
        /// <returns></returns>
        private bool isContainFile(string inFilePath)
        {
            bool bRes = false;

            // Comparing the upper-cased forms makes the match case-insensitive; mBookmarkFile must
            // be set before this runs.
            if (inFilePath.ToUpper() == mBookmarkFile.ToUpper())
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// お気に入りのサブディレクトリからターゲットのFolderの情報を取得。
        /// </summary>
        /// <param name="inFavoriteSubDir"></param>
        /// <returns></returns>
        public FavoriteDirInfo getTargetFavoriteSubDirInfo(string inFavoriteSubDir)
        {
            FavoriteDirInfo fdi = null;
            try
            {
                if (inFavoriteSubDir != null)
                {
                    // Set before Find because isContainDir compares against this field; the value
                    // stays set after the call returns.
                    mTargetFavoriteSubDir = inFavoriteSubDir;
                    Predicate<FavoriteDirInfo> findDir = isContainDir;
                    // Returns the first folder whose name matches ignoring case, or null.
                    fdi = mFavoriteSubInfoList.Find(findDir);
                }

            }
            catch { }
            return fdi;
        }

        /// <summary>
        /// ターゲットのDirが含まれているか。
        /// </summary>
        /// <param name="inSubDir"></param>
        /// <returns></returns>
        private bool isContainDir(FavoriteDirInfo inSubDir)
        {
            bool bRes = false;

            if (inSubDir.mFavoriteDirName.ToUpper() == mTargetFavoriteSubDir.ToUpper())
            {
                bRes = true;
            }

            return bRes;
        }

        /// <summary>
        /// お気に入りのサブ群を名前のリストで取得。
        /// </summary>
        /// <returns></returns>
        private List<string> getFavoriteSubDirNameList()
        {
            List<string> sSubDirNameList = null;

            try
            {
                // Returns null, not an empty list, when there are no sub-folders; the names follow
                // list order.
                if (mFavoriteSubInfoList != null && mFavoriteSubInfoList.Count > 0)
                {
                    sSubDirNameList = new List<string>();

                    foreach (FavoriteDirInfo fdi in mFavoriteSubInfoList)
                    {
                        sSubDirNameList.Add(fdi.mFavoriteDirName);
                    }
                }
            }
            catch { }

            return sSubDirNameList;
        }
    }
}
