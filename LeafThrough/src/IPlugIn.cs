namespace LeafThroughPlugIn
{
    /// <summary>
    /// Plug-In が実装するインターフェイス
    /// </summary>
    public interface IPlugIn
    {
        /// <summary>
        /// プラグインが接続するホスト
        /// </summary>
        IPlugInHost Host { get; set; }
    }
}
