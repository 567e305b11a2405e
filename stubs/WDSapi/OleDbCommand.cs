// OLE DB コマンド (System.Data.OleDb.OleDbCommand) の代わり: SQL を Windows Search の代わり (SystemIndex) に渡す。
// 名前空間の理由は OleDbConnection.cs を参照。
using System;
using WDSapi;

namespace LeafThrough.SearchByKeyword
{
    /// <summary>
    /// OLE DB コマンド
    /// </summary>
    public class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        /// <summary>
        /// SQL を実行して結果を読むリーダーを返す。解けない SQL はここで例外。
        /// </summary>
        public OleDbDataReader ExecuteReader()
        {
            if (Connection == null || !Connection.IsOpen)
            {
                throw new InvalidOperationException("接続が開かれていません。");
            }
            return new OleDbDataReader(SystemIndex.Execute(CommandText));
        }
    }
}
