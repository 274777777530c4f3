/*
 * Builds records of type T from XML nodes by convention. The "ID" child's text is parsed as a long
 * to create an empty record, and then every loadable property found by reflection on T is filled
 * from the same node.
 */
using System;
using System.Xml;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public abstract class AConventionReliantLoader<T> : ALoader<T> where T : IStaticDataRecord
    {
        /// <summary>
        /// Static per closed generic type, so reflection over T runs once per T and is shared by
        /// all loaders of that T.
        /// </summary>
        private static readonly LoadableType<T> sType = new LoadableType<T>();

        protected abstract T CreateEmptyRecord(long id);

        protected AConventionReliantLoader(Action<T> onNewRecord, string recordXPath)
            : base(onNewRecord, recordXPath)
        {
        }

        protected override T LoadFrom(XmlNode node)
        {
            var id = LoaderFunctions.ExtractInt64(node, "ID");
            var result = CreateEmptyRecord(id);
            foreach (var property in sType.Properties)
            {
                property.Load(result, node);
            }

            return result;
        }

    }

}
