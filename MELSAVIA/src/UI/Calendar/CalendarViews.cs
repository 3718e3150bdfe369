/*
 * Month is 1 and Day 2; the default value 0 names neither.
 */
namespace MELSAVIA.UI.Calendar
{
    public enum CalendarViews { Month = 1, Day = 2 }
}
