using System;
using System.Collections.Generic;

namespace TormeTo.Collections
{
    /// <summary>
    /// 
    /// Class for managing iteration collections. It doesn't recreate iter collection (array)
    /// if there're no changes in backing base collection (thus avoiding excess GC)
    /// 
    /// This allows for excluding dependency injection into whatever initially
    /// stores collection of elements for which you want iteration (List,HashMap&lt;x,List>)
    /// 
    /// 
    /// You can always check if creation of new iter collection (array) is necessary by calling Changed
    /// </summary>    
    class IterCache<T>
    {
        private long changeId = 1;
        private long lastIterId = 0;
        private List<T> lastIter = null;   
        

        internal IterCache() {}

        /// <summary>
        /// Returns the cached list while nothing has changed, otherwise builds a fresh copy of
        /// elements; either way the result becomes the current cache.
        /// </summary>
        internal List<T> CreateIterCopy(IEnumerable<T> elements)
        {
            var l = this.Get();
            // On a change or an empty cache the list is rebuilt from elements; otherwise elements
            // is ignored.
            if (this.IsChangedSinceIter() || l == null)
            {
                l = new List<T>();
                l.AddRange(elements);
            }
            setIter(l);
            return l;
        }

        private void setIter(List<T> l)
        {
            lastIter = l;
            lastIterId = changeId;
        }
        private bool IsChangedSinceIter()
        {
            List<T> lastIter = Get();
            return lastIterId != changeId || lastIter == null;
        }

        /// <summary>
        /// Call after every change to the backing collection; bumping changeId and dropping the
        /// list forces the next CreateIterCopy to rebuild.
        /// </summary>
        internal void inc()
        {
            changeId++;
            lastIter = null;
        }
        internal List<T> Get()
        {
            return lastIter;
        }
        internal bool Changed()
        {
            return IsChangedSinceIter();
        }
        /// <summary>
        /// Stores a caller-built list as current for this changeId, so Changed reports false until
        /// the next inc.
        /// </summary>
        internal void Set(List<T> l)
        {
            lastIterId = changeId;
            lastIter = l;
        }
    }
}
