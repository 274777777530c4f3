/*
 * Finds no path for any request. FindPath returns null rather than an empty result, so callers
 * must handle null.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullPathFinder : IPathFinder {

		/// <summary>
		/// All conditions and cost calculation lists are ignored.
		/// </summary>
		public IPathResult FindPath(IntVector2D from, IntVector2D to, float movementRange, ICellValidCondition cellOkayToMoveOnCondition, List<IPathCostCalculation> pathCostCalculations, List<IPathCostCalculation> movementRangeCostCalculations, List<ILinkValidCondition> linkValidConditions) {
			return null;
		}

	}

}
