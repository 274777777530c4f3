/*
 * Serializes any object to an XML string through an XmlSerializer built for the static type T,
 * with ToXmlString as the public entry and ToXml doing the writing.
 */
using System.IO;
using System.Xml.Serialization;

namespace RENSAREN.Client.Interfaces.Configuration
{
	public static class XmlTools
	{
		public static string ToXmlString<T>(this T input)
		{
			using (var writer = new StringWriter())
			{
				input.ToXml(writer);
				return writer.ToString();
			}
		}

		private static void ToXml<T>(this T objectToSerialize, StringWriter writer)
		{
			var xmlSerializer = new XmlSerializer(typeof(T));
			xmlSerializer.Serialize(writer, objectToSerialize);
		}
	}
}
