/*
 * Collects the cell positions reachable from a set of start cells within a movement range, using
 * the same open and closed node expansion as the pathfinder but with no goal. All start cells seed
 * the open list together, the loop runs until the open list is empty, and the closed nodes are
 * then filtered by their summed step cost. Costs here are plain step costs only, with no heuristic
 * and no status-effect penalty.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Pathfinding;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.ServerClientCommons.Pathfinding
{
    public class ReachabilityCalculator : IReachabilityCalculator
    {
        private readonly IRuntimeGrid mGameGrid;

        public ReachabilityCalculator(IRuntimeGrid gameGrid)
        {
            mGameGrid = gameGrid;
        }

        /// <summary>
        /// Calculates the positions that can be reached from the start positions within the given range.
        /// </summary>
        /// <param name="startPositions"> Positions to start from.</param>
        /// <param name="range">Range to go.</param>
        /// <returns>ICellPositionSet</returns>
        public ICellPositionSet GetReachablePositions(IEnumerable<IntVector2D> startPositions, int range)
        {
            NodeList openList = new NodeList();
            NodeList closedList = new NodeList();

            // All starts are added before the loop, so they are expanded in one shared search
            // rather than one search per start.
            startPositions.Select(p => Node.CreateStartNode(mGameGrid[p]))
                          .Apply(openList.Add);

            Node node;
            do
            {
                node = openList.GetNextNode();
                closedList.Add(node);

                if (node.CanExpandNode(range))
                {
                    ExpandNodes(node, openList, closedList);
                }
                openList.Remove(node);


            }
            while (openList.Count > 0);

            // Keeps nodes whose summed cost is at most range × 10; for range 3 the cap is 30, so
            // three straight steps (30) or two diagonals (30) pass, but a diagonal plus two
            // straight steps (35) does not.
            int maxCost = range * 10;
            return GetResult(closedList.Values, maxCost);
        }

        private static ICellPositionSet GetResult(IEnumerable<Node> closedNodes, int maxCost)
        {
            return new CellPositionSet(closedNodes.Where(n => n.MovementCost <= maxCost)
                                                 .Select(n => n.Position));
        }

        private static void ExpandNodes(Node node, NodeList openList, NodeList closedList)
        {

            foreach (var neighborCell in node.ReachableCells)
            {
                // Closed cells are not revisited, and unwalkable cells never become nodes, so
                // neither is expanded further.
                if (closedList.ContainsNodeFor(neighborCell) ||
                    !neighborCell.IsWalkable)
                {
                    continue;
                }
                var neighborNode = CreateNodeForCell(neighborCell, node);
                openList.AddOrReplaceWithCheaperNode(neighborNode);
            }
        }

        private static Node CreateNodeForCell(IRuntimeGridCell cell, Node parentNode)
        {
            // CostEstimate is 0 because there is no target; PathCost and MovementCost grow by the
            // same step cost.
            return new Node(parentNode, cell)
            {
                CostEstimate = 0,
                PathCost = (CalculateCost(parentNode, cell) + parentNode.PathCost),
                MovementCost = (CalculateCost(parentNode, cell) + parentNode.MovementCost),
            };
        }

        private static int CalculateCost(Node parentNode, IGridCell cell)
        {
            return parentNode.Position.X != cell.Position.X && parentNode.Position.Y != cell.Position.Y
                       ? 15
                       : 10;
        }
    }
}
