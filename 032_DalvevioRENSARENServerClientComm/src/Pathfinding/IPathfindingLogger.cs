/*
 * Receives callbacks for each step of a grid path search, so a search can be traced.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
	public interface IPathfindingLogger
	{
		/// <summary>
		/// SearchPathStart and Finish frame one search; Clear is a separate callback.
		/// </summary>
		void SearchPathStart(IntVector2D start, IntVector2D end, float movementRange);
		void Finish();

		/// <summary>
		/// Node arguments are passed by ref, so the logger gets the caller's node variable rather
		/// than a copy.
		/// </summary>
		void NodeToExpand(ref Node node);
		void CantExpand(ref Node node);
		/// <summary>
		/// The Expand callbacks cover the ways a link can be handled while a node is expanded:
		/// already on the closed list, failing cell validation, not walkable, out of distance, or
		/// giving a new or replaced node.
		/// </summary>
		void ExpandExamineLink(IRuntimeGridLink link);
		void ExpandingNode(ref Node node);
		void ExpandAlreayOnClosedlist(IRuntimeGridLink link);
		/// <summary>
		/// Passes both the condition and its bool result, so the log shows why a cell passed or
		/// failed.
		/// </summary>
		void ExpandCellValidation(IRuntimeGridLink link, ICellValidCondition cellOkayToMoveOnCondition, bool cellOkay);
		void ExpandNotWalkable(IRuntimeGridLink link);
		void ExpandNewNode(ref Node node);
		/// <summary>
		/// Path costs and movement range costs are logged through separate callbacks, each with the
		/// float result.
		/// </summary>
		void ExpandNewNodePathCostCalculation(IPathCostCalculation costCalculation, float result);
		void ExpandReplacedNode(ref Node newNode, ref Node newParent);

		/// <summary>
		/// Receives the open list as a whole, for example to show the queue at one step.
		/// </summary>
		void CurrentOpenList(NodeList openList);
		void ExpandNewNodeMovementRangeCost(IPathCostCalculation pathCostCalculation, float result);
		void ExpandDistanceNotReachable(IRuntimeGridLink link);
		void Clear();
	}
}
