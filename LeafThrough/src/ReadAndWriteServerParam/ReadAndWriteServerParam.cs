namespace ReadAndWriteServerParam
{
    /// <summary>
    /// サーバ側の設定の読み書き。
    /// </summary>
    public class ReadAndWriteServerParam
    {
    }
}
