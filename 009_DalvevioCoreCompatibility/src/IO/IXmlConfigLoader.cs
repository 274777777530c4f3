/*
 * Loads typed configuration from an XML file or an XML string, and saves a configuration object to
 * a file.
 */
namespace Dalvevio.Core.Compatibility.IO {
    public interface IXmlConfigLoader {
        T LoadConfigFromFile<T>(string path);
        T LoadConfigFromXml<T>(string xml);
        void SaveConfigToFile<T>(string path, T config);
    }
}
