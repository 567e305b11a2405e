namespace LeafThrough
{
    /// <summary>
    /// ごみ箱
    /// </summary>
    public class TrashBox
    {
        /// <summary>
        /// ファイルまたはフォルダをごみ箱へ移動する
        /// </summary>
        /// <param name="path">対象のパス</param>
        public static void Move(string path)
        {
            new FileOperation().Delete(path);
        }
    }
}
