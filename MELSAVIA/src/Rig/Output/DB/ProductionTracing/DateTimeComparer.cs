/*
 * Orders DateTime values chronologically through DateTime.Compare, wherever an IComparer<DateTime>
 * is expected.
 */
using System;
using System.Collections.Generic;

namespace MELSAVIA.Rig.Output.DB.ProductionTracing
{
    class DateTimeComparer : IComparer<DateTime>
    {
        public int Compare(DateTime x, DateTime y)
        {
            // Compares ticks only, so UTC and local values are not converted first.
            return DateTime.Compare(x, y);
        }
    }
}
