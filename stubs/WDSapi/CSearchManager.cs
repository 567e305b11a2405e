// Windows Search の相互運用 (WDSapi.CSearchManager) の代わり
namespace WDSapi
{
    /// <summary>
    /// 検索マネージャのコクラス インターフェイス
    /// </summary>
    public interface CSearchManager : ISearchManager
    {
    }
}
