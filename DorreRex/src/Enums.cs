using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace DorreRex
{
    public static class Enums
    {
        /// <summary>
        /// Converts a dll enumerated name to a properly formatted
        /// api string for setting
        /// </summary>
        /// <param name="en">Enumerated listing from dll code that describes a setting of some sort</param>
        /// <returns>String representation for byte instruction args list</returns>
        public static string ToApiEnum(this Enum en)
        {            
            // Uses the first Description attribute when present, otherwise the enum name. A value
            // with no named member finds no member and falls back to its ToString text.
            MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs != null && attrs.Length > 0)
                {
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }
            return en.ToString();
        }

        /// <summary>
        /// Reverse of ToApiEnum. A field with a Description matches only that text, and a field
        /// without one matches only its name. Both comparisons are ordinal and case-sensitive. No
        /// match throws ArgumentException.
        /// </summary>
        public static T ToDLLEnum<T>(this string description)
        {
            var type = typeof(T);
            // T must be an enum type, otherwise InvalidOperationException is thrown.
            if (!type.IsEnum) 
                throw new InvalidOperationException();
            foreach (var field in type.GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(field, 
                    typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }
            throw new ArgumentException("Not found.", "description");
        }
    }
}
