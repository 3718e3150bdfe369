using System;
using System.Collections;
using System.Windows.Forms;

namespace Common.Forms
{
    /// <summary>
    /// Sorts list view items by the text of one column, ignoring case.
    /// </summary>
    public class LviTextColumnComparer : IComparer
    {
        private readonly int column;
        private readonly MySortOrder sortOrder;

        public LviTextColumnComparer(int column, MySortOrder sortOrder)
        {
            this.column = column;
            this.sortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            int result = string.Compare(ColumnText(x, column), ColumnText(y, column), StringComparison.CurrentCultureIgnoreCase);
            return (sortOrder == MySortOrder.Descending || sortOrder == MySortOrder.SurnameDescending) ? -result : result;
        }

        /// <summary>
        /// The text of the given column of a list view item; empty where the item has no such column.
        /// </summary>
        internal static string ColumnText(object item, int column)
        {
            ListViewItem lvi = item as ListViewItem;
            if (lvi == null || column < 0 || column >= lvi.SubItems.Count) return string.Empty;
            return lvi.SubItems[column].Text ?? string.Empty;
        }
    }
}
