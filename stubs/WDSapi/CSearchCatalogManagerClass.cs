// Windows Search の相互運用 (WDSapi.CSearchCatalogManagerClass) の代わり
namespace WDSapi
{
    /// <summary>
    /// カタログ SystemIndex のマネージャ
    /// </summary>
    public class CSearchCatalogManagerClass : CSearchCatalogManager
    {
        public CSearchQueryHelper GetQueryHelper()
        {
            return new CSearchQueryHelperClass();
        }
    }
}
