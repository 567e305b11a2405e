using System;
using System.Collections.Generic;

namespace LeafThrough
{
    /// <summary>
    /// お気に入りファイル(.ltf)のコンテナ
    /// </summary>
    public class DSXContainer
    {
        /// <summary>元ファイルを保存するか</summary>
        public static bool saveOriginalFileSw;
        /// <summary>元画像をJPEG圧縮して保存するか</summary>
        public static bool saveOriginalImageCompressSW;

        /// <summary>コンテナを開く</summary>
        public void Open(string path)
        {
            throw new NotImplementedException("viewer: DSXContainer.Open");
        }

        /// <summary>ヘッダーを読む</summary>
        public List<string> ReadHeader()
        {
            throw new NotImplementedException("viewer: DSXContainer.ReadHeader");
        }

        /// <summary>プレビューを読む(進捗を progress に書く)</summary>
        public void ReadPreviews(ref int progress)
        {
            throw new NotImplementedException("viewer: DSXContainer.ReadPreviews");
        }

        /// <summary>クリッカブルマップのファイル一覧</summary>
        public List<string> GetClikableMapFileList()
        {
            throw new NotImplementedException("viewer: DSXContainer.GetClikableMapFileList");
        }

        /// <summary>クリッカブルマップを取得する</summary>
        public ClickableMap GetClickableMap(string path)
        {
            throw new NotImplementedException("viewer: DSXContainer.GetClickableMap");
        }

        /// <summary>オブジェクトを追加する</summary>
        public void Add(DSXObject dsxObject)
        {
            throw new NotImplementedException("viewer: DSXContainer.Add");
        }

        /// <summary>コンテナを保存する</summary>
        public void Save(string path)
        {
            throw new NotImplementedException("viewer: DSXContainer.Save");
        }
    }
}
