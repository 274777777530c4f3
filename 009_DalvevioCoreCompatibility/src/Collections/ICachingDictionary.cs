using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Collections
{
    /// <summary>
    /// A dictionary that creates the value of a missing key on first request.
    /// </summary>
    public interface ICachingDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Returns the stored value; a missing key gets a new value from the factory, which is
        /// stored and returned, so later calls return the same value.
        /// </summary>
        TValue Get(TKey key);
    }
}
