using System.Windows.Forms;

namespace Common.Forms
{
    /// <summary>
    /// Helpers for list views whose columns are sorted by a click on the header.
    /// </summary>
    public static class ListViewExtensions
    {
        const string AscendingMark = " \u25B2";
        const string DescendingMark = " \u25BC";

        /// <summary>
        /// Marks the sorted column's header with an arrow, up for an ascending order and down for a
        /// descending one, and takes the arrow off every other column.
        /// </summary>
        /// <param name="listView">The list view whose headers are marked.</param>
        /// <param name="columnIndex">The sorted column; any other value marks no column.</param>
        /// <param name="order">The order the column is sorted in.</param>
        public static void SetSortIcon(this ListView listView, int columnIndex, MySortOrder order)
        {
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                ColumnHeader column = listView.Columns[i];
                string text = column.Text ?? string.Empty;
                if (text.EndsWith(AscendingMark) || text.EndsWith(DescendingMark))
                {
                    text = text.Substring(0, text.Length - AscendingMark.Length);
                }
                if (i == columnIndex)
                {
                    bool descending = order == MySortOrder.Descending || order == MySortOrder.SurnameDescending;
                    text += descending ? DescendingMark : AscendingMark;
                }
                column.Text = text;
            }
        }
    }
}
