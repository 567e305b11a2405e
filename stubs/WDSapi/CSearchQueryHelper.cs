// Windows Search の相互運用 (WDSapi.CSearchQueryHelper) の代わり
namespace WDSapi
{
    /// <summary>
    /// クエリ ヘルパのコクラス インターフェイス
    /// </summary>
    public interface CSearchQueryHelper : ISearchQueryHelper
    {
    }
}
