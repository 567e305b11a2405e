// Windows Search の相互運用 (WDSapi.CSearchQueryHelperClass) の代わり
namespace WDSapi
{
    /// <summary>
    /// クエリ ヘルパ: 利用者の検索語と絞り込み条件 (SQL の WHERE に続く AND ... の句) から
    /// SystemIndex への SQL (SELECT "System.ItemUrl" FROM "SystemIndex" WHERE ...) を作る。
    /// </summary>
    public class CSearchQueryHelperClass : CSearchQueryHelper
    {
        public string QueryWhereRestrictions { get; set; }

        public string GenerateSQLFromUserQuery(string pszQuery)
        {
            string where = "";
            if (pszQuery != null && pszQuery.Trim().Length > 0)
            {
                // 語はファイル名と本文 (すべてのプロパティ) から探す
                where = "CONTAINS(*,'" + pszQuery.Trim().Replace("'", "''") + "')";
            }
            string restrictions = (QueryWhereRestrictions ?? "").Trim();
            if (where.Length == 0 && restrictions.StartsWith("AND", System.StringComparison.OrdinalIgnoreCase))
            {
                restrictions = restrictions.Substring(3).Trim();
            }
            where = (where + " " + restrictions).Trim();

            string sql = "SELECT \"System.ItemUrl\" FROM \"" + SystemIndex.CatalogName + "\"";
            if (where.Length > 0)
            {
                sql += " WHERE " + where;
            }
            return sql;
        }
    }
}
