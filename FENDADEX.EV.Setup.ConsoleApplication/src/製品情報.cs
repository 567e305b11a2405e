namespace FENDADEX.Foundation.Install
{
    /// <summary>
    /// インストールされている製品の情報 (呼び出し元は件数だけを使う)
    /// </summary>
    public class 製品情報
    {
    }
}
