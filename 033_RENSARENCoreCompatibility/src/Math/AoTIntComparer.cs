using System.Collections.Generic;

namespace RENSAREN.Core.Compatibility.Math
{
	/// <summary>
	/// AoT capture class for <see cref="int"/>.
	/// Needed for Dictionaries.
	/// </summary>
	public class AoTIntComparer : IEqualityComparer<int>
	{
		/// <summary>
		/// Comparer for dictionaries keyed by int under ahead-of-time compilation.
		/// </summary>
		public static readonly AoTIntComparer Instance = new AoTIntComparer();

		private AoTIntComparer() { }

		public bool Equals(int a, int b)
		{
			return a == b;
		}

		public int GetHashCode(int obj)
		{
			return obj;
		}
	}
}
