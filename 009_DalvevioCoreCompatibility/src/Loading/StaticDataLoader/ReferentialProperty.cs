/*
 * A record property whose XML value is the ID of another record. The loader reads the ID in its
 * first pass and later sets the resolved record through Set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public class ReferentialProperty : AProperty
    {
        /// <summary>
        /// The declared property type; the loader searches for registered record types that are
        /// assignable to it.
        /// </summary>
        public Type Type
        {
            get { return Property.PropertyType; }
        }

        public ReferentialProperty(PropertyInfo propertyInfo)
            : this(propertyInfo, new List<PropertyInfo>())
        { }

        public ReferentialProperty(PropertyInfo propertyInfo, IEnumerable<PropertyInfo> pathToProperties)
            : base(propertyInfo, pathToProperties)
        { }

        public void Set(IStaticDataRecord instance, IStaticDataRecord reference)
        {
            SetValue(instance, reference);
        }

        /// <summary>
        /// Returns null when the node has no sub-node named Name, so an absent reference is never
        /// queued.
        /// </summary>
        public long? Load(XmlNode node)
        {
            long? retVal = null;
            if (LoaderFunctions.HasSubNode(node, Name))
            {
                retVal = LoaderFunctions.ExtractInt64(node, Name);
            }
            return retVal;
        }
    }
}
