/*
 * Returns an XmlDocument built from an origin document and a document of replacement values.
 */
using System.Xml;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public interface IXmlDocumentResolver
    {
        XmlDocument Replace(XmlDocument origin, XmlDocument values);
    }
}
