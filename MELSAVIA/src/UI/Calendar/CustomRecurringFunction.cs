/*
 * Attribute carrying a name and an optional description; when only a name is given, the
 * description is the empty string. Both values are fixed at construction and exposed read-only
 * through Name and Description.
 */
using System;

using Config.CalendarEvent;

namespace MELSAVIA.UI.Calendar
{
    public class CustomRecurringFunction : Attribute
    {
        readonly string _name;
        readonly string _description;

        public string Name
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public CustomRecurringFunction(string name, string description)
        {
            this._name = name;
            this._description = description;
        }

        public CustomRecurringFunction(string name)
        {
            this._name = name;
            this._description = "";
        }
    }
}
