using System;
using System.IO;

namespace LeafThrough
{
    /// <summary>
    /// Amaterasu文書対応
    /// </summary>
    public class Amaterasu
    {
        /// <summary>
        /// Amaterasu文書対応の有無
        /// </summary>
        public static bool supportAmaterasu;

        /// <summary>
        /// Amaterasuのフォルダか判定
        /// (Amaterasu文書対応が有効で、ページ画像を直接持つフォルダ。閲覧プログラム liview に -image で渡す)
        /// </summary>
        public static bool IsAmaterasFolder(string path)
        {
            if (!supportAmaterasu || String.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return false;
            }
            foreach (string file in Directory.GetFiles(path))
            {
                if (Preview.GetFileTypeRaw(file) == Preview.FileType.FT_Image)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
