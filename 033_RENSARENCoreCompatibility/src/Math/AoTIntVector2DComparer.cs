/*
 * Shared equality comparer for IntVector2D keys: Equals compares X, Y and InValid directly, and
 * GetHashCode reuses the struct's own hash, which combines the same three values.
 */
using System.Collections.Generic;

namespace RENSAREN.Core.Compatibility.Math
{
	/// <summary>
	/// AoT capture class for <see cref="IntVector2D"/>.
	/// Needed for Dictionaries.
	/// </summary>
	public class AoTIntVector2DComparer : IEqualityComparer<IntVector2D>
	{
		public static readonly AoTIntVector2DComparer Instance = new AoTIntVector2DComparer();

		private AoTIntVector2DComparer() { }

		public bool Equals(IntVector2D a, IntVector2D b)
		{
			return a.X == b.X && a.Y == b.Y && a.InValid == b.InValid;
		}

        public int GetHashCode(IntVector2D obj)
        {
            return obj.GetHashCode();
        }
    }
}
