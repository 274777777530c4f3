/*
 * Shared base for property loaders. It holds the target PropertyInfo, the chain of properties
 * leading from a record to the object that owns the target, and the data name used to read XML.
 * That name is the MapNameTo attribute's DataName when the attribute is present, otherwise the
 * property's own name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public abstract class AProperty
    {
        private readonly IEnumerable<PropertyInfo> mPathToProperties;
        protected PropertyInfo Property { get; set; }
        protected string Name { get; set; }

        protected AProperty(PropertyInfo property, IEnumerable<PropertyInfo> pathToProperties)
        {
            Property = property;
            mPathToProperties = pathToProperties;

            var nameMapper = (MapNameToAttribute)Property.GetCustomAttributes(typeof(MapNameToAttribute), true).FirstOrDefaultAotCompatible();
            var name = (null == nameMapper) ? Property.Name : nameMapper.DataName;
            Name = name;
        }

        protected object GetInstancePropertyObject(object instance)
        {
            // Folds the path over the record. With an empty path the record itself is returned.
            // With the path [Stats] the result is record.Stats, so SetValue writes onto that
            // sub-object.
            return mPathToProperties.Aggregate(instance,
                (current, subProperty) => subProperty.GetValueAotCompatible(current, null));
        }

        protected void SetValue(object instance, object value)
        {
            Property.SetValue(GetInstancePropertyObject(instance), value, null);
        }
    }

}
