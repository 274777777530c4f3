/*
 * Converts configuration objects to and from XML with XmlSerializer. Reading and writing the file
 * text is left to the injected IFileOperations, so the loader itself only turns strings into
 * objects and back.
 */
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace Dalvevio.Core.Compatibility.IO
{
    public class XmlConfigLoader : IXmlConfigLoader
    {
        private readonly IFileOperations mFileOperations;

        public XmlConfigLoader(IFileOperations fileOperations)
        {
            mFileOperations = fileOperations;
        }

        public T LoadConfigFromFile<T>(string path)
        {
            string xml = mFileOperations.ReadFile(path);
            return LoadConfigFromXml<T>(xml);
        }

        public T LoadConfigFromXml<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            XmlTextReader xmlReader = new XmlTextReader(new StringReader(xml));
            // With no resolver, external resources that the document references, such as DTDs or
            // entities, are not fetched during parsing.
            xmlReader.XmlResolver = null;
            return (T)serializer.Deserialize(xmlReader);
        }

        public void SaveConfigToFile<T>(string path, T config)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter writer = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);
            // Indented formatting makes the saved file readable by people. It does not change what
            // the file deserializes to.
            xmlWriter.Formatting = Formatting.Indented;

            serializer.Serialize(xmlWriter, config);

            // The whole document is serialized into memory first and then written to the file in a
            // single call.
            mFileOperations.WriteFile(path, writer.ToString());
            
            writer.Close();
            writer.Dispose();
        }
    }
}
