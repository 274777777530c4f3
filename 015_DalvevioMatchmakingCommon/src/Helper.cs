/*
 * Turns an enum value into the text of its [Description] attribute, or into the member name when
 * the attribute is absent.
 */
using Dalvevio.Matchmaking.Common.Enums;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Dalvevio.Matchmaking.Common
{
    public class Helper
    {
        public static string GetEnumDescription(Enum value)
        {
            // Finds the enum member field through its name, then reads attributes from that field,
            // because attributes belong to the field rather than to the value.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;
            return value.ToString();
        }
    }
}
