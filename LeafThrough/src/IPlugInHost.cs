namespace LeafThroughPlugIn
{
    /// <summary>
    /// Plug-In のホスト(Form1)が実装するインターフェイス
    /// </summary>
    public interface IPlugInHost
    {
    }
}
