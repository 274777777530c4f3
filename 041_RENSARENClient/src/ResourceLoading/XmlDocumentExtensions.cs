using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace RENSAREN.Client.ResourceLoading
{
    /// <summary>
    /// Reads an object back from an XML document written by the XmlSerializer, as the
    /// configuration loader does after merging its overlays into one document.
    /// </summary>
    public static class XmlDocumentExtensions
    {
        /// <summary>
        /// Deserializes the whole document as T; the root element must match T's XML root.
        /// </summary>
        public static T LoadFrom<T>(this XmlDocument document)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            using (var reader = new XmlNodeReader(document))
            {
                return (T)xmlSerializer.Deserialize(reader);
            }
        }
    }
}
