/*
 * Post-processes every cell of a grid view model in one pass and changes each cell's neighbour
 * links in place. For each cell, Calculate first sets cut-corner walkability from
 * RuntimeReachability.AlternativeRoutes by counting open two-step detours. It then drops cover and
 * concealment that do not rise MinObstacleHeight above the cell, and finally, on request,
 * optimizes line-of-sight data. The grid model and its obstacle thresholds are the shared state,
 * and cells are looked up through the model's CalculateIndex. Cells are handled one after another,
 * so later cells see link changes already made for earlier ones.
 */
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class GridPostProcessor
    {
        private readonly GridViewModel mGridViewModel;

        public GridPostProcessor(GridViewModel gridViewModel)
        {
            mGridViewModel = gridViewModel;
        }

        /// <summary>
        /// The order per cell matters: cut-corner walkability is written first, and any Walkability
        /// it changes is seen by the walkability checks made for cells processed later in this
        /// loop.
        /// </summary>
        public void Calculate(bool optimize)
        {
            foreach (var cellViewModel in mGridViewModel.Cells)
            {
                UpdateCutCorner(cellViewModel);
                UpdateConcealment(cellViewModel);
                UpdateCover(cellViewModel);
                UpdateLineOfSight(cellViewModel, optimize);
            }
        }

        private void UpdateLineOfSight(CellViewModel cellViewModel, bool optimize)
        {
            // With optimize false the line-of-sight data is left as is; otherwise the cell's own
            // data and the data of each outgoing link are optimized.
            if (!optimize)
                return;

            cellViewModel.LineOfSightData.Optimize();
            
            foreach (var link in cellViewModel.NeighbourLinks)
                link.Value.LineOfSightData.Optimize();
        }

        private void UpdateCover(CellViewModel cell)
        {
            var minObstacleHeight = mGridViewModel.GameObstacleThresholds.VincibleHeights.MinObstacleHeight;

            foreach (var link in cell.NeighbourLinks)
            {
                var l = link.Value;

                // Cover survives only if its top rises at least MinObstacleHeight above this
                // cell; e.g. cover 1.2 on a cell at 0.5 with a threshold of 1.0 gives 0.7 and is
                // dropped to NoCover.
                if (l.Cover == CellCoverType.Cover && (l.CoverHeight - cell.Height) < minObstacleHeight)
                    l.Cover = CellCoverType.NoCover;
            }
        }

        private void UpdateConcealment(CellViewModel cell)
        {
            var minObstacleHeight = mGridViewModel.GameObstacleThresholds.VincibleHeights.MinObstacleHeight;

            foreach (var link in cell.NeighbourLinks)
            {
                var l = link.Value;

                // Same threshold rule as cover: concealment lower than MinObstacleHeight above the
                // cell becomes None.
                if (l.Concealment == CellConcealmentType.Concealment && (l.ConcealmentHeight - cell.Height) < minObstacleHeight)
                    l.Concealment = CellConcealmentType.None;
            }
        }

        /// <summary>
        /// For each direction in AlternativeRoutes where this cell has a neighbour relation, counts
        /// the detours that pass IsWalkableAndSameHeight and lets EvaluateAlternativeRoutes set the
        /// direct link to walkable or not walkable. Directions this cell has no relation for are
        /// skipped, and their links stay unchanged.
        /// </summary>
        private void UpdateCutCorner(CellViewModel from)
        {
            foreach (var pair in RuntimeReachability.AlternativeRoutes)
            {
                var direction = pair.Key;
                var relation = from.NeighbourRelations.FirstOrDefault(p => p.Direction == direction);
                if (relation == null)
                    continue;

                // The relation found in NeighbourRelations is used as the key into NeighbourLinks,
                // so it must also be present there as a key.
                var currentDirectionLink = from.NeighbourLinks[relation];
                var alternativeRoutes = pair.Value;
                var alternativeRouteCount = AlternativeRouteCount(from, alternativeRoutes, IsWalkableAndSameHeight);

                EvaluateAlternativeRoutes(alternativeRouteCount, relation, currentDirectionLink, SetCutCornerWalkable, SetCutCornerNotWalkable);
            }
        }

        private void SetCutCornerNotWalkable(LinkViewModel l, NeighbourRelation relation)
        {
            l.Walkability = CellWalkableType.NotWalkable;
        }

        private void SetCutCornerWalkable(LinkViewModel l, NeighbourRelation relation)
        {
            // recalculate height
            l.Walkability = CellWalkableType.Walkable;

            // A walkable cut corner gets its link height set to the midpoint between the two
            // cells: from 1.0 to 2.0 gives (2.0 - 1.0) / 2 + 1.0 = 1.5.
            var centeredHeight = relation.Cell.Height - relation.FromCell.Height;
            l.Height = centeredHeight / 2f + relation.FromCell.Height;
        }

        /// <summary>
        /// Two open detours always allow the corner and none always forbid it; with one, only a
        /// link whose cut corner is Allowed stays walkable while a NotAllowed one is blocked. Any other count or type
        /// is logged and leaves the link unchanged.
        /// </summary>
        private void EvaluateAlternativeRoutes(int alternativeRouteCount, NeighbourRelation relation, LinkViewModel link, System.Action<LinkViewModel, NeighbourRelation> setAllowed, System.Action<LinkViewModel, NeighbourRelation> setNotAllowed)
        {
            switch (alternativeRouteCount)
            {
                case 2:
                    setAllowed(link, relation);
                    break;
                case 1:
                    switch (link.CutCorner)
                    {
                        case CellCutCornerType.Allowed:
                            setAllowed(link, relation);
                            break;
                        case CellCutCornerType.NotAllowed:
                            setNotAllowed(link, relation);
                            break;
                        default:
                            Logger.Default.Error($"Unkown cut corner type {link.CutCorner}");
                            break;
                    }
                    break;
                case 0:
                    setNotAllowed(link, relation);
                    break;
                default:
                    Logger.Default.Error($"Unsupported alternative routes count: {alternativeRouteCount}");
                    break;
            }
        }

        /// <summary>
        /// Returns 0, 1 or 2. The detour that takes the first listed direction and then the second
        /// counts once, and so does the detour in reverse order, each only when the predicate holds
        /// on both steps. Only the first two entries are read, so the list needs at least two.
        /// </summary>
        private int AlternativeRouteCount(CellViewModel from, System.Collections.Generic.List<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.DirectionType> alternativeRoutes, System.Func<CellViewModel, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.DirectionType, bool> predicate)
        {
            var routes = 0;
            if (IsRouteOkay(from, alternativeRoutes[0], alternativeRoutes[1], predicate))
                routes++;

            if (IsRouteOkay(from, alternativeRoutes[1], alternativeRoutes[0], predicate))
                routes++;

            return routes;
        }

        private bool IsWalkableAndSameHeight(CellViewModel cell, DirectionType direction)
        {
            // A missing neighbour or a NotWalkable link makes the step fail.
            var relation = cell.NeighbourLinks.Keys.FirstOrDefault(r => r.Direction == direction);
            if (relation == null)
                return false;

            var link = cell.NeighbourLinks[relation];
            if (link.Walkability == CellWalkableType.NotWalkable)
                return false;

            // The neighbour cell comes from the relation's grid position through the model's
            // index, not from the link.
            var index = CalculateIndex(relation.Position);
            var toCell = mGridViewModel.Cells[index];

            var currentCellHeight = cell.Height;
            var linkHeight = link.Height;
            var toCellHeight = toCell.Height;

            // Both height steps must stay within MinObstacleHeight: from the cell up or down to
            // the link, and from the link to the neighbour. With a threshold of 0.5, a cell at
            // 1.0, a link at 1.3 and a neighbour at 1.6, both differences are 0.3 and the step
            // passes; a neighbour at 1.9 gives 0.6 and fails.
            var fromHeightDiff = Mathf.Abs(linkHeight - currentCellHeight);
            var toHeightDiff = Mathf.Abs((toCellHeight - linkHeight));

            var minObstacleHeight = mGridViewModel.GameObstacleThresholds.VincibleHeights.MinObstacleHeight;

            return fromHeightDiff <= minObstacleHeight && toHeightDiff <= minObstacleHeight;
        }

        /// <summary>
        /// A direction counts as visible only when its logic parameters report line of sight as not
        /// blocking.
        /// </summary>
        private bool IsSightVisible(CellViewModel model, DirectionType direction)
        {
            return model.GetLogicParameters(direction).LineOfSight == CellLoSBlockingType.IsNotBlocking;
        }

        /// <summary>
        /// Checks a two-step path, dir1 from the start cell and then dir2 from the cell reached; if
        /// the first step fails, the second cell is never looked up.
        /// </summary>
        private bool IsRouteOkay(CellViewModel from, DirectionType dir1, DirectionType dir2, System.Func<CellViewModel, DirectionType, bool> predicate)
        {
            if (!predicate(from, dir1))
                return false;

            var directionRelation = from.NeighbourRelations.FirstOrDefault(p => p.Direction == dir1);
            // The middle cell is found through the position of the dir1 relation from
            // NeighbourRelations.
            var cell = mGridViewModel.Cells[CalculateIndex(directionRelation.Position)];
            return predicate(cell, dir2);
        }

        private int CalculateIndex(Vector2 toPosition)
        {
            return mGridViewModel.CalculateIndex(toPosition);
        }
    }
}
