namespace LeafThrough
{
    /// <summary>
    /// 使用許諾ダイアログ (評価版)。
    /// </summary>
    public class CLICAgreeDialogForEvaluateVer : License.CLICAgreeDialogBase
    {
        public CLICAgreeDialogForEvaluateVer()
            : base("Evaluation Version")
        {
        }
    }
}
