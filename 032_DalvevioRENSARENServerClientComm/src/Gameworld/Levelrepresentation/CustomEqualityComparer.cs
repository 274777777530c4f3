/*
 * Equality comparer for value types that hands both equality and hashing to the type's own
 * IEquatable implementation.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class CustomEqualityComparer<T> : IEqualityComparer<T> where T : struct, IEquatable<T>
	{
		public bool Equals(T x, T y)
		{
			return x.Equals(y);
		}

		public int GetHashCode(T obj)
		{
			return obj.GetHashCode();
		}
	}
}
