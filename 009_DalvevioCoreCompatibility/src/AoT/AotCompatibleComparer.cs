using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.AoT
{
    /// <summary>
    /// Equality comparer for dictionaries, sets and Linq set operations that goes through
    /// object.Equals and GetHashCode directly instead of EqualityComparer&lt;T&gt;.Default, which
    /// needs code generated at run time on ahead-of-time compiled platforms.
    /// Two nulls are equal; null is never equal to a value.
    /// </summary>
    public class AotCompatibleComparer<T> : IEqualityComparer<T>
    {
        public bool Equals(T x, T y)
        {
            if (ReferenceEquals(x, null))
            {
                return ReferenceEquals(y, null);
            }
            if (ReferenceEquals(y, null))
            {
                return false;
            }
            return x.Equals(y);
        }

        /// <summary>
        /// Null hashes to 0.
        /// </summary>
        public int GetHashCode(T obj)
        {
            return ReferenceEquals(obj, null) ? 0 : obj.GetHashCode();
        }
    }
}
