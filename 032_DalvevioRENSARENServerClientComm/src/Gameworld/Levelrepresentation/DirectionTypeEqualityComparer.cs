/*
 * Shared comparer for DirectionType values: equality uses the == operator and hashing uses the
 * value's own GetHashCode, and the private constructor leaves Instance as the only object.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public class DirectionTypeEqualityComparer : IEqualityComparer<DirectionType>
	{
		public static readonly DirectionTypeEqualityComparer Instance = new DirectionTypeEqualityComparer();

		private DirectionTypeEqualityComparer()
		{
			
		}

		public bool Equals(DirectionType x, DirectionType y)
		{
			return x == y;
		}

		public int GetHashCode(DirectionType directionType)
		{
			return directionType.GetHashCode();
		}
	}
}
