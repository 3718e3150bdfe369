using System;
using System.Collections;

namespace Common.Forms
{
    /// <summary>
    /// Sorts list view items by a column holding "Name Surname": by the whole text for Ascending and
    /// Descending, by the surname (the last word, then the whole text) for SurnameAscending and
    /// SurnameDescending.
    /// </summary>
    public class LviNameSurnameColumnComparer : IComparer
    {
        private readonly int column;
        private readonly MySortOrder sortOrder;

        public LviNameSurnameColumnComparer(int column, MySortOrder sortOrder)
        {
            this.column = column;
            this.sortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            string textX = LviTextColumnComparer.ColumnText(x, column);
            string textY = LviTextColumnComparer.ColumnText(y, column);
            int result = 0;
            if (sortOrder == MySortOrder.SurnameAscending || sortOrder == MySortOrder.SurnameDescending)
            {
                result = string.Compare(Surname(textX), Surname(textY), StringComparison.CurrentCultureIgnoreCase);
            }
            if (result == 0)
            {
                result = string.Compare(textX, textY, StringComparison.CurrentCultureIgnoreCase);
            }
            return (sortOrder == MySortOrder.Descending || sortOrder == MySortOrder.SurnameDescending) ? -result : result;
        }

        private static string Surname(string fullName)
        {
            string[] words = fullName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return words.Length > 0 ? words[words.Length - 1] : string.Empty;
        }
    }
}
