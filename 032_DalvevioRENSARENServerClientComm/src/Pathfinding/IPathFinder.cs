/*
 * Searches a grid path between two cells within a movement range, with cost and validity rules
 * passed in.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	public interface IPathFinder
	{
		/// <summary>
		/// Two cost lists are passed separately: pathCostCalculations and
		/// movementRangeCostCalculations, which is checked against movementRange. Cell rules and
		/// link rules are separate conditions.
		/// </summary>
		IPathResult FindPath(IntVector2D from,
			IntVector2D to,
			float movementRange,
			ICellValidCondition cellOkayToMoveOnCondition,
			List<IPathCostCalculation> pathCostCalculations,
			List<IPathCostCalculation> movementRangeCostCalculations,
			List<ILinkValidCondition> linkValidConditions);
	}
}
