/*
 * Loads one scalar property. The loader for the property's type is resolved at construction, then
 * Load reads the child named Name and sets the value on the object reached by the property path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public class LoadableProperty : AProperty, ILoadableProperty
    {
        private readonly Func<XmlNode, string, object> mLoader;

        /// <summary>
        /// An empty path means the value is set directly on the record.
        /// </summary>
        public LoadableProperty(PropertyInfo property) : this(property, new List<PropertyInfo>())
        {
        }

        public LoadableProperty(PropertyInfo property, IEnumerable<PropertyInfo> pathToProperties) : base(property, pathToProperties)
        {
            mLoader = LoaderFunctions.GetLoader(property.PropertyType);
        }

        public void Load(IStaticDataRecord record, XmlNode node)
        {
            SetValue(record, mLoader(node, Name));
        }

    }
}
