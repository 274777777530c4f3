/*
 * Compares ints by plain value. The constructor is private, so callers use the single shared
 * Instance.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons {
    class IntEqualityComparer : IEqualityComparer<int> {

        public static readonly IntEqualityComparer Instance = new IntEqualityComparer();

        IntEqualityComparer() {}

        public bool Equals( int x, int y ) {
            return x == y;
        }

        public int GetHashCode( int obj ) {
            return obj.GetHashCode();
        }
    }
}
