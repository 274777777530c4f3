/*
 * Dictionary that also implements ILookup, exposing its values and a read-only indexer through
 * that interface.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Visualization
{
    public class DictionaryLookup<TKey,TValue> : Dictionary<TKey,TValue>, ILookup<TKey, TValue>
    {
        IEnumerable<TValue> ILookup<TKey, TValue>.Values
        {
            get { return Values; }
        }

        TValue ILookup<TKey, TValue>.this[TKey key]
        {
            // Reading a missing key through ILookup throws ArgumentOutOfRangeException, with the
            // not-found message formatted so the key fills {0}. The plain Dictionary indexer still
            // throws KeyNotFoundException.
            get
            {
                TValue value;
                if (TryGetValue(key, out value) == false)
                {
                    throw new ArgumentOutOfRangeException("key", string.Format(mNotFoundMessage, key));
                }
                return value;
            }
        }

        private readonly string mNotFoundMessage;

        public DictionaryLookup(IEqualityComparer<TKey> customComparer, string notFoundMessage)
            :base(customComparer)
        {
            mNotFoundMessage = notFoundMessage;
        }
    }
}
