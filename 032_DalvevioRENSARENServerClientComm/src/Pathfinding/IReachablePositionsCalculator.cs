/*
 * Computes the grid cells reachable from a position within a range for an entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	public interface IReachablePositionsCalculator
	{
		/// <summary>
		/// GetReachablePositionsForMovement has no strategy parameter; GetReachablePositions takes
		/// an explicit IReachabilityCalculationStrategy.
		/// </summary>
		ICellPositionSet GetReachablePositionsForMovement(IntVector2D position, float range, Entity entity); 
		ICellPositionSet GetReachablePositions(IntVector2D position, float range, IReachabilityCalculationStrategy reachabilityCalculationStrategy, Entity entity);
		/// <summary>
		/// Returns a NodeList rather than a position set, which keeps the search nodes themselves.
		/// </summary>
		NodeList GetReachablePositionsWithSteps(IntVector2D position, float range, Entity entity);
		/// <summary>
		/// Takes a collection of closed nodes and a maxCost and builds a position set from them.
		/// </summary>
		ICellPositionSet GetResult(ICollection<Node> closedNodes, float maxCost);
	}
}
