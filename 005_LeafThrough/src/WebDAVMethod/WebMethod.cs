namespace LeafThrough.WebDAVMethod
{
    /// <summary>
    /// WebDAV サーバ接続時に使用するクラス。
    /// </summary>
    public class WebMethod
    {
    }
}
