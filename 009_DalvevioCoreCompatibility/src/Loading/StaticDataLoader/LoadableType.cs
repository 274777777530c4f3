/*
 * Reflects over a record type once, at construction, producing a list of property loaders and a
 * list of referential properties. Each property lacking DoNotLoad is classified in this order:
 * referential by the predicate, LoadToSubProperties by recursing into its type with an extended
 * path, LoadKeys as a dictionary, otherwise a scalar. Nested loaders keep their path, so values
 * land on the sub-object rather than on the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public class LoadableType
    {
        /// <summary>
        /// Without a predicate nothing is referential, so References stays empty;
        /// LoadableType&lt;T&gt; uses this form.
        /// </summary>
        public LoadableType(Type type) : this(type, _ => false)
        {
        }

        public LoadableType(Type type, Predicate<PropertyInfo> isReferential)
        {
            var properties = new List<ILoadableProperty>();
            var references = new List<ReferentialProperty>();
            // The lists' Add methods are passed as callbacks, so the recursive walk appends to the
            // same two lists at every depth.
            ProcessProperties(type, isReferential, properties.Add, references.Add, new List<PropertyInfo>());
            Properties = properties;
            References = references;
        }

        public IEnumerable<ILoadableProperty> Properties { get; private set; }
        public IEnumerable<ReferentialProperty> References { get; private set; }

        private static void ProcessProperties
            (Type type,
             Predicate<PropertyInfo> isReferential,
             Action<ILoadableProperty> addProperty,
             Action<ReferentialProperty> addReference,
             List<PropertyInfo> pathToProperties)
        {
            var loadableProperties = type.GetProperties()
                .Where(ShouldBeLoaded).ToList();
            foreach (var propertyInfo in loadableProperties)
            {
                // The order of checks decides ties: a referential property that also has LoadKeys
                // or LoadToSubProperties is recorded only as a reference.
                if (isReferential(propertyInfo))
                {
                    addReference(new ReferentialProperty(propertyInfo, pathToProperties));
                }
                else if (IsSubObject(propertyInfo))
                {
                    // A new list per branch keeps siblings from seeing this property. For example,
                    // the root path [] becomes [Stats] for Stats's children while the root list
                    // stays [].
                    var extendedPathToProperties = new List<PropertyInfo>(pathToProperties) {propertyInfo};
                    ProcessProperties(propertyInfo.PropertyType, isReferential, addProperty, addReference,
                                      extendedPathToProperties);
                }
                else if (IsDictionary(propertyInfo))
                {
                    addProperty(new LoadableDictionaryProperty(propertyInfo, pathToProperties));
                }
                else
                {
                    addProperty(new LoadableProperty(propertyInfo, pathToProperties));
                }
            }
        }

        private static bool IsDictionary(PropertyInfo propertyInfo)
        {
            return HasAttribute<LoadKeysAttribute>(propertyInfo);
        }

        private static bool IsSubObject(PropertyInfo propertyInfo)
        {
            return HasAttribute<LoadToSubPropertiesAttribute>(propertyInfo);
        }

        private static bool HasAttribute<T>(PropertyInfo propertyInfo) where T : Attribute
        {
            // GetCustomAttributes is called with inherit set to true, so attributes declared on
            // overridden base properties also count.
            return 0 < propertyInfo.GetCustomAttributes(typeof (T), true).Length;
        }

        private static bool ShouldBeLoaded(PropertyInfo propertyInfo)
        {
            return !HasAttribute<DoNotLoadAttribute>(propertyInfo);
        }
    }

    public class LoadableType<T> : LoadableType
    {
        public LoadableType() : base(typeof (T))
        {
        }
    }

}
