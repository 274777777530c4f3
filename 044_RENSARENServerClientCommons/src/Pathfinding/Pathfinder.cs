/*
 * Searches the runtime grid for a path from a start cell to an end cell using an open and a closed
 * node list, then returns the positions and the summed step cost. FindPath runs the loop,
 * ExpandNodes turns each walkable, unclosed neighbour into a child node, and CreateResult walks
 * the parent chain back from the closed destination node.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Pathfinding;

namespace RENSAREN.ServerClientCommons.Pathfinding
{
    public class Pathfinder : IPathFinder
    {
        private readonly IRuntimeGrid mGameGrid;

        public Pathfinder(IRuntimeGrid gameGrid)
        {
            mGameGrid = gameGrid;
        }

        public IPathResult FindPath(IntVector2D start, IntVector2D end, int movementRange)
        {
            // An unwalkable destination can never be closed, so the empty result is returned
            // without searching.
            IRuntimeGridCell destination = mGameGrid[end];
            if (!destination.IsWalkable)
            {
                return PathResult.Empty;
            }

            NodeList openList = new NodeList();
            NodeList closedList = new NodeList();
            openList.Add(Node.CreateStartNode(mGameGrid[start]));

            // The start node is already in the open list, so the first pass always has a node; the
            // loop stops once the destination is closed or no open node is left.
            do
            {
                Node node = openList.GetNextNode();

                closedList.Add(node);
                if (node.CanExpandNode(movementRange))
                {
                    ExpandNodes(node, openList, closedList, destination, movementRange);
                }
                openList.Remove(node);

            }
            while (openList.Count > 0 && !closedList.ContainsNodeFor(destination));

            return closedList.ContainsNodeFor(destination)
                    ? CreateResult(closedList[destination])
                    : PathResult.Empty;
        }

        private static IPathResult CreateResult(Node goalNode)
        {
            LinkedList<IntVector2D> path = new LinkedList<IntVector2D>();
            // Following parents back to the start and prepending each position gives the path in
            // start-to-end order.
            for (Node node = goalNode; node != null; node = node.Parent)
            {
                path.AddFirst(node.Position);
            }
            return new PathResult(path, goalNode.MovementCost);
        }

        private static void ExpandNodes(Node node, NodeList openList, NodeList closedList, IRuntimeGridCell destination, int movementRange)
        {
            foreach (IRuntimeGridCell neighborCell in node.ReachableCells)
            {
                if (closedList.ContainsNodeFor(neighborCell) ||
                    !neighborCell.IsWalkable)
                {
                    continue;
                }
                Node neighborNode = CreateNodeForCell(neighborCell, node, destination, movementRange);
                openList.AddOrReplaceWithCheaperNode(neighborNode);
            }
        }

        /// <summary>
        /// PathCost may include a status-effect penalty, while MovementCost sums only real step
        /// costs and is the cost reported in the result.
        /// </summary>
        private static Node CreateNodeForCell(IRuntimeGridCell cell, Node parentNode, IRuntimeGridCell destination, int movementRange)
        {
            return new Node(parentNode, cell)
            {
                CostEstimate = HeuristicFunction(cell.Position, destination.Position),
                PathCost = (CalculatePathCost(parentNode, cell, movementRange) + parentNode.PathCost),
                MovementCost = (CalculateMovementCost(parentNode, cell) + parentNode.MovementCost),
            };
        }

        /// <summary>
        /// Euclidean distance scaled by 10 to match step costs; an offset of (3, 4) gives 5, then
        /// 50.
        /// </summary>
        private static int HeuristicFunction(IntVector2D currentPosition, IntVector2D destination)
        {
            double dist = System.Math.Sqrt(((destination - currentPosition).SquaredAbs()));
            return (int)System.Math.Round(dist * 10d, 0);
        }

        /// <summary>
        /// A status-effect cell costs range × 10 + 1, e.g. 51 for range 5, which alone exceeds the
        /// 50 of a full range of straight steps.
        /// </summary>
        private static int CalculatePathCost(Node parentNode, IRuntimeGridCell cell, int movementRange)
        {
            return cell.HasTileStatusEffects
                       ? (movementRange * 10) + 1
                       : CalculateMovementCost(parentNode, cell);
        }

        /// <summary>
        /// Diagonal steps, where both X and Y change, cost 15; straight steps cost 10.
        /// </summary>
        private static int CalculateMovementCost(Node parentNode, IRuntimeGridCell cell)
        {
            return parentNode.Position.X != cell.Position.X && parentNode.Position.Y != cell.Position.Y
                       ? 15
                       : 10;
        }
    }
}
