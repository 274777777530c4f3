using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Pathfinding
{
	using RENSAREN.Core.Compability.Interfaces.Math;

	/// <summary>
	/// Provides the ability to tell which tiles are reachable from a certain point.
	/// </summary>
	public interface IReachabilityCalculator
	{
		/// <summary>
		/// A function that returns the set unit vectors that represent the four maximum displacements that can be achieved by
		/// making four moves in any combination of up, down, left and right.
		/// </summary>
		/// <returns>Set of vectors.</returns>
		ICellPositionSet GetReachablePositions(IEnumerable<IntVector2D> startPositions, int range);
	}
}
