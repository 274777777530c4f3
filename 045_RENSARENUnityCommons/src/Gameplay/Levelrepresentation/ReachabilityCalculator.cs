/*
 * Records, for every cell of an editable grid, which links to its neighbors can be traversed. The
 * injected ANeighborhood lists each cell's neighbors, IsReachable judges each pair, and the grid
 * stores the outcome through SetCellsReachable or SetCellsNotReachable.
 */
using System;
using System.Linq;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class ReachabilityCalculator : IReachabilityCalculator
    {
        private readonly ANeighborhood mNeighborhood;

        public ReachabilityCalculator(ANeighborhood neighborhood)
        {
            mNeighborhood = neighborhood;
        }

        public void CalculateReachability(IEditableGrid grid, float heightThreshold)
        {
            foreach (var gridCell in grid)
            {
                // A not walkable cell has all its links marked not reachable, with no height test.
                if (gridCell.WalkableType == CellWalkableType.NotWalkable)
                {
                    foreach (var neighbor in mNeighborhood.GetNeighbors(grid, gridCell))
                    {
                        grid.SetCellsNotReachable(gridCell, neighbor);
                    }

                    continue;
                }

                var neighbors = mNeighborhood.GetNeighbors(grid, gridCell).ToArray();

                var reachables = neighbors.Where(neighbor => IsReachable(gridCell, neighbor.Cell, heightThreshold)).ToList();
                // The remaining neighbors, found by set difference, are marked not reachable. The
                // earlier ToArray keeps GetNeighbors from being enumerated once by Where and again
                // by Except.
                var notReachables = neighbors.Except(reachables, new AotCompatibleComparer<EditableCellNeighbor>());

                foreach (var neighbor in reachables)
                    grid.SetCellsReachable(gridCell, neighbor);

                foreach (var neighbor in notReachables)
                    grid.SetCellsNotReachable(gridCell, neighbor);
            }
        }

        /// <summary>
        /// Both cells must be Walkable and differ in height by at most the threshold; with a
        /// threshold of 0.5, heights 1.0 and 1.4 pass but 1.0 and 1.6 do not.
        /// </summary>
        private bool IsReachable(IEditableGridCell from, IEditableGridCell to, float heightThreshold)
        {
            return from.WalkableType == CellWalkableType.Walkable && to.WalkableType == CellWalkableType.Walkable &&
                Math.Abs(to.Height - from.Height) <= heightThreshold;
        }
    }
}
