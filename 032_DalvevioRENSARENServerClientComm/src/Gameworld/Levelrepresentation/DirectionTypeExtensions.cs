/*
 * Extension methods for the eight compass values of DirectionType, built from fixed lookups with
 * no mutable state. The lookups classify a direction as straight or diagonal, split a diagonal
 * into two straight parts, invert it, turn it into a one-cell grid offset, turn it by 45 or 90
 * degrees, and join two straight directions into a diagonal. ToVector points y downward: North is
 * (0,-1) and South is (0,1). Except IsStraight, every method throws ArgumentOutOfRangeException
 * for a value that has no entry in its own table.
 */
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
	public static class DirectionTypeExtensions
	{
		/// <summary>
		/// Holds only the four diagonals, so straight directions have no entry. Each value lists
		/// the north/south part first and the east/west part second, which agrees with ToVector:
		/// NorthEast (1,-1) is North (0,-1) plus East (1,0).
		/// </summary>
		private static readonly Dictionary<DirectionType, DirectionType[]> sSeparateAxis = new Dictionary<DirectionType, DirectionType[]>(DirectionTypeEqualityComparer.Instance)
		{
			{
				DirectionType.NorthEast,
				new DirectionType[2]
				{
					DirectionType.North,
					DirectionType.East
				}
			},
			{
				DirectionType.NorthWest,
				new DirectionType[2]
				{
					DirectionType.North,
					DirectionType.West
				}
			},
			{
				DirectionType.SouthEast,
				new DirectionType[2]
				{
					DirectionType.South,
					DirectionType.East
				}
			},
			{
				DirectionType.SouthWest,
				new DirectionType[2]
				{
					DirectionType.South,
					DirectionType.West
				}
			}
		};

		/// <summary>
		/// Returns false, rather than throwing, for the four diagonals and for any other value.
		/// </summary>
		public static bool IsStraight(this DirectionType direction)
		{
			if (direction == DirectionType.East || direction == DirectionType.North || direction == DirectionType.South || direction == DirectionType.West)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Accepts diagonals only, so SeparateAxis(East) throws. The array it returns is the one
		/// stored in the table and is shared by every caller, so callers must not write into it.
		/// </summary>
		public static DirectionType[] SeparateAxis(this DirectionType direction)
		{
			if (!sSeparateAxis.TryGetValue(direction, out DirectionType[] value))
			{
				throw new ArgumentOutOfRangeException("direction");
			}
			return value;
		}

		/// <summary>
		/// Turns by 180 degrees, so calling it twice returns the input. Inverse(NorthEast) is
		/// SouthWest.
		/// </summary>
		public static DirectionType Inverse(this DirectionType direction)
		{
			switch (direction)
			{
			case DirectionType.East:
				return DirectionType.West;
			case DirectionType.North:
				return DirectionType.South;
			case DirectionType.NorthEast:
				return DirectionType.SouthWest;
			case DirectionType.NorthWest:
				return DirectionType.SouthEast;
			case DirectionType.South:
				return DirectionType.North;
			case DirectionType.SouthEast:
				return DirectionType.NorthWest;
			case DirectionType.SouthWest:
				return DirectionType.NorthEast;
			case DirectionType.West:
				return DirectionType.East;
			default:
				throw new ArgumentOutOfRangeException("direction");
			}
		}

		/// <summary>
		/// Gives the offset to the neighbouring cell. From cell (3,5), East leads to (4,5) and
		/// NorthWest leads to (2,4).
		/// </summary>
		public static IntVector2D ToVector(this DirectionType direction)
		{
			switch (direction)
			{
			case DirectionType.East:
				return new IntVector2D(1, 0);
			case DirectionType.North:
				return new IntVector2D(0, -1);
			case DirectionType.NorthEast:
				return new IntVector2D(1, -1);
			case DirectionType.NorthWest:
				return new IntVector2D(-1, -1);
			case DirectionType.South:
				return new IntVector2D(0, 1);
			case DirectionType.SouthEast:
				return new IntVector2D(1, 1);
			case DirectionType.SouthWest:
				return new IntVector2D(-1, 1);
			case DirectionType.West:
				return new IntVector2D(-1, 0);
			default:
				throw new ArgumentOutOfRangeException("direction");
			}
		}

		/// <summary>
		/// Moves one 45-degree step along the cycle South, SouthEast, East, NorthEast, North,
		/// NorthWest, West, SouthWest, then back to South. Eight calls return the input.
		/// </summary>
		public static DirectionType Right(this DirectionType direction)
		{
			switch (direction)
			{
			case DirectionType.South:
				return DirectionType.SouthEast;
			case DirectionType.SouthEast:
				return DirectionType.East;
			case DirectionType.East:
				return DirectionType.NorthEast;
			case DirectionType.NorthEast:
				return DirectionType.North;
			case DirectionType.North:
				return DirectionType.NorthWest;
			case DirectionType.NorthWest:
				return DirectionType.West;
			case DirectionType.West:
				return DirectionType.SouthWest;
			case DirectionType.SouthWest:
				return DirectionType.South;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Steps the same cycle as Right in the opposite order, so each undoes the other:
		/// Right(South) is SouthEast and Left(SouthEast) is South.
		/// </summary>
		public static DirectionType Left(this DirectionType direction)
		{
			switch (direction)
			{
			case DirectionType.South:
				return DirectionType.SouthWest;
			case DirectionType.SouthWest:
				return DirectionType.West;
			case DirectionType.West:
				return DirectionType.NorthWest;
			case DirectionType.NorthWest:
				return DirectionType.North;
			case DirectionType.North:
				return DirectionType.NorthEast;
			case DirectionType.NorthEast:
				return DirectionType.East;
			case DirectionType.East:
				return DirectionType.SouthEast;
			case DirectionType.SouthEast:
				return DirectionType.South;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Same result as calling Right twice. For example, Right(Right(South)) goes through
		/// SouthEast to East, which is the value listed here for South.
		/// </summary>
		public static DirectionType RightPerpendicular(this DirectionType direction)
		{
			switch (direction)
			{
			case DirectionType.South:
				return DirectionType.East;
			case DirectionType.SouthEast:
				return DirectionType.NorthEast;
			case DirectionType.East:
				return DirectionType.North;
			case DirectionType.NorthEast:
				return DirectionType.NorthWest;
			case DirectionType.North:
				return DirectionType.West;
			case DirectionType.NorthWest:
				return DirectionType.SouthWest;
			case DirectionType.West:
				return DirectionType.South;
			case DirectionType.SouthWest:
				return DirectionType.SouthEast;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Same result as calling Left twice. For example, Left(Left(South)) goes through SouthWest
		/// to West.
		/// </summary>
		public static DirectionType LeftPerpendicular(this DirectionType direction)
		{
			switch (direction)
			{
			case DirectionType.South:
				return DirectionType.West;
			case DirectionType.SouthWest:
				return DirectionType.NorthWest;
			case DirectionType.West:
				return DirectionType.North;
			case DirectionType.NorthWest:
				return DirectionType.NorthEast;
			case DirectionType.North:
				return DirectionType.East;
			case DirectionType.NorthEast:
				return DirectionType.SouthEast;
			case DirectionType.East:
				return DirectionType.South;
			case DirectionType.SouthEast:
				return DirectionType.SouthWest;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// The order of the two arguments does not matter for a valid pair: East with North and
		/// North with East both give NorthEast. The second direction must be straight and
		/// perpendicular to the first, so East with East, East with West, or East with a diagonal
		/// throws with a message naming both values.
		/// </summary>
		public static DirectionType CombineWith(this DirectionType firstDirection, DirectionType secondDirection)
		{
			switch (firstDirection)
			{
			case DirectionType.East:
				switch (secondDirection)
				{
				case DirectionType.North:
					return DirectionType.NorthEast;
				case DirectionType.South:
					return DirectionType.SouthEast;
				default:
					throw new ArgumentOutOfRangeException("secondDirection", $"Can't combine {firstDirection} with {secondDirection}");
				}
			case DirectionType.North:
				switch (secondDirection)
				{
				case DirectionType.East:
					return DirectionType.NorthEast;
				case DirectionType.West:
					return DirectionType.NorthWest;
				default:
					throw new ArgumentOutOfRangeException("secondDirection", $"Can't combine {firstDirection} with {secondDirection}");
				}
			case DirectionType.West:
				switch (secondDirection)
				{
				case DirectionType.North:
					return DirectionType.NorthWest;
				case DirectionType.South:
					return DirectionType.SouthWest;
				default:
					throw new ArgumentOutOfRangeException("secondDirection", $"Can't combine {firstDirection} with {secondDirection}");
				}
			case DirectionType.South:
				switch (secondDirection)
				{
				case DirectionType.East:
					return DirectionType.SouthEast;
				case DirectionType.West:
					return DirectionType.SouthWest;
				default:
					throw new ArgumentOutOfRangeException("secondDirection", $"Can't combine {firstDirection} with {secondDirection}");
				}
			default:
				// Reached only when the first direction is not one of the four straight values,
				// such as a diagonal, and the exception names firstDirection.
				if (!IsStraight(firstDirection))
				{
					throw new ArgumentOutOfRangeException("firstDirection", $"{firstDirection} is not straight");
				}
				throw new ArgumentOutOfRangeException("firstDirection", $"{secondDirection} is not straight");
			}
		}
	}
}
