/*
 * Supplies the links, the path cost and the cell and link rules for one kind of reachability
 * search.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	public interface IReachabilityCalculationStrategy
	{
		/// <summary>
		/// Takes the node and grid, so each strategy decides which links leave a node.
		/// </summary>
		IEnumerable<IRuntimeGridLink> GetLinksForNode(Node node, IRuntimeGrid grid);
		/// <summary>
		/// PathCostCalculation is a single property, while IPathFinder takes cost lists.
		/// </summary>
		IPathCostCalculation PathCostCalculation { get; }
		/// <summary>
		/// Cell and link rules are built for the source entity, so they can differ from one entity
		/// to another.
		/// </summary>
		ICellValidCondition GetCellValidCondition(Entity sourceEntity);
		List<ILinkValidCondition> GetLinkValidConditions(Entity sourceEntity);
	}
}
