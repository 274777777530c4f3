/*
 * Wraps a grid cell as a pathfinding search node, carrying the costs used to rank it and a Parent
 * link toward the start node. MovementSteps counts those parent links, and CanExpandNode decides,
 * for a given movement range, whether the search may continue from this node.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Pathfinding
{
    public class Node
	{
		private readonly IRuntimeGridCell mCell;

		public static Node CreateStartNode(IRuntimeGridCell startCell)
		{
			return new Node(null, startCell)
					   {
						   CostEstimate = 0,
						   PathCost = 0,
						   MovementCost = 0
					   };
		}

		public Node(Node parent, IRuntimeGridCell cell)
		{
			Parent = parent;
			mCell = cell;
			// Example: a child of the start node gets MovementSteps 1, since the start node has 0.
			MovementSteps = parent != null ? parent.MovementSteps + 1 : 0;
		}


		public int CostEstimate { get; set; }

		public int PathCost { get; set; }

		public int MovementCost { get; set; }

		public Node Parent { get; private set; }

		public int MovementSteps { get; private set; }

		public bool CanExpandNode(int movementRange)
		{
			// MovementCost is taken in tens and rounded up: with cost 25 and range 3,
			// Math.Ceiling(2.5) gives 3, which is not below 3, so the node cannot expand. A cell
			// with a stopper status effect also blocks expansion.
			return IsStartNode ||
					(Math.Ceiling(MovementCost / 10d) < movementRange && !mCell.HasAnyTileStatusEffectMatchingAny(TileStatusEffectProperties.IsStopper));
		}

		private bool IsStartNode
		{
			get
			{
				// Any node with zero MovementCost counts as the start, not only one made by
				// CreateStartNode.
				return MovementCost == 0;
			}
		}

		public int EstimatedTotalCost
		{
			get { return CostEstimate + PathCost; }
		}

		public int Key
		{
			get
			{
				return mCell.Key;
			}
		}

		public IntVector2D Position
		{
			get { return mCell.Position; }
		}

		public IEnumerable<IRuntimeGridCell> ReachableCells
		{
			get
			{
				return mCell.ReachableCells;
			}
		}
	}
}
