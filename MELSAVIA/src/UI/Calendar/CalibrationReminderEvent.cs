using System;

using Config;
using Config.CalendarEvent;
using MELSAVIA.Resources;

namespace MELSAVIA.UI.Calendar
{
    /// <summary>
    /// A reminder that counterparts CalibrationDueDateEvent; it is hidden by default, so it appears
    /// in the month view but not in the list.
    /// </summary>
    public class CalibrationReminderEvent : ICalendarEvent
    {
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

        // This ctor sets defaults which can be *overridden* by overriden ParseCalendarFile in MELSAVIAApp
        public CalibrationReminderEvent(bool daily = false)
        {
            // A daily reminder sends a warning, while the weekly default only sends a
            // notification.
            Frequency = daily ? Frequency.Daily : Frequency.Weekly;
            AllDay = true;
            TriggerOnExactDayOnly = false;
            AutoAction = daily ? AutoAction.SendWarningEvent : AutoAction.SendNotificationEvent;
            Parameters = string.Empty;
            Rank = 1;
            Hidden = true;
            ReadOnly = true;
            BackColor = System.Drawing.Color.FromArgb(160, 0, 0).ToArgb();
            TextColor = System.Drawing.Color.White.ToArgb();
            TooltipEnabled = true;

            // Don't set CustomRecurringFunction to within constructor as ICalendarEvent implementations
            // with custom recurring events (such as CalibrationEvent and TemperatureCalibrationEvent)
            // are usually not equipped (i.e. don't have available) to all CalendarEventParameters
            // refererences when this constructor is called (in calling constructors)
        }

        public CalibrationReminderEvent(DateTime date, string source, string text, bool daily = false)
            : this(daily)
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
            return new CalibrationReminderEvent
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

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Source))
                return Title;
            return string.Format("{0}: {1}", Source, Title);
        }
    } // End public class CalibrationReminderEvent : ICalendarEvent
} // End namespace MELSAVIA.UI.Calendar
