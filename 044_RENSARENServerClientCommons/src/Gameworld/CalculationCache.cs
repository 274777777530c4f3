/*
 * Holds objects keyed by string for reuse. ActivityDryrunner hands it to activity parameters so
 * that dry runs sharing a cache can reuse results. Entries are written once and read back with a
 * type check.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class CalculationCache : ICalculationCache
    {
        #region Implementation of ICalculationCache

        private readonly Dictionary<string, object> mCachedObjects = new Dictionary<string, object>(new AotCompatibleComparer<string>());

        /// <summary>
        /// The first write wins: an identifier that is already present returns false and leaves the
        /// stored object unchanged.
        /// </summary>
        public bool TryToAddCachedObject(string identifier, object @object)
        {
            if (mCachedObjects.ContainsKey(identifier))
                return false;
            mCachedObjects[identifier] = @object;
            return true;
        }

        /// <summary>
        /// Returns null both when the identifier is missing and when the stored object is not a T.
        /// </summary>
        public T RetrieveCachedObject<T>(string identifier) where T : class
        {
            if (!mCachedObjects.ContainsKey(identifier))
                return null;

            object retrievedObject = mCachedObjects[identifier];
            
            if (retrievedObject is T)
                return (T) retrievedObject;
            return null;
        }

        #endregion
    }
}
