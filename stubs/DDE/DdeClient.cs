// DDE クライアント (Handshake.DdeClient: 開いたアプリケーションへ DDE でコマンドを送る) の代わり
using System;

namespace Handshake
{
    /// <summary>
    /// DDE クライアント
    /// </summary>
    public class DdeClient : IDisposable
    {
        /// <summary>
        /// DDE を初期化する。
        /// </summary>
        public void Initialize(int inTimeoutSec)
        {
            throw new NotImplementedException("files: DdeClient.Initialize");
        }

        /// <summary>
        /// サービス名・トピック名で会話を開始する。
        /// </summary>
        public void Connect(string inService, string inTopic)
        {
            throw new NotImplementedException("files: DdeClient.Connect");
        }

        /// <summary>
        /// コマンドを送る。
        /// </summary>
        public void Execute(string inCommand)
        {
            throw new NotImplementedException("files: DdeClient.Execute");
        }

        /// <summary>
        /// 会話を終了する。
        /// </summary>
        public void Dispose()
        {
            throw new NotImplementedException("files: DdeClient.Dispose");
        }
    }
}
