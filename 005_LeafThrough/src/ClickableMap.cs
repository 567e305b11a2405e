using System;

namespace LeafThrough
{
    /// <summary>
    /// クリッカブルマップ(リンク)
    /// </summary>
    public class ClickableMap
    {
        /// <summary>
        /// クリッカブルマップをファイルから読み込む
        /// </summary>
        public void Load(string path)
        {
            throw new NotImplementedException("viewer: ClickableMap.Load");
        }
    }
}
