// OLE DB データリーダー (System.Data.OleDb.OleDbDataReader) の代わり: Windows Search の代わりの答えを一行ずつ読む。
// 名前空間の理由は OleDbConnection.cs を参照。
using System;
using System.Collections.Generic;

namespace LeafThrough.SearchByKeyword
{
    /// <summary>
    /// 検索結果のリーダー (行は読むたびに探す)
    /// </summary>
    public class OleDbDataReader : IDisposable
    {
        private IEnumerator<string[]> mRows;

        internal OleDbDataReader(IEnumerable<string[]> rows)
        {
            mRows = rows.GetEnumerator();
        }

        /// <summary>
        /// 次の行へ進む。行が無ければ false。
        /// </summary>
        public bool Read()
        {
            if (mRows == null)
            {
                throw new InvalidOperationException("リーダーは閉じられています。");
            }
            return mRows.MoveNext();
        }

        /// <summary>
        /// 今の行の列の値
        /// </summary>
        public string GetString(int ordinal)
        {
            // Unlike OleDbDataReader, which throws InvalidOperationException with no current row
            // or after Close, this stub checks neither.
            return mRows.Current[ordinal];
        }

        public void Close()
        {
            if (mRows != null)
            {
                mRows.Dispose();
                mRows = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
