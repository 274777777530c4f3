/*
 * Typed readers for XML attributes in static data. A missing attribute raises
 * InvalidStaticDataException, and the OrDefault variants catch only that case to return the
 * default. A value that is present but cannot be parsed as int or float still throws, even in the
 * OrDefault forms.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using InvalidStaticDataException = RENSAREN.Core.Compatibility.TextureCombinationConfig.InvalidStaticDataException;

namespace RENSAREN.Core.Compability.Utilities
{
	public static class XElementExtension
	{
		/// <summary>
		/// Example: on &lt;a x="7"/&gt;, asking for x returns "7", while asking for y throws.
		/// </summary>
		public static string GetAttributeValue(this XElement element, String attributeName)
		{
			XAttribute attribute = element.Attribute(attributeName);

			if (attribute == null)
			{
				throw new InvalidStaticDataException("No such attribute " + attributeName + ".");
			}

			return attribute.Value;
		}

		public static string GetAttributeValueOrDefault(this XElement element, String attributeName, String @default)
		{
			try
			{
				// Only a missing attribute yields the default; any other exception propagates.
				return element.GetAttributeValue(attributeName);
			}
			catch(InvalidStaticDataException)
			{
				return @default;
			}
		}

		public static int GetIntAttribute(this XElement element, String attributeName)
		{
		    int result;
		    // int.TryParse here uses the current culture and integer style, so "12" parses while
		    // "1.5" or "abc" throws.
		    if(!int.TryParse(element.GetAttributeValue(attributeName), out result))
			{
				throw new InvalidStaticDataException(attributeName + " is not an integer value");
			}

		    return result;
		}

		public static int GetIntAttributeOrDefault(this XElement element, String attributeName, int @default)
		{
		    // Reading is kept apart from parsing so the catch covers only the missing-attribute
		    // case; a value like "abc" still throws below.
		    String value;
		    try
		    {
		        value = element.GetAttributeValue(attributeName);
		    }
			catch(InvalidStaticDataException)
		    {
		        return @default;
		    }
		    
			int result;
			if(!Int32.TryParse(value, out result))
			{
				throw new InvalidStaticDataException(attributeName + " is not an integer value");
			}

		    return result;
		}

		public static float GetFloatAttribute(this XElement element, String attributeName)
		{
			float result;
			// Single.TryParse uses the invariant culture here, so "1.5" reads the same whatever
			// the machine's decimal separator.
			if(!Single.TryParse(element.GetAttributeValue(attributeName), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
			{
				throw new InvalidStaticDataException(attributeName + " is not a float value");
			}

			return result;
		}

		public static float GetFloatAttributeOrDefault(this XElement element, String attributeName, float @default)
		{
		    String value;
		    try
		    {
		        value = element.GetAttributeValue(attributeName);
		    }
			catch(InvalidStaticDataException)
		    {
		        return @default;
		    }
		    
			float result;
			// Same styles as GetFloatAttribute: under the invariant culture, "1,000.5" reads as
			// 1000.5.
			if(!Single.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
			{
				throw new InvalidStaticDataException(attributeName + " is not a float value");
			}

		    return result;
		}
	}
}
