/*
 * Wraps XmlSerializer to write objects to XML files and read them back from files, strings or
 * XmlDocuments. Text-based loads can first substitute $key$ placeholders in the raw XML, and every
 * string path ends in LoadFromString, which does the actual deserialization.
 */
namespace RENSAREN.UnityCommons.Utilities {
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using Dalvevio.Core.Compatibility.Functional;

    public static class XmlUtilities {
        /// <summary>
        /// Serializes an object to a specified path as xml data.
        /// </summary>
        public static void Save<T>(this T data, string path) where T : class {
            var serializer = new XmlSerializer(typeof(T));
            // FileMode.Create overwrites an existing file at the path.
            using (var stream = new FileStream(path, FileMode.Create)) {
                serializer.Serialize(stream, data);
            }
        }

        /// <summary>
        /// Loads an object out of an xml file.
        /// </summary>
        public static T Load<T>(string path) where T : class {
            var serializer = new XmlSerializer(typeof(T));
            // FileMode.Open requires the file to exist.
            using (var stream = new FileStream(path, FileMode.Open)) {
                return (T)serializer.Deserialize(stream);
            }
        }

        public static T Load<T>(string path, IEnumerable<KeyValuePair<string, string>> parameters) where T : class {
            var xml = File.ReadAllText(path);
            return LoadFromString<T>(xml, parameters);
        }

        public static T LoadFromString<T>(string xmlData) {
            // The string is encoded as big-endian UTF-16 and read back with the same encoding, so
            // the XmlReader sees exactly the original characters.
            var bytes = Encoding.BigEndianUnicode.GetBytes(xmlData);

            using (var memoryStream = new MemoryStream(bytes))
            using (var streamReader = new StreamReader(memoryStream, Encoding.BigEndianUnicode))
            using (var xmlReader = XmlReader.Create(streamReader)) {
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(xmlReader);
            }
        }

        public static T LoadFrom<T>(XmlDocument document) {
            // The document is turned into its outer XML text and parsed again.
            return LoadFromString<T>(document.OuterXml);
        }

        public static T LoadFromString<T>(string xml, IEnumerable<KeyValuePair<string, string>> parameters) where T : class {
            // Each pair replaces every "$key$" in the raw text, in enumeration order, before
            // parsing; key "level" with value "3" turns <Level>$level$</Level> into
            // <Level>3</Level>, and later pairs also see text inserted by earlier ones.
            parameters.Apply((kvp) => xml = xml.Replace(string.Format("${0}$", kvp.Key), kvp.Value));
            return LoadFromString<T>(xml);
        }
    }
}
