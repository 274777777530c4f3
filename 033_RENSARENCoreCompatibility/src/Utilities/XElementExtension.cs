/*
 * Typed XML attribute readers for static data. GetAttributeValue throws InvalidStaticDataException
 * when the attribute is missing, and the int and float readers build on it, throwing the same
 * exception type when the text does not parse. The OrDefault variants return the default only for
 * a missing attribute; a value that is present but cannot be parsed still throws.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using RENSAREN.Core.Compatibility.TextureCombinationConfig;

namespace RENSAREN.Core.Compatibility.Utilities
{
	public static class XElementExtension
	{
		public static string GetAttributeValue(this XElement element, string attributeName)
		{
			// The string converts to an XName with no namespace, so only attributes without a
			// namespace are found.
			XAttribute attribute = element.Attribute(attributeName);
			if (attribute == null)
			{
				throw new InvalidStaticDataException(String.Format("No such attribute {0}.", attributeName));
			}
			// An attribute that is present with empty text returns an empty string and is not
			// treated as missing.
			return attribute.Value;
		}

        public static string GetAttributeValueOrDefault(this XElement element, string attributeName, string @default)
        {
            try
            {
                // A missing attribute is detected through the exception thrown by
                // GetAttributeValue.
                return element.GetAttributeValue(attributeName);
            }
            catch (InvalidStaticDataException)
            {
                return @default;
            }
        }

        public static int GetIntAttribute(this XElement element, string attributeName)
		{
			string attributeValue = element.GetAttributeValue(attributeName);
			int result;
			// This uses the current culture with integer style, so "42" and " -7" parse, while
			// "4.0" or a value outside the Int32 range fails and throws.
			if (!Int32.TryParse(attributeValue, out result))
			{
				throw new InvalidStaticDataException(String.Format("{0} is not an integer value", attributeName));
			}
			return result;
		}

        public static int GetIntAttributeOrDefault(this XElement element, string attributeName, int @default)
        {
            string attributeValue;

            try
            {
                // Only the missing-attribute case is caught; the parse check below sits outside
                // the try, so unparsable text still throws.
                attributeValue = element.GetAttributeValue(attributeName);
            }
            catch (InvalidStaticDataException)
            {
                return @default;
            }

            int result;
            if (!Int32.TryParse(attributeValue, out result))
            {
                throw new InvalidStaticDataException(String.Format("{0} is not an integer value", attributeName));
            }
            return result;
        }

        public static float GetFloatAttribute(this XElement element, string attributeName)
        {
            var attributeValue = element.GetAttributeValue(attributeName);
            // With AllowThousands the comma is a group separator, so "1,234.5" reads as 1234.5 and
            // "1,5" as 15; exponents such as "1e3" give 1000.
            var result = 0f;
            // Parsing uses the invariant culture, so a decimal point reads the same whatever the
            // machine's locale.
            if (!float.TryParse(attributeValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidStaticDataException(String.Format("{0} is not a float value", attributeName));
            }
            return result;
        }

        public static float GetFloatAttributeOrDefault(this XElement element, string attributeName, float @default)
        {
            string attributeValue;

            try
            {
                attributeValue = element.GetAttributeValue(attributeName);
            }
            catch (InvalidStaticDataException)
            {
                return @default;
            }

            var result = 0f;
            // Parsing uses the same styles and culture as GetFloatAttribute, so a value reads
            // identically through either method.
            if (!float.TryParse(attributeValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
            {
                throw new InvalidStaticDataException(String.Format("{0} is not an integer value", attributeName));
            }
            return result;
        }
	}
}
