using System;

namespace LeafThrough
{
    /// <summary>
    /// プレビューファイル名
    /// </summary>
    public class FastMultiViewerPreviewFileName
    {
        /// <summary>
        /// パスのUNCパスを取得する(ローカルのパスは空文字)
        /// </summary>
        public static string GetUNCPath(string path)
        {
            throw new NotImplementedException("servers: FastMultiViewerPreviewFileName.GetUNCPath");
        }
    }
}
