using System;
using System.Reflection;

namespace Common
{
    /// <summary>
    /// Display texts of enum values: the Description attribute of the value, else its name.
    /// </summary>
    public static class GetDescription
    {
        /// <summary>
        /// Where several names stand for the value, the first of them that has a Description
        /// gives the text. A value that no name stands for gives its number, as Enum.ToString
        /// does.
        /// </summary>
        public static string ToDescription(this Enum value)
        {
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!value.Equals(field.GetValue(null)))
                    continue;
                DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (attribute != null)
                    return attribute.Description;
            }
            return value.ToString();
        }
    }
}
