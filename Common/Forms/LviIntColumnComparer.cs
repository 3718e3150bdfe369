using System;
using System.Collections;

namespace Common.Forms
{
    /// <summary>
    /// Sorts list view items by the number in one column, so 9 comes before 10. Texts that are not
    /// whole numbers come before the numbers and are compared as text.
    /// </summary>
    public class LviIntColumnComparer : IComparer
    {
        private readonly int column;
        private readonly MySortOrder sortOrder;

        public LviIntColumnComparer(int column, MySortOrder sortOrder)
        {
            this.column = column;
            this.sortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            string textX = LviTextColumnComparer.ColumnText(x, column);
            string textY = LviTextColumnComparer.ColumnText(y, column);
            long numberX, numberY;
            bool isNumberX = long.TryParse(textX, out numberX);
            bool isNumberY = long.TryParse(textY, out numberY);
            int result;
            if (isNumberX && isNumberY)
                result = numberX.CompareTo(numberY);
            else if (isNumberX != isNumberY)
                result = isNumberX ? 1 : -1;
            else
                result = string.Compare(textX, textY, StringComparison.CurrentCultureIgnoreCase);
            return (sortOrder == MySortOrder.Descending || sortOrder == MySortOrder.SurnameDescending) ? -result : result;
        }
    }
}
