// Windows Search の相互運用 (WDSapi.ISearchCatalogManager) の代わり
namespace WDSapi
{
    /// <summary>
    /// カタログ マネージャ: クエリ ヘルパを返す
    /// </summary>
    public interface ISearchCatalogManager
    {
        CSearchQueryHelper GetQueryHelper();
    }
}
