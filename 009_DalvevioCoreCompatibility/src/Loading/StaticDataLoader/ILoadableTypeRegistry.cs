/*
 * Registers record types for static data loading, optionally with the XML nodes holding their
 * records and a function that turns one node into a record; the four overloads cover each
 * combination.
 */
namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public interface ILoadableTypeRegistry {
        void Register(Type type, IEnumerable<XmlNode> recordNodes);
        void Register(Type type, IEnumerable<XmlNode> recordNodes, Func<XmlNode, IStaticDataRecord> loaderFunction);
        void Register(Type type, Func<XmlNode, IStaticDataRecord> loaderFunction);
        void Register(Type type);
    }
}
