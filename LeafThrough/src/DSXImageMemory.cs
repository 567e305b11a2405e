namespace LeafThrough
{
    /// <summary>
    /// メモリ上に描画したページ画像
    /// </summary>
    public class DSXImageMemory
    {
        /// <summary>画像のデータ</summary>
        public byte[] Memory { get; set; }
    }
}
