/*
 * Runs an A* search over the runtime grid from a start to an end position, bounded by a movement
 * range. FindPath stores the caller's cell condition, link conditions and two lists of cost
 * calculations in fields. SearchPath then clears the open list, closed list and parent map and
 * repeatedly expands the cheapest open node through ExpandNodes. Path weight steers the search
 * order, while a separate movement cost is checked against the range. CreateResult then walks the
 * parent map back from the goal node, and because all of this lives in fields, each call
 * overwrites the previous call's state.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
    public class Pathfinder : IPathFinder
    {
        /// <summary>
        /// Shared by all instances. It defaults to a logger that does nothing and can be replaced.
        /// </summary>
        public static IPathfindingLogger PathLogger = CreateLogger();

        private readonly IRuntimeGrid mGameGrid;
        private readonly IPathfindingUtilities mUtilities;
        private ICellValidCondition mCellOkayToMoveOnCondition;
        private List<ILinkValidCondition> mLinkValidConditions;
        private List<IPathCostCalculation> mMovementRangeCostCalculations;
        private List<IPathCostCalculation> mPathCostCalculationsUsed;

        /// <summary>
        /// Here the closed list records the cheapest known node for every cell reached, including
        /// cells still waiting on the open list.
        /// </summary>
        private readonly NodeList mClosedList = new NodeList();
        private readonly NodeList mOpenList = new NodeList();
        /// <summary>
        /// Maps each node to the node it was expanded from, keyed by Node value equality.
        /// </summary>
        private readonly Dictionary<Node, Node> mParentNodes = new Dictionary<Node, Node>(50);

        public Pathfinder(IRuntimeGrid gameGrid, IPathfindingUtilities utilities)
        {
            mGameGrid = gameGrid;
            mUtilities = utilities;
        }

        public IPathResult FindPath(IntVector2D start, IntVector2D end, float movementRange,
            ICellValidCondition cellOkayToMoveOnCondition, List<IPathCostCalculation> pathCostCalculations,
            List<IPathCostCalculation> movementRangeCostCalculations, List<ILinkValidCondition> linkValidConditions)
        {
            // The conditions are stored before the grid checks, while the cost lists are stored
            // only after them.
            mLinkValidConditions = linkValidConditions;
            mCellOkayToMoveOnCondition = cellOkayToMoveOnCondition;

            if (!IsOnGrid(start))
            {
                return PathResult.Invalid;
            }

            if (!IsOnGrid(end))
            {
                return PathResult.Invalid;
            }
            mPathCostCalculationsUsed = pathCostCalculations;
            mMovementRangeCostCalculations = movementRangeCostCalculations;
            return SearchPath(start, movementRange, end);
        }

        private IPathResult SearchPath(IntVector2D start, float movementRange, IntVector2D end)
        {
            var destination = mGameGrid[end];
            PathLogger.SearchPathStart(start, destination.Position, movementRange);
            mOpenList.Clear();
            mClosedList.Clear();
            mParentNodes.Clear();
            
            // The start node's estimate is its distance to the goal. It goes on both lists, so a
            // later node for the start cell must beat its PathWeight of 0.
            var startNode = Node.CreateStartNode(mGameGrid[start], HeuristicFunction(start, end));
            mOpenList.Add(ref startNode);
            mClosedList.Add(ref startNode);

            do
            {
                PathLogger.CurrentOpenList(mOpenList);
                // Takes the open node with the lowest PathWeight plus estimate.
                var currentNode = mOpenList.RemoveNextNode();
                PathLogger.NodeToExpand(ref currentNode);
                // Stops as soon as the destination is dequeued, since its node is already in the
                // closed list. When start equals end, this happens on the first pass.
                if (currentNode.Position.Equals(destination.Position))
                {
                    break;
                }

                // A node whose movement cost plus estimate exceeds the range is taken off the open
                // list without expansion.
                if (currentNode.CanExpandNode(movementRange))
                {
                    ExpandNodes(ref currentNode, destination, movementRange);
                }
                else
                {
                    PathLogger.CantExpand(ref currentNode);
                }
            } while (mOpenList.Count > 0);
            PathLogger.Finish();
            
            // The destination counts as found if any node for it reached the closed list, even
            // when the loop ended because the open list ran dry.
            if (HasViableNodeFor(destination))
            {
                return CreateResult(startNode, mClosedList[destination], movementRange);
            }
            
            return PathResult.Invalid;
        }

        private bool HasViableNodeFor(IRuntimeGridCell destination)
        {
            return mClosedList.ContainsNodeFor(destination);
        }

        private static IPathfindingLogger CreateLogger()
        {
            return new NullPathfindingLogger();
        }
        
        private bool IsOnGrid(IntVector2D position)
        {
            var isValid = mGameGrid.IsPositionOnGrid(position);
            if (!isValid)
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error("Pathfinder.IsOnGrid(): position is not on grid {0}", position);
                return false;
            }
            return true;
        }

        private IPathResult CreateResult(Node startNode, Node goalNode, float movementRange)
        {
            // The goal's accumulated movement cost is checked against the range once more before
            // the path is built.
            if (!mUtilities.IsDistanceReachable(goalNode.MovementCost, movementRange))
            {
                return PathResult.Invalid;
            }

            // Each node's MovementSteps is its index. A goal three steps away fills slots 3, 2 and
            // 1 while walking parents, and slot 0 gets the start. With start equal to end, the
            // array has one slot and the loop does not run.
            var path = new PathResultEntry[goalNode.MovementSteps + 1];
            var currentNode = goalNode;
            // Set when the goal cell itself fails the cell condition. In that case the goal's slot
            // is left at its default and only the earlier steps are filled.
            var truncated = !mCellOkayToMoveOnCondition.IsFulfilledBy(mGameGrid[goalNode.Position]);
            // Node equality is by value, so the walk ends at the node equal to the start node.
            while (currentNode != startNode)
            {
                var isLastNodeAndStopNotReached = currentNode == goalNode && truncated;
                if (!isLastNodeAndStopNotReached)
                {
                    path[currentNode.MovementSteps] = new PathResultEntry(currentNode.Position, currentNode.LinkToCell, currentNode.CostDelta);
                }
                currentNode = mParentNodes[currentNode];
            }
            path[0] = new PathResultEntry(startNode.Position);
            return new PathResult(path, goalNode.MovementCost, false);
        }

        /// <summary>
        /// Filters each link in turn: link conditions, then the cell condition, then the movement
        /// range, then the closed list, which accepts the node only if its cell is new or the new
        /// PathWeight is lower. In this flow the open list never holds a cheaper node for a cell
        /// than the closed list does. A node the closed list accepts is therefore also accepted by
        /// the open list, which reopens an already expanded cell when a cheaper route appears, and
        /// its parent is recorded at that point.
        /// </summary>
        private void ExpandNodes(ref Node node, IRuntimeGridCell destination, float movementRange)
        {
            PathLogger.ExpandingNode(ref node);
            
            foreach (var link in node.Links)
            {
                var cell = link.Cell;
                PathLogger.ExpandExamineLink(link);
                
                if (!IsLinkValid(link))
                {
                    PathLogger.ExpandNotWalkable(link);
                    continue;
                }
                
                var cellOk = mCellOkayToMoveOnCondition.IsFulfilledBy(cell);
                PathLogger.ExpandCellValidation(link, mCellOkayToMoveOnCondition, cellOk);
                
                if (cellOk)
                {
                    var newNode = CreateNodeForCell(cell, node, destination, link);
                    if (!mUtilities.IsDistanceReachable(newNode.MovementCost, movementRange))
                    {
                        PathLogger.ExpandDistanceNotReachable(link);
                        continue;
                    }
                    
                    if (!mClosedList.AddOrReplaceWithCheaperNode(ref newNode))
                    {
                        PathLogger.ExpandAlreayOnClosedlist(link);
                        continue;
                    }
                    
                    if (mOpenList.AddOrReplaceWithCheaperNode(ref newNode))
                    {
                        PathLogger.ExpandReplacedNode(ref newNode, ref node);
                        mParentNodes[newNode] = node;
                    }
                }
            }
        }

        /// <summary>
        /// All conditions must hold. They are checked from last to first, stopping at the first
        /// failure, and an empty list lets every link through.
        /// </summary>
        private bool IsLinkValid(IRuntimeGridLink link)
        {
            for (var i = mLinkValidConditions.Count - 1; i >= 0; i--)
            {
                var condition = mLinkValidConditions[i];
                if (!condition.IsFulfilledBy(link))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Worked example: a parent with PathWeight 4 and MovementCost 3, plus a step with path
        /// cost 1.5 and movement cost 1, gives PathWeight 5.5, MovementCost 4 and CostDelta 1. The
        /// step count is one more than the parent's.
        /// </summary>
        private Node CreateNodeForCell(IRuntimeGridCell cell, Node parentNode, IRuntimeGridCell destination, IRuntimeGridLink link)
        {
            var pathWeight = CalculatePathWeight(parentNode, cell, link);
            var movementCosts = CalculateMovementCosts(parentNode, cell, link);
            var newNode = new Node(cell,
                parentNode.MovementSteps + 1,
                link,
                HeuristicFunction(cell.Position, destination.Position),
                pathWeight + parentNode.PathWeight,
                movementCosts + parentNode.MovementCost,
                movementCosts);
            PathLogger.ExpandNewNode(ref newNode);
            return newNode;
        }

        /// <summary>
        /// Sums every movement-range cost for the step; an empty list yields 0.
        /// </summary>
        private float CalculateMovementCosts(Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            var complexCostForCell = 0f;
            foreach (var calculation in mMovementRangeCostCalculations)
            {
                var cost = calculation.CalculateCost(parentNode, cell, link);
                complexCostForCell += cost;
                PathLogger.ExpandNewNodeMovementRangeCost(calculation, cost);
            }
            return complexCostForCell;
        }

        /// <summary>
        /// Sums the search-weight costs for the step in the same way. These order the search but
        /// are never checked against the range.
        /// </summary>
        private float CalculatePathWeight(Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            var costForSearch = 0f;
            foreach (var calculation in mPathCostCalculationsUsed)
            {
                var cost = calculation.CalculateCost(parentNode, cell, link);
                PathLogger.ExpandNewNodePathCostCalculation(calculation, cost);
                costForSearch += cost;
            }
            return costForSearch;
        }

        /// <summary>
        /// The estimate is the distance between the two positions as IntVector2D.DistanceTo
        /// computes it.
        /// </summary>
        private static float HeuristicFunction(IntVector2D currentPosition, IntVector2D destination)
        {
            return destination.DistanceTo(currentPosition);
        }
    }
}
