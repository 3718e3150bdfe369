using System;

using Config.Resources;

namespace Config.CalendarEvent
{
  /// <summary>
  /// Predefined actions for calendar events.
  /// </summary>
  public enum AutoAction
  {
    /// <summary>
    /// Returned by String2Action when no name matches; it is never produced by the search itself.
    /// </summary>
    Undefined,
    
    None,
    Notification,
    SendNotificationEvent = Notification,   // the calendar sends an event of the severity
    Warning,
    SendWarningEvent = Warning,
    Error,
    SendErrorEvent = Error,
    FatalErr,
    SendFatalEvent = FatalErr,
      
    InvokeBeforeCycle,    
    
    InvokeInsideCycle,     
    
    InvokeAfterCycle,
    
    BackupData,

    RedIfNotMatching,     // a holiday: the day is shown red
      
    /// <summary>
    /// The loops in Utils stop before Count, so new values must be added above it.
    /// </summary>
    Count                 // total number of enumerations, always last one
  }

  
  public enum Frequency
  {
    /// <summary>
    /// Used as a default frequency for calendar event
    /// </summary>
    Undefined,

    /// <summary> Just once as specified by date</summary>
    Once,
    Single = Once,

    /// <summary> Yearly on the same date as specified by date</summary>
    Yearly,

    /// <summary>Monthly on the same day and date as specified by date</summary>
    Monthly,

    /// <summary>Weekly on the same day and date as specified by date</summary>
    Weekly,

    /// <summary>Every Tuesday and Thursday</summary>
    EveryTuTh,
    
    /// <summary>Every Monday, Wednesday and Friday</summary>
    EveryMoWeFr,
    
    /// <summary>Every working day: Monday, Tuesday, Wednesday, Thursday, Friday</summary>
    EveryWkday,

    /// <summary>Daily from the day&amp;date specified by date</summary>
    Daily,
    
    /// <summary> Every work shift, i.e. every 8 hours.</summary>
    EveryShift,
    DayShiftEvent = EveryShift,   // three shifts a day, 8 hours apart

    /// <summary>Requires user to set custom recurring frequency: 
    /// hooked up delegate with function accepting the date and returning bool.</summary>
    Custom,
      
    /// <summary>
    /// Loop bound for String2Freq; keep new frequencies above it.
    /// </summary>
    Count   // total number of enumerations, always last one
  }
  
  /// <summary>
  /// Decides for a Custom event whether the given day matches.
  /// </summary>
  public delegate bool CustomRecurringFrequenciesHandler(ICalendarEvent evnt, DateTime day);

  public interface ICalendarEvent
  {
    DateTime Date { get; set; }
    Frequency Frequency { get; set; }
    bool AllDay { get; set; }
    bool TriggerOnExactDayOnly { get; set; }
    string Source { get; set; }
    string Title { get; set; }
    AutoAction AutoAction { get; set; }
    string Parameters { get; set; }
    int Rank { get; set; }
    bool Hidden { get; set; }
    bool ReadOnly { get; set; }
    int BackColor { get; set; }
    int TextColor { get; set; }
    bool TooltipEnabled { get; set; }
    CustomRecurringFrequenciesHandler CustomRecurringFunction { get; set; }
    
    /// <summary>
    /// Returns clone of itself
    /// </summary>
    ICalendarEvent Clone();
  }
  
  public class Utils
  {
    /// <summary>
    /// Uses the enum name, so renaming a member changes stored text.
    /// </summary>
    public static string Action2String(AutoAction action)
    {
      return action.ToString();
    }

    public static AutoAction String2Action(string astr)
    {
      // The search starts at None, so the text "Undefined" also gives Undefined.
      for (AutoAction t = AutoAction.None; t < AutoAction.Count; ++t)
      {
        if (Action2String(t) == astr)
          return t;
      }
      return AutoAction.Undefined;
    }

    /// <summary>
    /// Returns localized resource text, so the strings depend on the UI culture; Undefined and
    /// Count give an empty string.
    /// </summary>
    public static string Freq2String(Frequency f)
    {
      switch (f)
      {
        case Frequency.Custom: return Strings.Custom;
        case Frequency.Daily: return Strings.Daily;
        case Frequency.EveryMoWeFr: return Strings.Every_Mon_Wed_and_Fri;
        case Frequency.EveryTuTh: return Strings.Every_Tue_and_Thu;
        case Frequency.EveryWkday: return Strings.Every_Week_Day;
        case Frequency.EveryShift: return Strings.Every_shift;
        case Frequency.Monthly: return Strings.Every_Month;
        case Frequency.Once: return Strings.Once;
        case Frequency.Weekly: return Strings.Every_week;
        case Frequency.Yearly: return Strings.Every_year;
        default: return string.Empty;
      }
    }

    public static Frequency String2Freq(string fstr)
    {
      // Matches the localized text, so text saved under another culture gives Undefined.
      for (Frequency t = Frequency.Once; t < Frequency.Count; ++t)
      {
        if (Freq2String(t) == fstr)
          return t;
      }
      return Frequency.Undefined;
    }

    /// <summary>
    /// Determines whether dt date exactly matches one of frequency specified cases
    /// </summary>
    /// <param name="evnt"> instance of the ICalendarEvent to be examined</param>
    /// <param name="dt"> arbitrary date to match</param>
    public static bool DayMatchesExactly(ICalendarEvent evnt, DateTime dt)
    {
      var dateDayOfWeek = dt.DayOfWeek;

      switch (evnt.Frequency)
      {
        case Frequency.EveryShift:
          // Shifts run from Sunday 22:00 to Friday 22:00; the hour comes from the event's own
          // time, not from dt.
          return ((dateDayOfWeek == DayOfWeek.Sunday && evnt.Date.Hour >= 22) ||
            (dateDayOfWeek == DayOfWeek.Monday) ||
            (dateDayOfWeek == DayOfWeek.Tuesday) ||
            (dateDayOfWeek == DayOfWeek.Wednesday) ||
            (dateDayOfWeek == DayOfWeek.Thursday) ||
            (dateDayOfWeek == DayOfWeek.Friday && evnt.Date.Hour < 22));

        case Frequency.Daily: return true;

        case Frequency.EveryMoWeFr:
          return (dateDayOfWeek == DayOfWeek.Monday ||
            dateDayOfWeek == DayOfWeek.Wednesday ||
            dateDayOfWeek == DayOfWeek.Friday);

        case Frequency.EveryTuTh:
          return (dateDayOfWeek == DayOfWeek.Tuesday ||
            dateDayOfWeek == DayOfWeek.Thursday);

        case Frequency.EveryWkday:
          return (dateDayOfWeek != DayOfWeek.Saturday && dateDayOfWeek != DayOfWeek.Sunday);

        case Frequency.Weekly: return (evnt.Date.DayOfWeek == dateDayOfWeek);

        // Days 29 to 31 never match in months that lack them.
        case Frequency.Monthly: return (evnt.Date.Day == dt.Day);

        case Frequency.Yearly: return (evnt.Date.Month == dt.Month && evnt.Date.Day == dt.Day);

        case Frequency.Once: return (evnt.Date.Year == dt.Year && evnt.Date.Month == dt.Month && evnt.Date.Day == dt.Day);

        // A Custom event with no handler never matches.
        case Frequency.Custom: return evnt.CustomRecurringFunction != null && evnt.CustomRecurringFunction(evnt, dt);
        
        default: return false;
      }
    }

    public static bool IsCalendarEventTrigerred(ICalendarEvent evnt, DateTime currentDate)
    {
      // An all-day event counts from midnight of its date.
      var EvntDateTime = evnt.AllDay ? new DateTime(evnt.Date.Year, evnt.Date.Month, evnt.Date.Day, 0, 0, 0) : evnt.Date;

      if (evnt.Frequency == Frequency.EveryShift)
      {
        var FirstShiftStart = EvntDateTime;
        var SecondShiftStart = EvntDateTime + TimeSpan.FromHours(8);
        var ThirdShiftStart = EvntDateTime + TimeSpan.FromHours(16);
        // Fires once the current time reaches the first shift start, which the later terms do not
        // change.
        return ((currentDate >= FirstShiftStart) || (currentDate >= FirstShiftStart)  || (currentDate >= ThirdShiftStart));
      }
      else if(!evnt.TriggerOnExactDayOnly)
      {
        // its trivial with non-recurring events
        return currentDate >= EvntDateTime;
      }
      else
      {
        // A recurring event must both be due and fall on a matching day.
        return (currentDate >= EvntDateTime) && DayMatchesExactly(evnt, currentDate);
      }
    }

    /// <summary>Updates recurring Date of the calendar event</summary>
    public static bool UpdateRecurringDate(ICalendarEvent evnt, DateTime currentDate)
    {
      switch (evnt.Frequency)
      {
        case Frequency.Yearly:
          // The loop runs at least once, so Date always advances even if it is already in the
          // future.
          do { evnt.Date = evnt.Date.AddYears(1); } while (evnt.Date <= currentDate);
          return true;
        case Frequency.Monthly:
          // AddMonths clamps the day, so the 31st becomes the 30th or earlier and stays there.
          do { evnt.Date = evnt.Date.AddMonths(1); } while (evnt.Date <= currentDate);
          return true;
        case Frequency.Weekly:
          do { evnt.Date += TimeSpan.FromDays(7); } while (evnt.Date <= currentDate);
          return true;
        case Frequency.EveryTuTh:
          do
          {
            // Steps one day at a time until the date is both later and on Tuesday or Thursday;
            // Friday goes to the next Tuesday.
            evnt.Date += TimeSpan.FromDays(1);
          } while ((evnt.Date <= currentDate) ||
            (evnt.Date.DayOfWeek != DayOfWeek.Tuesday &&
            evnt.Date.DayOfWeek != DayOfWeek.Thursday));
          return true;
        case Frequency.EveryMoWeFr:
          do
          {
            evnt.Date += TimeSpan.FromDays(1);
          } while ((evnt.Date <= currentDate) ||
            (evnt.Date.DayOfWeek != DayOfWeek.Monday &&
            evnt.Date.DayOfWeek != DayOfWeek.Wednesday &&
            evnt.Date.DayOfWeek != DayOfWeek.Friday)); 
          return true;
        case Frequency.EveryWkday:
          do
          {
            evnt.Date += TimeSpan.FromDays(1);
          } while ((evnt.Date <= currentDate) ||
            (evnt.Date.DayOfWeek == DayOfWeek.Saturday) ||
            (evnt.Date.DayOfWeek == DayOfWeek.Sunday));
          return true;
        case Frequency.Daily:
          do { evnt.Date += TimeSpan.FromDays(1); } while (evnt.Date <= currentDate);
          return true;
        case Frequency.EveryShift:
          // Steps 8 hours at a time with no check on the weekday, unlike DayMatchesExactly.
          do { evnt.Date += new TimeSpan(0, 8, 0, 0); } while (evnt.Date <= currentDate);
          return true;
        default:
          return false;
      }
    }  // UpdateRecurringDate()
  }  // class Utils
}
