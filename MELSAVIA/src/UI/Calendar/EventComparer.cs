using System;
using System.Collections.Generic;

using Config.CalendarEvent;

namespace MELSAVIA.UI.Calendar
{
    class EventComparer : IComparer<ICalendarEvent>
    {
        /// <summary>
        /// Rank orders first, then the date is compared by year, then month, then day. The final
        /// Rank compare always returns 0 at that point.
        /// </summary>
        public int Compare(ICalendarEvent x, ICalendarEvent y)
        {
            int result = x.Rank.CompareTo(y.Rank);
            if (result != 0)
                return result;

            result = x.Date.Year.CompareTo(y.Date.Year);
            if (result != 0)
                return result;

            result = x.Date.Month.CompareTo(y.Date.Month);
            if (result != 0)
                return result;

            result = x.Date.Day.CompareTo(y.Date.Day);
            if (result != 0)
                return result;

            result = x.Date.Hour.CompareTo(y.Date.Hour);
            if (result != 0)
                return result;

            result = x.Date.Minute.CompareTo(y.Date.Minute);
            if (result != 0)
                return result;

            return x.Rank.CompareTo(y.Rank);
        } // End public int Compare
    } // End class EventComparer : IComparer<ICalendarEvent>
} // End namespace MELSAVIA.UI.Calendar
