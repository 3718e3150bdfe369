/*
 * Implements a calendar event whose date, frequency, display and action settings are held as plain
 * properties. The text constructor fills in a one-off, visible and editable event. Clone copies
 * every calendar property into a new instance. Recurrence updates are handed to the shared helper
 * in CalendarEvent.Utils.
 */
using System;
using System.Drawing;

namespace Config.Entities
{
  public class CustomEvent : CalendarEvent.ICalendarEvent
  {
    public virtual int Id { get; protected set; }

    #region Calendar events implementation

    public virtual DateTime Date { get; set; }
    public virtual CalendarEvent.Frequency Frequency { get; set; }
    
    public virtual bool AllDay { get; set; }
    public virtual bool TriggerOnExactDayOnly { get; set; }
    public virtual string Source { get; set; }
    public virtual string Title { get; set; }
    public virtual CalendarEvent.AutoAction AutoAction { get; set; }
    public virtual string Parameters { get; set; }

    public virtual int Rank { get; set; }
    public virtual bool Hidden { get; set; }
    public virtual bool ReadOnly { get; set; }
    /// <summary>
    /// Colours are held as ARGB integers rather than Color values, and the constructor converts
    /// them with ToArgb.
    /// </summary>
    public virtual int BackColor { get; set; }
    public virtual int TextColor { get; set; }
    public virtual bool TooltipEnabled { get; set; }

    public virtual CalendarEvent.CustomRecurringFrequenciesHandler CustomRecurringFunction { get; set; }
    
    #endregion

    public CustomEvent()
    {
    }

    /// <summary>
    /// The new event fires once at the given time and is not all-day. It has source "Calendar",
    /// rank 2, no auto action and empty parameters, and shows white text on a red background with
    /// tooltips on.
    /// </summary>
    public CustomEvent(DateTime dateTime, string text)
    {
      Date = dateTime;
      Frequency = CalendarEvent.Frequency.Once;

      AllDay = false;
      TriggerOnExactDayOnly = false;
      Source = "Calendar";
      Title = text;
      AutoAction = CalendarEvent.AutoAction.None;
      Parameters = string.Empty;

      Rank = 2;
      Hidden = false;
      ReadOnly = false;
      BackColor = Color.FromArgb(255, 80, 80).ToArgb();
      TextColor = Color.White.ToArgb();
      TooltipEnabled = true;
      CustomRecurringFunction = null;
    }

    /// <summary>
    /// Id is not copied, so the clone has no Id of its own yet. The recurrence delegate is shared
    /// with the original, not duplicated.
    /// </summary>
    public virtual CalendarEvent.ICalendarEvent Clone()
    {
      CustomEvent clone = new CustomEvent();
      clone.Date = Date;
      clone.Frequency = Frequency;

      clone.AllDay = AllDay;
      clone.TriggerOnExactDayOnly = TriggerOnExactDayOnly;
      clone.Source = Source;
      clone.Title = Title;
      clone.AutoAction = AutoAction;
      clone.Parameters = Parameters;

      clone.Rank = Rank;
      clone.Hidden = Hidden;
      clone.ReadOnly = ReadOnly;
      clone.BackColor = BackColor;
      clone.TextColor = TextColor;
      clone.TooltipEnabled = TooltipEnabled;

      clone.CustomRecurringFunction = CustomRecurringFunction;

      return clone;
    }

    public virtual bool UpdateRecurringDate(DateTime currentDate)
    {
      return CalendarEvent.Utils.UpdateRecurringDate(this, currentDate);
    }

    public override string ToString()
    {
      return Title;
    }    
  }
}
