namespace LeafThrough
{
    /// <summary>
    /// WebDAVサーバー上のファイルのプレビュー
    /// </summary>
    public class WebDAVPreview : Preview
    {
        public WebDAVPreview(string target)
            : base(target)
        {
        }
    }
}
