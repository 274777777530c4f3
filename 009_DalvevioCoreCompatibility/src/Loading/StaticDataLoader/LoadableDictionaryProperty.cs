/*
 * Fills a dictionary-typed property from one child element per key listed in its LoadKeys
 * attribute. For example, keys Fire and Ice read the children Fire and Ice and add each parsed
 * value under its key. The dictionary must already exist on the record, because Load only fetches
 * it through the getter and calls Add.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public class LoadableDictionaryProperty : AProperty, ILoadableProperty
    {
        private readonly MethodInfo mAddMethod;
        private readonly IEnumerable<string> mKeys;
        private readonly Func<XmlNode, string, object> mLoader;

        public LoadableDictionaryProperty(PropertyInfo property,
                                          IEnumerable<PropertyInfo> pathToProperties)
            : base(property, pathToProperties)
        {
            // LoadableType creates this class only for properties that carry LoadKeys, so the
            // attribute is expected to be found here.
            var keysAttribute = (LoadKeysAttribute)Property.GetCustomAttributes(
                typeof (LoadKeysAttribute),
                true).FirstOrDefaultAotCompatible();
            mKeys = keysAttribute.Keys;
            // The value loader is chosen from the second generic argument, so Dictionary<string,
            // int> gets ExtractInt32, resolved once per property.
            mLoader = LoaderFunctions.GetLoader(Property.PropertyType.GetGenericArguments()[1]);
            mAddMethod = Property.PropertyType.GetMethod("Add");
        }

        public void Load(IStaticDataRecord record, XmlNode node)
        {
            var instanceObject = GetInstancePropertyObject(record);
            var dictionaryObject = Property.GetValueAotCompatible(instanceObject, null);
            foreach (var key in mKeys)
            {
                var value = mLoader(node, key);
                // Add is called through reflection, so a key that is already present throws
                // wrapped in TargetInvocationException; loading the same record twice therefore
                // fails.
                mAddMethod.Invoke(dictionaryObject, new[] {key, value});
            }
        }
    }
}
