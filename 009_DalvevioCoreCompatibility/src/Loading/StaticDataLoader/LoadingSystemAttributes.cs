/*
 * Declares the attributes that steer static data loading. The three class attributes give a file
 * path relative to the loading system's data root, an XPath that selects the record nodes in that
 * file, and the name of a static node filter method; LoadingSystem.Register(Type) reads these
 * three. The property attributes carry a data name, a list of keys, or serve as a bare marker.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MapNameToAttribute : Attribute
    {
        public string DataName { get; private set; }

        public MapNameToAttribute(string dataName)
        {
            DataName = dataName;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    [CLSCompliant(false)]
    public class LoadKeysAttribute : Attribute
    {
        public IEnumerable<string> Keys { get; private set; }

        public LoadKeysAttribute(params string[] keys)
        {
            Keys = keys;
        }
    }

    /// <summary>
    /// It has no AttributeUsage, so it may be applied to any target.
    /// </summary>
    public class LoadToSubPropertiesAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RelativeDataPathAttribute : Attribute
    {
        public string RelativePath { get; private set; }

        public RelativeDataPathAttribute(string relativePath)
        {
            RelativePath = relativePath;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class XPathForNodesAttribute : Attribute
    {
        public string XPath { get; private set; }

        public XPathForNodesAttribute(string xPath)
        {
            XPath = xPath;
        }
    }

    /// <summary>
    /// The named method is called by reflection with each selected node; nodes for which it returns
    /// false are never loaded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NodeFilterAttribute : Attribute
    {
        public string NameOfFilterMethod { get; private set; }

        public NodeFilterAttribute(string nameOfFilterMethod)
        {
            NameOfFilterMethod = nameOfFilterMethod;
        }
    }
}
