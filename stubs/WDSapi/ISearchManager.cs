// Windows Search の相互運用 (WDSapi.ISearchManager) の代わり
namespace WDSapi
{
    /// <summary>
    /// 検索マネージャ: カタログを名前で開く
    /// </summary>
    public interface ISearchManager
    {
        CSearchCatalogManager GetCatalog(string pszCatalog);
    }
}
