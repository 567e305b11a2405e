/*
 * Sorts ListView rows by the text of column Key. It tries whole numbers first, then dates, then
 * plain string order, and negates the result when Order is Descending.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace LeafThrough
{
    /// <summary>
    /// リストビューの列の並べ替え
    /// </summary>
    public class ListViewSort : IComparer
    {
        /// <summary>並べ替える列</summary>
        public int Key { get; set; }
        /// <summary>並べ替えの順序</summary>
        public SortOrder Order { get; set; }

        /// <summary>
        /// ２つの行を Key 列の値(サイズは数値、日時は日時)で比べる
        /// </summary>
        public int Compare(object x, object y)
        {
            string textX = GetText((ListViewItem)x);
            string textY = GetText((ListViewItem)y);
            int result;
            long numX, numY;
            DateTime dateX, dateY;
            // Both cells must parse, and " KB" is stripped first, so "12 KB" sorts after "3 KB" by
            // value rather than as text.
            if (long.TryParse(textX.Replace(" KB", ""), out numX) && long.TryParse(textY.Replace(" KB", ""), out numY))
            {
                result = numX.CompareTo(numY);
            }
            else if (DateTime.TryParse(textX, out dateX) && DateTime.TryParse(textY, out dateY))
            {
                result = dateX.CompareTo(dateY);
            }
            else
            {
                // Reached when the two cells are of different kinds, such as a number and a date.
                result = string.Compare(textX, textY);
            }
            return (Order == SortOrder.Descending) ? -result : result;
        }

        private string GetText(ListViewItem item)
        {
            // A row with fewer sub-items than Key compares as an empty string.
            return (Key < item.SubItems.Count) ? item.SubItems[Key].Text : "";
        }
    }
}
