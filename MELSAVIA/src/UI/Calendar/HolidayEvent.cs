/*
 * Holds the settings of a holiday calendar event, starting from defaults for a read-only, all-day,
 * monthly entry, and can copy itself property by property. A separate comparer orders rectangles
 * by their vertical position alone.
 */
using System;
using System.Web;
using Config.CalendarEvent;
using System.Collections.Generic;
using System.Drawing;

namespace MELSAVIA.UI.Calendar {

    public class HolidayEvent : ICalendarEvent
    {

        #region [Members]

        public DateTime Date { get; set; }
        public Frequency Frequency { get; set; }
        public bool AllDay { get; set; }
        public bool TriggerOnExactDayOnly { get; set; }
        public string Source { get; set; }
        public string Title { get; set; }
        public AutoAction AutoAction { get; set; }
        public string Parameters { get; set; }
        public int Rank { get; set; }
        public bool Hidden { get; set; }
        public bool ReadOnly { get; set; }
        public int BackColor { get; set; }
        public int TextColor { get; set; }
        public bool TooltipEnabled { get; set; }
        public CustomRecurringFrequenciesHandler CustomRecurringFunction  { get; set; }

        #endregion
        #region [Constructors]

        /// <summary>
        /// Date, Title and CustomRecurringFunction keep their type defaults here, so Title starts
        /// as null until it is set.
        /// </summary>
        public HolidayEvent() {
            Frequency = Frequency.Monthly;
            AllDay = true;
            TriggerOnExactDayOnly = true;
            Source = "Calendar";
            AutoAction = AutoAction.RedIfNotMatching;
            Parameters = string.Empty;
            Rank = 1;
            Hidden = false;
            ReadOnly = true;
            BackColor = -11490561;
            TextColor = -1;
            TooltipEnabled = true;
        }

        #endregion
        #region [Public]

        /// <summary>
        /// Every property goes into a new instance, but the CustomRecurringFunction delegate is
        /// assigned as is, so the clone and the original share the same handler.
        /// </summary>
        public ICalendarEvent Clone()
        {
            return new HolidayEvent
            {
                Date = this.Date,
                Frequency = this.Frequency,
                AllDay = this.AllDay,
                TriggerOnExactDayOnly = this.TriggerOnExactDayOnly,
                Source = this.Source,
                Title = this.Title,
                AutoAction = this.AutoAction,
                Parameters = this.Parameters,
                Rank = this.Rank,
                Hidden = this.Hidden,
                ReadOnly = this.ReadOnly,
                BackColor = this.BackColor,
                TextColor = this.TextColor,
                TooltipEnabled = this.TooltipEnabled,
                CustomRecurringFunction = this.CustomRecurringFunction
            };
        }

        /// <summary>
        /// Returns null when Title was never set.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
        #endregion
    }

    public class RectangleComparer : IComparer<Rectangle>
    {

        /// <summary>
        /// Only the top edge is compared: Y=10 sorts before Y=25, and two rectangles with equal Y
        /// return 0 whatever their X or size.
        /// </summary>
        public int Compare(Rectangle x, Rectangle y)
        {
            return x.Y.CompareTo(y.Y);
        }
    }

}
