using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay
{
	/// <summary>
	/// Equality comparer for int keyed dictionaries: compares the values directly, so no default
	/// comparer has to be generated at run time on ahead-of-time compiled platforms.
	/// </summary>
	public sealed class AoTIntComparer : IEqualityComparer<int>
	{
		public static readonly AoTIntComparer Instance = new AoTIntComparer();

		public bool Equals(int x, int y)
		{
			return x == y;
		}

		public int GetHashCode(int obj)
		{
			return obj;
		}
	}
}
