namespace FENDADEX.EV.Setup.ConsoleApplication
{
    /// <summary>
    /// サーバー情報クラス (clsMain が生成するだけで、使うメンバーはない)
    /// </summary>
    public class clsServerInfo
    {
    }
}
