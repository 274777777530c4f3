/*
 * Floods the grid outward from a position with Dijkstra's algorithm to find the cells reachable
 * within a movement range. Every node gets an estimate of 0, so the open list is ordered by
 * accumulated path weight alone. ApplyDijkstra moves each dequeued node to a fresh closed list and
 * expands it through the strategy's links and conditions. The closed list is then either returned
 * as nodes with steps or filtered into a set of positions. The open list is a field that is
 * cleared and reused on every call.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Pathfinding
{
    public class ReachablePositionsCalculator : IReachablePositionsCalculator
    {
        private readonly IRuntimeGrid mGameGrid;
        private readonly NodeList mOpenList;
        private readonly IPathfindingUtilities mUtilities;

        public ReachablePositionsCalculator(IRuntimeGrid gameGrid, IPathfindingUtilities pathfindingUtilities)
        {
            mGameGrid = gameGrid;
            mUtilities = pathfindingUtilities;
            mOpenList = new NodeList();
        }

        public ICellPositionSet GetReachablePositionsForMovement(IntVector2D position, float range, Entity entity)
        {
            // Uses the shared movement strategy, so the entity's components decide which cells and
            // links count.
            return GetReachablePositions(position, range, PathfindingReachabilityCalculationStrategy.Instance, entity);
        }

        public ICellPositionSet GetReachablePositions(IntVector2D position, float range, IReachabilityCalculationStrategy reachabilityCalculationStrategy, Entity entity)
        {
            if (!mGameGrid.IsPositionOnGrid(position))
            {
                return CellPositionSet.Empty;
            }
            // A range of exactly 0 returns only the start position, without checking it against
            // any condition.
            if (range == 0)
            {
                return new CellPositionSet(position);
            }

            ICellValidCondition cellValidCondition = reachabilityCalculationStrategy.GetCellValidCondition(entity);
            List<ILinkValidCondition> linkValidConditions = reachabilityCalculationStrategy.GetLinkValidConditions(entity);

            var closedList = ApplyDijkstra(position, range, reachabilityCalculationStrategy, cellValidCondition, linkValidConditions);
            
            return GetResult(closedList.Values, range);
        }

        /// <summary>
        /// Unlike GetReachablePositions, a range of 0 yields NodeList.Empty rather than the start,
        /// and the range is tested before the grid check.
        /// </summary>
        public NodeList GetReachablePositionsWithSteps(IntVector2D position, float range, Entity entity)
        {
            if (range == 0)
            {
                return NodeList.Empty;
            }
            if (!mGameGrid.IsPositionOnGrid(position))
            {
                return NodeList.Empty;
            }
            var reachabilityCalculationStrategy = PathfindingReachabilityCalculationStrategy.Instance;
            return ApplyDijkstra(position, range, reachabilityCalculationStrategy, reachabilityCalculationStrategy.GetCellValidCondition(entity), reachabilityCalculationStrategy.GetLinkValidConditions(entity));
        }

        /// <summary>
        /// Keeps only nodes whose movement cost the utilities accept for maxCost.
        /// </summary>
        public ICellPositionSet GetResult(ICollection<Node> closedNodes, float maxCost)
        {
            var reachableCells = new HashSet<IntVector2D>();
            reachableCells.Clear();
            foreach (var node in closedNodes)
            {
                if (mUtilities.IsDistanceReachable(node.MovementCost, maxCost))
                {
                    reachableCells.Add(node.Position);
                }
            }
            return new CellPositionSet(reachableCells);
        }

        private NodeList ApplyDijkstra(IntVector2D position, float range,
            IReachabilityCalculationStrategy reachabilityCalculationStrategy,
            ICellValidCondition cellValidCondition,
            List<ILinkValidCondition> linkValidConditions)
        {
            mOpenList.Clear();
            // A new closed list is created per call because it is returned to the caller.
            var closedList = new NodeList();

            // The start cell enters without the cell condition being tested, so it reaches the
            // closed list even if it would fail that condition.
            mOpenList.Add(Node.CreateStartNode(mGameGrid[position], 0));

            do
            {
                var nodeToExpand = mOpenList.RemoveNextNode();
                // Each cell is dequeued at most once: closed cells are never offered to the open
                // list again, and the open list holds one node per cell. This Add therefore never
                // meets a duplicate id.
                closedList.Add(ref nodeToExpand);

                // With an estimate of 0, this expands any node whose movement cost is within
                // range.
                if (nodeToExpand.CanExpandNode(range))
                {
                    ExpandNodes(nodeToExpand, mOpenList, closedList, reachabilityCalculationStrategy, cellValidCondition, linkValidConditions, range);
                }
            } while (mOpenList.Count > 0);
            return closedList;
        }

        private void ExpandNodes(Node node, NodeList openList, NodeList closedList,
            IReachabilityCalculationStrategy reachabilityCalculationStrategy,
            ICellValidCondition cellValidCondition,
            List<ILinkValidCondition> linkValidConditions,
            float range)
        {
            foreach (var link in reachabilityCalculationStrategy.GetLinksForNode(node, mGameGrid))
            {
                // An empty link condition list passes every link, and cells already closed are
                // skipped for good.
                if (linkValidConditions.TrueForAll(p => p.IsFulfilledBy(link)) &&
                    cellValidCondition.IsFulfilledBy(link.Cell) &&
                    !closedList.ContainsNodeFor(link.Cell))
                {
                    var newNode = CreateNodeForCell(link, node, reachabilityCalculationStrategy.PathCostCalculation);
                    if (mUtilities.IsDistanceReachable(newNode.MovementCost, range))
                    {
                        // A cell already waiting is replaced only if the new PathWeight is lower.
                        openList.AddOrReplaceWithCheaperNode(ref newNode);
                    }
                }
            }
        }

        /// <summary>
        /// The same step cost feeds PathWeight, MovementCost and CostDelta, so from the start's
        /// zeros the first two stay equal. For example, a parent at 2 plus a step of 1 gives 3, 3
        /// and 1.
        /// </summary>
        private Node CreateNodeForCell(IRuntimeGridLink link, Node parentNode, IPathCostCalculation pathCostCalculation)
        {
            return new Node(link.Cell,
                parentNode.MovementSteps + 1,
                link,
                0,
                pathCostCalculation.CalculateCost(parentNode, link.Cell, link) + parentNode.PathWeight,
                pathCostCalculation.CalculateCost(parentNode, link.Cell, link) + parentNode.MovementCost,
                pathCostCalculation.CalculateCost(parentNode, link.Cell, link));
        }
    }
}
