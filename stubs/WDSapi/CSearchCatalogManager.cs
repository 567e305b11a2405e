// Windows Search の相互運用 (WDSapi.CSearchCatalogManager) の代わり
namespace WDSapi
{
    /// <summary>
    /// カタログ マネージャのコクラス インターフェイス
    /// </summary>
    public interface CSearchCatalogManager : ISearchCatalogManager
    {
    }
}
