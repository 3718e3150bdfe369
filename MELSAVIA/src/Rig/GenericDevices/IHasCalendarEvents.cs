/*
 * Declared without an access modifier, so it is internal. It returns a list of calendar events.
 */
using System.Collections.Generic;
using Config.CalendarEvent;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.GenericDevices
{
    interface IHasCalendarEvents
    {
        IList<ICalendarEvent> GetCalendarEvents();
    }
}
