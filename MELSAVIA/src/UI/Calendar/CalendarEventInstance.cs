using System;
using System.Drawing;

using Config.CalendarEvent;

namespace MELSAVIA.UI.Calendar
{
    /// <summary>
    /// Pairs one calendar event with the day it is drawn on and the rectangle it occupies there.
    /// </summary>
    internal class CalendarEventInstance
    {
        public ICalendarEvent Event { get; set; }

        public Rectangle EventArea { get; set; }

        public DateTime Date { get; set; }
    } // End internal class CalendarEventInstance
} // End namespace MELSAVIA.UI.Calendar
