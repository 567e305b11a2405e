/*
 * Carries one document for the viewer: its path, an optional display name and the 1-based page to
 * open. Its static helpers turn a list of paths into a list of these objects and back, keeping the
 * order.
 */
using System.Collections.Generic;

namespace LeafThrough
{
    /// <summary>
    /// ビュアーに表示するファイル
    /// </summary>
    public class DisplayFile
    {
        /// <summary>ファイルのパス</summary>
        public string filePath;
        /// <summary>表示名</summary>
        public string name;
        /// <summary>開くページ</summary>
        public int openPage;

        /// <summary>
        /// Leaves name null and openPage 0; SetFiles turns an openPage of 0 or 1 into the first
        /// page.
        /// </summary>
        public DisplayFile(string filePath)
        {
            this.filePath = filePath;
        }

        public DisplayFile(string filePath, int openPage, string name)
        {
            this.filePath = filePath;
            this.openPage = openPage;
            this.name = name;
        }

        /// <summary>
        /// パスのリストから表示ファイルのリストを作る
        /// </summary>
        public static List<DisplayFile> NewDisplayFile(List<string> files)
        {
            List<DisplayFile> displayFiles = new List<DisplayFile>();
            // Order is kept, and a null path is copied as it is; SetFiles later skips entries
            // whose path is null.
            foreach (string file in files)
            {
                displayFiles.Add(new DisplayFile(file));
            }
            return displayFiles;
        }

        /// <summary>
        /// 表示ファイルのリストからパスのリストを作る
        /// </summary>
        public static List<string> NewFileList(List<DisplayFile> displayFiles)
        {
            List<string> files = new List<string>();
            // Paths come back in list order, nulls included, so the result lines up index by index
            // with the input.
            foreach (DisplayFile displayFile in displayFiles)
            {
                files.Add(displayFile.filePath);
            }
            return files;
        }
    }
}
