namespace LeafThrough
{
    /// <summary>
    /// 使用許諾ダイアログ (スタンドアロン版)。
    /// </summary>
    public class CLICAgreeDialog : License.CLICAgreeDialogBase
    {
        public CLICAgreeDialog()
            : base("Standalone Version")
        {
        }
    }
}
