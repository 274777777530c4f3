/*
 * Parse helpers that read a named child element of an XML node and convert its text, plus
 * GetLoader, which picks a helper by type name. Every Extract method goes through ExtractString,
 * so a missing child raises CorruptDataException naming the node and the child. Integer parsing
 * uses the current culture, while double, float and DateTime use the invariant culture.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Xml;

using Dalvevio.Core.Compatibility.Loading.StaticDataLoader.Exceptions;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    [CLSCompliant(false)]
    public static class LoaderFunctions
    {
        private static object ExtractEnum(Type enumType, XmlNode node, string subNodeName)
        {
            string value = ExtractString(node, subNodeName);
            try
            {
                // Enum.Parse is case-sensitive and accepts a defined name, comma-separated names
                // or any numeric string. Other text throws ArgumentException, which is turned into
                // the descriptive exception.
                return Enum.Parse(enumType, value);
            }
            catch (ArgumentException)
            {
                throw new EnumValueNotFoundException(node, subNodeName, value, enumType);
            }
        }

        public static bool ExtractBoolean(XmlNode node, string subNodeName)
        {
            // Booleans are stored as unsigned 16-bit numbers: only "1" is true, "0" and "2" are
            // false, "-1" throws OverflowException and "true" throws FormatException.
            var val = ExtractUInt16(node, subNodeName);
            return (val == 1);
        }

        public static Int64 ExtractInt64(XmlNode node, string subNodeName)
        {
            return Int64.Parse(ExtractString(node, subNodeName));
        }

        public static Int16 ExtractInt16(XmlNode node, string subNodeName)
        {
            return Int16.Parse(ExtractString(node, subNodeName));
        }

        public static UInt64 ExtractUInt64(XmlNode node, string subNodeName)
        {
            return UInt64.Parse(ExtractString(node, subNodeName));
        }

        public static UInt32 ExtractUInt32(XmlNode node, string subNodeName)
        {
            return UInt32.Parse(ExtractString(node, subNodeName));
        }
        
        public static UInt16 ExtractUInt16(XmlNode node, string subNodeName)
        {
            return UInt16.Parse(ExtractString(node, subNodeName));
        }

        public static Int32 ExtractInt32(XmlNode node, string subNodeName)
        {
            return Int32.Parse(ExtractString(node, subNodeName));
        }

        public static string ExtractString(XmlNode node, string subNodeName)
        {
            // The XmlNode indexer returns the first child element with that name, or null if there
            // is none.
            XmlElement subNode = node[subNodeName];
            if (null == subNode)
                throw new CorruptDataException(String.Format("Node of type {0} does not contain a subnode {1}", node.Name, subNodeName));
            // InnerText joins all descendant text, so an empty element yields "" and the numeric
            // parsers then throw FormatException.
            return subNode.InnerText;
        }

        public static LocalizationId ExtractLocalizationId(XmlNode node, string subNodeName)
        {
            return new LocalizationId(ExtractUInt64(node, subNodeName));
        }

        public static E ExtractEnum<E>(XmlNode node, string subNodeName)
        {
            return (E)ExtractEnum(typeof (E), node, subNodeName);
        }

        public static byte ExtractByte(XmlNode node, string subNodeName)
        {
            return byte.Parse(ExtractString(node, subNodeName));
        }

        public static ResourceReference ExtractResourceReference(XmlNode node, string subNodeName)
        {
            return new ResourceReference(ExtractString(node, subNodeName));
        }

        public static TimeSpan ExtractTimeSpan(XmlNode node, string subNodeName)
        {
            // The value is in seconds and may be fractional: "1.5" becomes one and a half seconds.
            return TimeSpan.FromSeconds(ExtractDouble(node, subNodeName));
        }

        public static double ExtractDouble(XmlNode node, string subNodeName)
        {
            // The invariant culture makes "0.5" parse the same on every machine, where a culture
            // using a decimal comma would read it differently.
            return double.Parse(ExtractString(node, subNodeName), CultureInfo.InvariantCulture.NumberFormat);
        }

        public static float ExtractSingle(XmlNode node, string subNodeName)
        {
            return Single.Parse(ExtractString(node, subNodeName), CultureInfo.InvariantCulture.NumberFormat);
        }
        
        public static DateTime ExtractDateTime(XmlNode node, string subNodeName)
        {
            return DateTime.Parse(ExtractString(node, subNodeName), CultureInfo.InvariantCulture);
        }

        public static Func<XmlNode, string, object> GetLoader(Type type)
        {
            // Enums are handled first because they go through the shared ExtractEnum, not a method
            // named after the enum type.
            if (type.IsEnum)
            {
                return (node, name) => ExtractEnum(type, node, name);
            }

            // The lookup is by Type.Name, e.g. Int32 → ExtractInt32 and LocalizationId →
            // ExtractLocalizationId; Nullable`1 or List`1 find no method and throw below.
            string methodName = "Extract" + type.Name;
            MethodInfo method = typeof (LoaderFunctions).GetMethod(methodName);
            if (null == method)
            {
                throw new ArgumentOutOfRangeException(String.Format("There is no method '{0}' for type {1}.", methodName, type.FullName));
            }

            // The result is boxed through reflection, and any exception thrown by the helper
            // arrives wrapped in TargetInvocationException.
            return (node, name) => method.Invoke(null, new object[]{node, name});
        }

        public static bool HasSubNode(XmlNode node, string subNodeName)
        {
            // Tests for a child without reading it, letting callers avoid the CorruptDataException
            // that the Extract methods throw.
            return null != node[subNodeName];
        }
    }
}
