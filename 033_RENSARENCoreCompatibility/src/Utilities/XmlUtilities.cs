using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public static class XmlUtilities
    {
        /// <summary>
        /// Saves the specified data to a file represented by the specified path using the XMLSerializer
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="path">The path.</param>
        public static void Save<T>(T data, String path) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));
            // FileMode.Create overwrites any existing file.
            using (var newStream = new FileStream(path, FileMode.Create))
            {
                serializer.Serialize(newStream, data);
            }
        }

        /// <summary>
        /// Saves the specified data to a xml string using the XMLSerializer
        /// </summary>
        /// <param name="data">The data.</param>
        public static String SaveToXmlString<T>(T data) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stringWriter = new StringWriter())
            {
                serializer.Serialize(stringWriter, data);
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Loads an instance of Type T from a file using the XMLSerializer
        /// </summary>
        /// <typeparam name="T">The Type</typeparam>
        /// <param name="path">The path.</param>
        public static T Load<T>(String path) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));
            // FileMode.Open throws when the file does not exist.
            using (var fileStream = new FileStream(path, FileMode.Open))
            {
                return (T)serializer.Deserialize(fileStream);
            }
        }

        /// <summary>
        /// Loads an instance of Type T from a file and applies the <paramref name="parameters"/> to the xml using the XMLSerializer.
        /// </summary>
        /// <typeparam name="T">The type of the object to load.</typeparam>
        /// <param name="path">The path.</param>
        /// <param name="parameters">The parameters to apply.</param>
        /// <returns>The instance of <see cref="T"/></returns>
        public static T Load<T>(String path, IEnumerable<KeyValuePair<string, string>> parameters) where T : class
        {
            return LoadFromString<T>(File.ReadAllText(path), parameters);
        }

        /// <summary>
        /// Loads an instance of Type T from a xml string using the XMLSerializer
        /// </summary>
        /// <typeparam name="T">The Type</typeparam>
        /// <param name="xmlData">The xml data.</param>
        /// <returns>the loaded object</returns>
        public static T LoadFromString<T>(String xmlData)
        {
            // The string is encoded as BigEndianUnicode and read back with the same encoding, so
            // the reader sees consistent text; the encoding declared in the XML is then overridden
            // by the StreamReader.
            using (var memoryStream = new MemoryStream(Encoding.BigEndianUnicode.GetBytes(xmlData)))
            using (var streamReader = new StreamReader(memoryStream, Encoding.BigEndianUnicode))
            using (var xmlReader = XmlReader.Create(streamReader))
            {
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(xmlReader);
            }
        }

        /// <summary>
        /// Loads the specified type from an xml document.
        /// </summary>
        /// <param name="document">The document.</param>
        public static T LoadFrom<T>(XmlDocument document)
        {
            return XmlUtilities.LoadFromString<T>(document.OuterXml);
        }

        /// <summary>
        /// Replaces every "$key$" token with its value in the order given; a value that itself
        /// contains a later token is replaced again.
        /// </summary>
        public static T LoadFromString<T>(string xml, IEnumerable<KeyValuePair<string, string>> parameters) where T : class
        {
            parameters.Apply(kvp => 
                                 xml = xml.Replace(string.Format("${0}$", kvp.Key), kvp.Value)
                                 );

            return LoadFromString<T>(xml);
        }
    }
}
