using System;

using Config;
using Config.CalendarEvent;
using MELSAVIA.Resources;

namespace MELSAVIA.UI.Calendar
{
    /// <summary>
    /// This event is generated in UI since only UI can deal with and process PreReqDbEntries.
    /// No monitoring at all is necessary; it can be a persistent object.
    /// This event should be, together with its CalibrationReminderEvents counterpart, handled in ServeCalendarEvents
    /// as a separate case.
    /// </summary>
    public class CalibrationDueDateEvent : ICalendarEvent
    {
        /// <summary>
        /// Default settings: a single, all-day, read-only Error event shown in dark red.
        /// </summary>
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

        public CustomRecurringFrequenciesHandler CustomRecurringFunction
        {
            get;
            set;
        }

        /// <summary>
        /// CustomRecurringFunction is left null here; Clone copies the same handler reference.
        /// </summary>
        public CalibrationDueDateEvent()
        {
            Frequency = Frequency.Single;
            AllDay = true;
            TriggerOnExactDayOnly = false;
            AutoAction = AutoAction.SendErrorEvent;
            Parameters = string.Empty;
            Rank = 1;
            Hidden = false;
            ReadOnly = true;
            BackColor = System.Drawing.Color.FromArgb(160, 0, 0).ToArgb();
            TextColor = System.Drawing.Color.White.ToArgb();
            TooltipEnabled = true;

            // Don't set CustomRecurringFunction to within constructor as ICalendarEvent implementations
            // with custom recurring events (such as CalibrationEvent and TemperatureCalibrationEvent)
            // are usually not equipped (i.e. don't have available) to all CalendarEventParameters
            // refererences when this constructor is called (in calling constructors)
        }

        public CalibrationDueDateEvent(DateTime date, string source, string text)
            : this()
        {
            Date = date;
            Source = source;
            Title = text;
        }

        // Must be defined in every class which implements ICalendarEvent interface
        // so that another instance of an ICalendarEvent can be created (and returned)
        public ICalendarEvent Clone()
        {
            // The copy is shallow: the CustomRecurringFunction delegate is shared with the source,
            // while all other members are values or strings.
            return new CalibrationDueDateEvent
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
                CustomRecurringFunction = this.CustomRecurringFunction,
            };
        } // End public ICalendarEvent Clone()

        /// <summary>
        /// Without a Source only the Title is shown; otherwise the text is "Source: Title".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Source))
                return Title;
            return string.Format("{0}: {1}", Source, Title);
        }
    } // End public class CalibrationDueDateEvent : ICalendarEvent
} // End namespace MELSAVIA.UI.Calendar
