/*
 * Extension helpers for reading grid XML. They fetch required child elements and parse their text
 * as an int, float or enum. Whenever an element is missing or its text cannot be parsed, they
 * throw InvalidStaticDataException with one shared message.
 */
using System;
using System.Xml.Linq;
using System.Globalization;

namespace RENSAREN.Core.Compability.Gameplay.Levelrepresentation
{
    public static class GridImportXElementExtension
    {
        public static XElement GetElement(this XElement element, string childName)
        {
            // Returns the first direct child with this name; deeper descendants are not searched.
            var child = element.Element(childName);

            if (child == null)
                throw new global::RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException("Not a valid grid xml file");

            return child;
        }

        public static int ParseInt(this XElement element)
        {
            int result;

            // Invariant culture with NumberStyles.Integer allows surrounding whitespace and a
            // leading sign, so " -3 " gives -3, while "1,000" fails.
            if (!Int32.TryParse(element.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                throw new global::RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException("Not a valid grid xml file");

            return result;
        }

        internal static float ParseFloat(this XElement element)
        {
            float result;

            // Under invariant culture the decimal separator is a dot on every machine, so "1.5"
            // parses and "1,5" throws.
            if (!Single.TryParse(element.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                throw new global::RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException("Not a valid grid xml file");

            return result;
        }

        internal static T ParseEnum<T>(this XElement element)
        {
            try
            {
                // Enum.Parse here is case-sensitive and also accepts numeric strings as well as
                // member names.
                return (T)Enum.Parse(typeof(T), element.Value);
            }
            catch (ArgumentException)
            {
                throw new global::RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException("Not a valid grid xml file");
            }
        }
    }
}
