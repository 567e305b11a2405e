// OLE DB 接続 (System.Data.OleDb.OleDbConnection) の代わり: プロバイダ Search.CollatorDSO (Windows Search) だけを開く。
// Mono の OleDbConnection は作るだけで例外を投げ (その後ファイナライザがプロセスを落とす)、Windows の OLE DB プロバイダも無い。
// CallWDS は名前空間 LeafThrough.SearchByKeyword の中で using System.Data.OleDb; のもと OleDbConnection と書くので、
// C# の名前解決は using の名前空間より先にこの名前空間の型を見つけ、CallWDS のコードはそのままこの代わりを開く。
using System;
using System.Text.RegularExpressions;
using WDSapi;

namespace LeafThrough.SearchByKeyword
{
    /// <summary>
    /// OLE DB 接続
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        private readonly string mProvider;
        private bool mIsOpen;

        public OleDbConnection(string connectionString)
        {
            Match provider = Regex.Match(connectionString ?? "", @"(?:^|;)\s*Provider\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
            mProvider = provider.Success ? provider.Groups[1].Value.Trim() : "";
        }

        /// <summary>
        /// 接続を開く。このマシンに登録されているプロバイダは Search.CollatorDSO だけ。
        /// </summary>
        public void Open()
        {
            if (string.Compare(mProvider, SystemIndex.ProviderName, true) != 0)
            {
                throw new InvalidOperationException("プロバイダ '" + mProvider + "' はこのマシンに登録されていません。");
            }
            mIsOpen = true;
        }

        internal bool IsOpen
        {
            get { return mIsOpen; }
        }

        public void Close()
        {
            mIsOpen = false;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
