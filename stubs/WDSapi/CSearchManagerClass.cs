// Windows Search の相互運用 (WDSapi.CSearchManagerClass) の代わり
using System.Runtime.InteropServices;

namespace WDSapi
{
    /// <summary>
    /// 検索マネージャ
    /// </summary>
    public class CSearchManagerClass : CSearchManager
    {
        /// <summary>
        /// 名前でカタログを開く。このマシンにあるカタログは SystemIndex だけ。
        /// </summary>
        public CSearchCatalogManager GetCatalog(string pszCatalog)
        {
            if (string.Compare(pszCatalog, SystemIndex.CatalogName, true) != 0)
            {
                throw new COMException("カタログ " + pszCatalog + " はありません。");
            }
            return new CSearchCatalogManagerClass();
        }
    }
}
