/*
 * Loads one property of a record from an XML node.
 */
namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader {
    using System.Xml;

    public interface ILoadableProperty {
        void Load(IStaticDataRecord record, XmlNode node);
    }
}
