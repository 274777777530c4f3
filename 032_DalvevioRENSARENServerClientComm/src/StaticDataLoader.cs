/*
 * Builds named composites of static data: an index file lists, per name, the data files to read,
 * and each file is fetched as text through the supplied loader function and deserialized. Files
 * that deserialize to a Composite contribute their children, while other objects are added as
 * single entries.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;
using fsSerializer = FullSerializer.fsDefaultSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
    public class StaticDataLoader
    {
        private readonly Func<string, string> mLoaderFunction;

        /// <summary>
        /// The function receives a path such as "StaticData/index" and must return that file's
        /// serialized text.
        /// </summary>
        public StaticDataLoader(Func<string, string> loaderFunction)
        {
            mLoaderFunction = loaderFunction;
        }

        /// <summary>
        /// Reads the index named "index", logging any exception before throwing it again.
        /// </summary>
        public IDictionary<string, IComposite> Load()
        {
            try
            {
                return Load("index");
            }
            catch (Exception e)
            {
                Logger.Default.Error(string.Format("{0}", e));
                throw e;
            }
        }

        public IDictionary<string, IComposite> Load(string indexName)
        {
            var rootFolder = "StaticData/";
            var composite = rootFolder + indexName;

            string data = GetSerializedDataString(composite);
            // The index maps each composite name to an array of file identifiers, each resolved
            // under the same root folder.
            Dictionary<string, string[]> compositeList =
                (Dictionary<string, string[]>) fsSerializer.Deserialize(typeof (Dictionary<string, string[]>), data);

            Dictionary<string, IComposite> resultComposites = new Dictionary<string, IComposite>();

            foreach (var compositeData in compositeList)
            {
                Composite newComposite = new Composite();

                foreach (var dataIdentifier in compositeData.Value)
                {
                    data = GetSerializedDataString(rootFolder + dataIdentifier);

                    object objectToAdd = fsSerializer.Deserialize(typeof (object), data);

                    // Flattening goes one level deep: the result holds a loaded composite's
                    // children, not the composite itself.
                    if (objectToAdd is Composite)
                    {
                        foreach (var child in (Composite) objectToAdd)
                        {
                            newComposite.Add(child);
                        }
                    }
                    else
                    {
                        newComposite.Add(objectToAdd);
                    }
                }

                resultComposites.Add(compositeData.Key, newComposite);
            }

            return resultComposites;
        }

        private string GetSerializedDataString(string path)
        {
            return mLoaderFunction(path);
        }
    }
}
