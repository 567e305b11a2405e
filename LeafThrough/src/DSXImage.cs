namespace LeafThrough
{
    /// <summary>
    /// 文書の１ページの画像
    /// </summary>
    public class DSXImage
    {
        /// <summary>ページ番号(1～)</summary>
        public int PageNum { get; set; }
        /// <summary>ページ画像のファイルのパス</summary>
        public string FilePath { get; set; }
    }
}
