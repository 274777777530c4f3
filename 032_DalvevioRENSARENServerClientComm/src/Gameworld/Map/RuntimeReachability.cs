/*
 * Holds the height and corner rules that decide whether a link can be walked. IsHeightVincible
 * derives a link's walkability from its stored walkable type, its height-conquer and corner types,
 * and the three heights along source, link and destination. The height checks are delegated to
 * IVincibleHeights. AlternativeRoutes and IsRouteOkay test whether a diagonal can be replaced by
 * two straight steps, with the caller supplying the test for each step.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    using System;
    using System.Collections.Generic;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

    public abstract class RuntimeReachability : IRuntimeReachability
    {

        #region public fields

        /// <summary>
        /// Maps each diagonal to its two straight components. The first element is always North or
        /// South and the second East or West.
        /// </summary>
        public static readonly Dictionary<DirectionType, List<DirectionType>> AlternativeRoutes;

        #endregion

        #region public methods

        /// <summary>
        /// Determines whether the specified link fulfills the predicate
        /// </summary>
        /// <param name="link">Link to check</param>
        /// <param name="predicate">Predicate that must be met</param>
        /// <returns>
        ///     <c>true</c> if the specified link fulfills the predicate; otherwise, <c>false</c>.
        /// </returns>
        public static bool FullfillsAlternativeRoute(IRuntimeGridLink link, Func<IRuntimeGridCell, DirectionType, bool> predicate)
        {
            var sourceCell = link.FromCell;
            var linkDirection = link.Direction;
            List<DirectionType> directions;
            // A straight link has no entry and yields false. A diagonal passes if either order of
            // its two steps passes.
            return AlternativeRoutes.TryGetValue(linkDirection, out directions) && (IsRouteOkay(sourceCell, directions[0], directions[1], predicate) ||
                                                                                    // No route found? Then try reverse
                                                                                    IsRouteOkay(sourceCell, directions[1], directions[0], predicate));
        }

        public static bool IsRouteOkay(IRuntimeGridCell from, DirectionType dir1, DirectionType dir2, Func<IRuntimeGridCell, DirectionType, bool> predicate)
        {
            if (!predicate(from, dir1))
            {
                return false;
            }

            // The predicate returning true for dir1 must imply that a link exists in that
            // direction, because this line dereferences it without a check.
            var cell = from.Links[dir1].Cell;
            return predicate(cell, dir2);
        }

        /// <summary>
        /// Checks if this link has a height disparity from source and target cell.
        /// </summary>
        /// <param name="link">The link.</param>
        /// <returns></returns>
        public static bool HasHeightToOvercome(IRuntimeGridLink link, IRuntimeGrid grid)
        {
            return HasHeightToOvercome(link.FromCell.Height, link.Cell.Height, link.Height, grid.ObstacleThresholds.VincibleHeights);
        }

        public static bool HasHeightToOvercome(float sourceCellHeight, float destCellHeight, float linkHeight, IVincibleHeights vincibleHeights)
        {
            // The differences are signed: the first is the climb from the source onto the link,
            // the second the step from the link to the destination. For example, source 0, link 1
            // and destination 0.5 give 1 and -0.5.
            var heightDiff1 = linkHeight - sourceCellHeight;
            var heightDiff2 = destCellHeight - linkHeight;
            return vincibleHeights.IsHeightToOvercome(heightDiff1) || vincibleHeights.IsHeightToOvercome(heightDiff2);
        }

        public static CellWalkableType IsHeightVincible(CellWalkableType walkableType, HeightConquerType heightConquer, CellCutCornerType cutCorner, DirectionType direction, float sourceCellHeight, float destCellHeight, float linkHeight, IVincibleHeights vincibleHeights)
        {
            // link is non walkable, so link can not become walkable at any cost
            if (walkableType == CellWalkableType.NotWalkable)
            {
                return walkableType;
            }

            var isDiagonal = direction == DirectionType.NorthEast
                             || direction == DirectionType.NorthWest
                             || direction == DirectionType.SouthEast
                             || direction == DirectionType.SouthWest;

            var heightDiff1 = linkHeight - sourceCellHeight;
            var heightDiff2 = destCellHeight - linkHeight;

            var hasHeight = HasHeightToOvercome(sourceCellHeight, destCellHeight, linkHeight, vincibleHeights);

            // Diagonal walk through corner
                if (isDiagonal)
                {
                    // Compares against the enum's default value. In that case only the
                    // source-to-destination difference counts, the link height is ignored, and a
                    // passing diagonal becomes Walkable whatever its stored type.
                    var hasSourceCellOtherPointOfHeight = cutCorner == default(CellCutCornerType);
                    if (hasSourceCellOtherPointOfHeight)
                    {
                        var heightExtEndWalk = sourceCellHeight - destCellHeight;
                        return !vincibleHeights.IsHeightToOvercome(heightExtEndWalk)
                            ? CellWalkableType.Walkable : CellWalkableType.NotWalkable;
                    }

                    // With any other corner type, a diagonal keeps its stored walkability unless
                    // either height difference must be overcome.
                    return hasHeight ? CellWalkableType.NotWalkable : walkableType;
                }

                // A straight link is Walkable if it has a ladder, or if both signed differences
                // satisfy the vincible heights. Otherwise it is NotWalkable; the stored type is
                // not passed through here.
                var isVincibleHeight = heightConquer == HeightConquerType.Ladder || vincibleHeights.Fullfills(heightDiff1) && vincibleHeights.Fullfills(heightDiff2);
                return isVincibleHeight
                                          ? CellWalkableType.Walkable : CellWalkableType.NotWalkable;
            }
        #endregion

        #region constructor

        static RuntimeReachability()
        {
            RuntimeReachability.AlternativeRoutes =
                new Dictionary<DirectionType, List<DirectionType>>(DirectionTypeEqualityComparer.Instance);

            RuntimeReachability.AlternativeRoutes.Add(DirectionType.NorthEast, new List<DirectionType> { DirectionType.North, DirectionType.East });
            RuntimeReachability.AlternativeRoutes.Add(DirectionType.NorthWest, new List<DirectionType> { DirectionType.North, DirectionType.West });
            RuntimeReachability.AlternativeRoutes.Add(DirectionType.SouthEast, new List<DirectionType> { DirectionType.South, DirectionType.East });
            RuntimeReachability.AlternativeRoutes.Add(DirectionType.SouthWest, new List<DirectionType> { DirectionType.South, DirectionType.West  });
        }

        #endregion
        
    }
}
