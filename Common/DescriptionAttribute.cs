using System;

namespace Common
{
    /// <summary>
    /// The text shown for an enum value (or other member) in place of its name; GetDescription
    /// reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DescriptionAttribute : Attribute
    {
        public string Description { get; private set; }

        public DescriptionAttribute(string description)
        {
            Description = description;
        }
    }
}
