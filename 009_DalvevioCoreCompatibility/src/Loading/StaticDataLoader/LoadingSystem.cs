/*
 * Builds static data records from XML and links them to each other. Callers first register each
 * record type, either with its XML nodes or through class attributes that name a file, an XPath
 * and an optional node filter, and optionally with a custom loader. Load then runs in two passes.
 * The first pass creates every record, stores it in the shared IDataStorage, fills its plain
 * properties and queues each reference ID it finds. The second pass looks the queued IDs up in
 * storage and sets the references. All types must be registered before Load, because reference
 * detection and lookup both range over the registered types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public class LoadingSystem : ILoadableTypeRegistry
    {
        /// <summary>
        /// Keyed by record type, and Dictionary.Add throws if a type is registered twice through
        /// any overload. The keys also decide which property types count as references and which
        /// types are searched when a reference is resolved.
        /// </summary>
        private readonly Dictionary<Type, IEnumerable<XmlNode>> mTypesToRecords = new Dictionary<Type, IEnumerable<XmlNode>>();
        private readonly Dictionary<Type, Func<XmlNode, IStaticDataRecord>> mTypesToSpecialLoaders = new Dictionary<Type, Func<XmlNode, IStaticDataRecord>>();
        /// <summary>
        /// Filled during the first pass of Load and read by the second; each entry is one record's
        /// reference that is still waiting for its target.
        /// </summary>
        private readonly List<ReferenceInstance> mUnresolvedReferences = new List<ReferenceInstance>();
        private readonly string mDataRoot;
        private readonly Func<string, XmlDocument> mOnGetXml;
        private readonly IDataStorage mStorage;

        public LoadingSystem(IDataStorage storage, string dataRoot, Func<string, XmlDocument> onGetXml)
        {
            mStorage = storage;
            mDataRoot = dataRoot;
            mOnGetXml = onGetXml;
        }

        /// <summary>
        /// The order matters: references are resolved only after every registered type's records
        /// are in storage, so a record may point at a record that is defined later in the XML or
        /// belongs to another type.
        /// </summary>
        public void Load()
        {
            LoadPrimitiveProperties();
            ResolveReferentialProperties();
        }

        public void Register(Type type, IEnumerable<XmlNode> recordNodes)
        {
            mTypesToRecords.Add(type, recordNodes);
        }

        public void Register(Type type, IEnumerable<XmlNode> recordNodes, Func<XmlNode, IStaticDataRecord> loaderFunction)
        {
            Register(type, recordNodes);
            mTypesToSpecialLoaders.Add(type, loaderFunction);
        }

        /// <summary>
        /// The nodes come from the type's attributes, as in Register(Type), but the records are
        /// built by loaderFunction instead of the default loader.
        /// </summary>
        public void Register(Type type, Func<XmlNode, IStaticDataRecord> loaderFunction)
        {
            Register(type);
            mTypesToSpecialLoaders.Add(type, loaderFunction);
        }

        public void Register(Type type)
        {
            // Both a RelativeDataPath and an XPathForNodes attribute are required, and they are
            // also found on base classes; if either is missing, nothing is registered.
            string path = GetDataPath(type);
            string xPath = GetXPath(type);
            if (path == null || xPath == null)
            {
                throw new ArgumentException("No information supplied where to get the data from.");
            }

            Func<XmlNode, bool> filter = GetFilter(type);
            // GetNodes fetches and queries the XML right away, but Where is deferred, so the
            // filter method runs per node only when Load enumerates the nodes.
            Register(type, GetNodes(path, xPath).Where(filter));
        }


        private static string GetXPath(Type type)
        {
            XPathForNodesAttribute attribute = (XPathForNodesAttribute)type
                .GetCustomAttributes(typeof(XPathForNodesAttribute), true)
                .FirstOrDefaultAotCompatible();

            if (attribute != null)
            {
                return attribute.XPath;
            }
            return null;
        }

        private static Func<XmlNode, bool> GetFilter(Type type)
        {
            Func<XmlNode, bool> filter = _ => true;
            NodeFilterAttribute filterAttribute = (NodeFilterAttribute)type
                .GetCustomAttributes(typeof(NodeFilterAttribute), true)
                .FirstOrDefaultAotCompatible();

            if (filterAttribute != null)
            {
                filter = n =>
                {
                    // The filter must be a public static method on the registered type that takes
                    // the node and returns bool; it is looked up again on each call.
                    MethodInfo filterFunc = type.GetMethod(filterAttribute.NameOfFilterMethod, BindingFlags.Public | BindingFlags.Static);
                    return (bool)filterFunc.Invoke(null, new object[] { n });
                };
            }
            return filter;
        }

        private static IStaticDataRecord CreateEmptyRecord(Type type, long id)
        {
            // Types that use the default loader need a public constructor that takes a single
            // long, the record ID.
            ConstructorInfo constructor = type.GetConstructor(new[] { typeof(long) });
            return (IStaticDataRecord)constructor.Invoke(new object[] { id });
        }

        private string GetDataPath(Type type)
        {
            RelativeDataPathAttribute attribute = (RelativeDataPathAttribute)type
                .GetCustomAttributes(typeof(RelativeDataPathAttribute), true)
                .FirstOrDefaultAotCompatible();

            if (attribute != null)
            {
                // Example: a data root "Data" and a relative path "items.xml" are joined with the
                // platform's directory separator, and the result is what the XML callback
                // receives.
                return Path.Combine(mDataRoot, attribute.RelativePath);
            }
            return null;
        }

        private IEnumerable<XmlNode> GetNodes(string path, string xPath)
        {
            return mOnGetXml.Invoke(path).SelectNodes(xPath).Cast<XmlNode>();
        }


        //Loader Internals
        private void ResolveReferentialProperties()
        {
            foreach (ReferenceInstance referenceInstance in mUnresolvedReferences)
            {
                IStaticDataRecord reference = FindReferenceTarget(referenceInstance);
                referenceInstance.Property.Set(referenceInstance.Instance, reference);
            }
        }

        private IStaticDataRecord FindReferenceTarget(ReferenceInstance referenceInstance)
        {
            // Tries each registered type that the property's declared type accepts, asks storage
            // for the ID under that type, and takes the first non-null record. Example: a property
            // typed as a shared base of registered types A and B queries A and B in the order the
            // registry keys are enumerated.
            return GetPossibleLookupTypes(referenceInstance.Property.Type)
                .Select(t => mStorage.Get(t, referenceInstance.ReferenceId))
                .FirstOrDefaultAotCompatible(target => null != target);
        }

        private IEnumerable<Type> GetPossibleLookupTypes(Type type)
        {
            return mTypesToRecords.Keys.Where(type.IsAssignableFrom);
        }

        /// <summary>
        /// One pending reference: the record that owns it, the property to set and the target ID
        /// read from the XML.
        /// </summary>
        private struct ReferenceInstance
        {
            public readonly IStaticDataRecord Instance;
            public readonly ReferentialProperty Property;
            /// <summary>
            /// ID of referenced record
            /// </summary>
            public readonly long ReferenceId;

            public ReferenceInstance(ReferentialProperty property, long referenceId, IStaticDataRecord instance)
            {
                Property = property;
                ReferenceId = referenceId;
                Instance = instance;
            }
        }

        //Internals
        private void LoadPrimitiveProperties()
        {
            foreach (KeyValuePair<Type, IEnumerable<XmlNode>> pair in mTypesToRecords)
            {
                Load(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Records of a type that has a special loader go entirely through that loader; all other
        /// types use the reflective default loader. Deferred node filters run here as the nodes are
        /// enumerated.
        /// </summary>
        private void Load(Type rawType, IEnumerable<XmlNode> recordNodes)
        {
            foreach (XmlNode node in recordNodes)
            {
                if (mTypesToSpecialLoaders.ContainsKey(rawType))
                {
                    UseSpecialLoader(mTypesToSpecialLoaders[rawType], node);
                }
                else
                {
                    LoadableType type = new LoadableType(rawType, IsReferential);
                    UseDefaultLoader(rawType, type, node);
                }
            }
        }

        private void UseSpecialLoader(Func<XmlNode, IStaticDataRecord> loader, XmlNode node)
        {
            // The record from the custom loader is stored as returned. No references are queued on
            // this path, so the second pass never sets links for these records.
            mStorage.Add(loader.Invoke(node));
        }

        private void UseDefaultLoader(Type rawType, LoadableType type, XmlNode node)
        {
            // Each default-loaded node must supply an "ID" value readable as Int64; it is passed
            // to the record's long constructor.
            long id = LoaderFunctions.ExtractInt64(node, "ID");
            IStaticDataRecord instance = CreateEmptyRecord(rawType, id);

            mStorage.Add(instance);

            foreach (ILoadableProperty property in type.Properties)
            {
                property.Load(instance, node);
            }

            foreach (ReferentialProperty property in type.References)
            {
                // When the reference element is absent, the result is null and the reference is
                // skipped, so that property is not set.
                long? referenceId = property.Load(node);
                if (referenceId.HasValue)
                {
                    mUnresolvedReferences.Add(new ReferenceInstance(property, referenceId.Value, instance));
                }
            }
        }

        /// <summary>
        /// True when the property's type could hold a record of any registered type, for example a
        /// property typed as an interface that a registered type implements. Each LoadableType
        /// built in Load receives this check.
        /// </summary>
        private bool IsReferential(PropertyInfo propertyInfo)
        {
            return mTypesToRecords.Keys.Any(t => propertyInfo.PropertyType.IsAssignableFrom(t));
        }
    }
}
