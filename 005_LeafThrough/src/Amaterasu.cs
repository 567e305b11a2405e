using System;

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
        /// </summary>
        public static bool IsAmaterasFolder(string path)
        {
            throw new NotImplementedException("viewer: IsAmaterasFolder");
        }
    }
}
