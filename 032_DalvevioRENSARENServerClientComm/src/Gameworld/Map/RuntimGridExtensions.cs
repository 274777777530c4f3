/*
 * Picks the orthogonal detour that can replace a diagonal move. The diagonal is split into its two
 * straight directions via RuntimeReachability.AlternativeRoutes, and both step orders are tested
 * with RuntimeReachability.IsRouteOkay. HasHeighDifference is the test for each step.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    using System;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

    public static class RuntimGridExtensions
    {

        public static IRuntimeGridCell CheckAlternativeRoute(this IRuntimeGrid grid, IRuntimeGridCell sourceCell, IRuntimeGridLink link)
        {
            if (link == null)
            {
                return null;
            }

            var linkDirection = link.Direction;
            
            System.Collections.Generic.List<DirectionType> directions;
            // Only the four diagonals have entries, so a straight link returns null.
            if (!RuntimeReachability.AlternativeRoutes.TryGetValue(linkDirection, out directions))
            {
                return null;
            }

            var firstRouteOkay = RuntimeReachability.IsRouteOkay(sourceCell, directions[0], directions[1], (cell, direction) => HasHeighDifference(cell, direction, grid));
            var secondRouteOkay = RuntimeReachability.IsRouteOkay(sourceCell, directions[1], directions[0], (cell, direction) => HasHeighDifference(cell, direction, grid));

            // A neighbour is returned only when exactly one order passes; if both or neither pass,
            // the result is null.
            if (firstRouteOkay && !secondRouteOkay)
            {
                return sourceCell.Links[directions[0]].Cell;
            }

            if (secondRouteOkay && !firstRouteOkay)
            {
                return sourceCell.Links[directions[1]].Cell;
            }

            return null;
        }

        private static bool HasHeighDifference(IRuntimeGridCell cell,
                                               DirectionType direction, IRuntimeGrid grid)
        {
            var link = cell.Links.GetByDirection(direction);
            var vincibleHeight = grid.ObstacleThresholds.VincibleHeights.MinObstacleHeight;
            // True only if a link exists and its height is within MinObstacleHeight of the cell
            // height. For example, with threshold 0.5, cell 1.0 and link 1.3 the difference is
            // 0.3, which passes; a missing link fails, so IsRouteOkay never steps through null.
            return link != null && Math.Abs(link.Height - cell.Height) <= vincibleHeight;
        }
    }
}
