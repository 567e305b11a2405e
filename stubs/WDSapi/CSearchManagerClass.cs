// Windows Search の相互運用 (WDSapi.CSearchManagerClass) の代わり
using System;

namespace WDSapi
{
    /// <summary>
    /// 検索マネージャ
    /// </summary>
    public class CSearchManagerClass : CSearchManager
    {
        public CSearchCatalogManager GetCatalog(string pszCatalog)
        {
            throw new NotImplementedException("search: WDS stand-in GetCatalog");
        }
    }
}
