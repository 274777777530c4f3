/*
 * Keeps objects under string ids so that an assessment can compute a value once and read it back
 * later, and gives each assessment its own such store. Lookups check the stored object's runtime
 * type against the requested T. The create paths call a factory only when lookup fails, and they
 * replace any entry whose object has the wrong type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.AssessmentContext {
    public class ActivityAssessmentCache {
        private readonly Dictionary<string, CacheItem> mCache = new Dictionary<string, CacheItem> ();

        /// <summary>
        /// Returns false and leaves default(T) when the id is missing, or when its object is
        /// non-null but not a T; a stored null passes the type check and is returned as a success.
        /// </summary>
        public bool Get<T> (string id, out T outType) {
            outType = default (T);
            if (!mCache.TryGetValue (id, out var item)) {
                return false;
            }
            if (item.Object != null && !(item.Object is T)) {
                return false;
            }

            outType = (T) item.Object;
            return true;
        }

        /// <summary>
        /// Unlike the out overload, a missing id throws KeyNotFoundException, and a wrong type
        /// fails only at the cast.
        /// </summary>
        public T Get<T> (string id) {
            if (!mCache.TryGetValue (id, out var item)) {
                throw new KeyNotFoundException ($"ActivityAssessmentCache.Get(): ID [{id}] not found in cache.");
            }

            return (T) item.Object;
        }

        public void CreateOrGet<T> (string id, out T outType, Func<object> createFunc) {
            if (Get (id, out outType)) {
                return;
            }

            // An existing key gets here only when its object failed the type check, e.g. an id
            // holding the int 5 read as a string; that entry is replaced.
            if (mCache.Keys.Contains (id)) {
                Logger.Debug.Warning ($"ActivityAssessmentCache.CreateOrGet(): Overwriting id[{id}] with new value!");
            }
            // The item records typeof(T), not the created object's runtime type as CreateNotNull
            // does.
            var outputItem = new CacheItem (createFunc.Invoke (), typeof (T));
            mCache[id] = outputItem;
            outType = (T) outputItem.Object;
        }

        /// <summary>
        /// Wraps the typed factory for the out overload, which repeats the lookup before creating
        /// anything.
        /// </summary>
        public T CreateOrGet<T> (string id, Func<T> createFunc) {
            if (Get (id, out T outType)) {
                return outType;
            }
            CreateOrGet (id, out outType, () => createFunc.Invoke ());
            return outType;
        }

        public void CreateNotNull (string id, object value) {
            if (value == null) {
                throw new ArgumentNullException ($"ActivityAssessmentCache.CreateNotNull(): Argument for id [{id}] is null!");
            }

            if (mCache.Keys.Contains (id)) {
                Logger.Debug.Warning ($"ActivityAssessmentCache.CreateNotNull(): Overwriting id[{id}] with new value!");
            }

            mCache[id] = new CacheItem (value, value.GetType ());
        }

        private struct CacheItem {
            public readonly Type Type;
            public readonly object Object;

            public CacheItem (object cachedObject, Type type) {
                Object = cachedObject;
                Type = type;
            }
        }
    }

    internal class ActivityAssessmentCaches {
        /// <summary>
        /// Creates an empty cache the first time an assessment is looked up, so this indexer never
        /// returns null; Clear discards all of them.
        /// </summary>
        public ActivityAssessmentCache this[AnActivityAssessment assessment] {
            get {
                ActivityAssessmentCache cache = null;
                if (!mCaches.TryGetValue (assessment, out cache)) {
                    cache = new ActivityAssessmentCache ();
                    mCaches[assessment] = cache;
                }
                return cache;
            }
        }

        public void Clear () {
            mCaches.Clear ();
        }
        public Dictionary<AnActivityAssessment, ActivityAssessmentCache> mCaches = new Dictionary<AnActivityAssessment, ActivityAssessmentCache> ();
    }
}
