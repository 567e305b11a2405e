// Windows Search の相互運用 (WDSapi.ISearchQueryHelper) の代わり
namespace WDSapi
{
    /// <summary>
    /// クエリ ヘルパ: 利用者の検索語と絞り込み条件から SQL を作る
    /// </summary>
    public interface ISearchQueryHelper
    {
        string QueryWhereRestrictions { get; set; }

        string GenerateSQLFromUserQuery(string pszQuery);
    }
}
