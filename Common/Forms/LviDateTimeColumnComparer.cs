using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Common.Forms
{
    /// <summary>
    /// Sorts list view items by the date and time written in one column (the current culture's
    /// format, or dd.MM.yyyy HH:mm as the lists write it). A text that is no date sorts before
    /// every date; two such texts compare as texts.
    /// </summary>
    public class LviDateTimeColumnComparer : IComparer
    {
        private static readonly string[] Formats = { "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm", "dd.MM.yyyy" };

        private readonly int column;
        private readonly MySortOrder sortOrder;

        public LviDateTimeColumnComparer(int column, MySortOrder sortOrder)
        {
            this.column = column;
            this.sortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            string textX = LviTextColumnComparer.ColumnText(x, column);
            string textY = LviTextColumnComparer.ColumnText(y, column);
            DateTime dateX, dateY;
            bool isDateX = TryParse(textX, out dateX);
            bool isDateY = TryParse(textY, out dateY);

            int result;
            if (isDateX && isDateY)
                result = dateX.CompareTo(dateY);
            else if (isDateX != isDateY)
                result = isDateX ? 1 : -1;
            else
                result = string.Compare(textX, textY, StringComparison.CurrentCultureIgnoreCase);

            return (sortOrder == MySortOrder.Descending || sortOrder == MySortOrder.SurnameDescending) ? -result : result;
        }

        private static bool TryParse(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text, Formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
        }
    }
}
