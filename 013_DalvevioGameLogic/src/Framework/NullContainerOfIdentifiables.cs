/*
 * Empty container of identifiables shared through one instance per element type: it enumerates
 * nothing, reports no id as contained and throws KeyNotFoundException on any lookup.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.GameLogic.Framework
{
    public class NullContainerOfIdentifiables<T> : IContainerOfIdentifiables<T> where T : IIdentifiable
    {
        #region Singleton
        /// <summary>
        /// Runs once per closed generic type, so each T gets its own single instance.
        /// </summary>
        static NullContainerOfIdentifiables()
        {
            Instance = new NullContainerOfIdentifiables<T>();
        }

        private NullContainerOfIdentifiables()
        {}
        public static NullContainerOfIdentifiables<T> Instance { get; private set; }
        #endregion

        #region Implementation of IEnumerable
        public IEnumerator<T> GetEnumerator()
        {
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region Implementation of IContainerOfIdentifiables

        public T GetById(ulong id)
        {
            // The indexer throws too, because it routes through this method.
            throw new KeyNotFoundException();
        }

        public T this[ulong id]
        {
            get { return GetById(id); }
        }

        public bool DoesContain(ulong id)
        {
            return false;
        }
        #endregion
    }
}
