/*
 * Moves an activity's target onto a cell the source agent can stand on next to the requested
 * target. ApplyTo first records the requested cell as target and look-at position.
 * TryToFindBestMovementTarget keeps the cell if it is open; otherwise it gathers the neighbours
 * that can step back onto it and prefers the agent's own cell. Failing that,
 * FindNearestAdjacentCell takes the cheapest reachable neighbour that passes TargetCondition. Each
 * candidate is written through SetMatchingPosition before the condition runs, so the condition
 * sees it.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class AdjacentTargetPositionCalculation : ASourceCalculation {
        public ILocomotionParameters Parameters { get; set; }

        /// <summary>
        /// When true the requested cell is never kept, even if open, and a neighbouring cell is
        /// always searched for.
        /// </summary>
        public bool ExcludeTargetPosition { get; set; }

        /// <summary>
        /// Optional filter on each candidate; null accepts the first candidate tried.
        /// </summary>
        public IEntityCondition TargetCondition { get; set; }

        [UsedImplicitly]
        public AdjacentTargetPositionCalculation() {
        }

        /// <summary>
        /// The first SetMatchingPosition leaves TargetPosition unchanged but points look-at and
        /// modified source at it. The search's bool is discarded, so a failed search leaves the
        /// last written position in place.
        /// </summary>
        public override void ApplyTo(ActivityParameters activityParameters) {
            var sourcePosition = activityParameters.Source.GetAgentGridPosition();
            SetMatchingPosition(activityParameters, activityParameters.TargetPosition);
            if (sourcePosition != activityParameters.TargetPosition) {
                TryToFindBestMovementTarget(activityParameters, sourcePosition);
            }
        }

        private bool TryToFindBestMovementTarget(ActivityParameters context, IntVector2D agentGridPosition) {
            var grid = context.GameworldInstance.RuntimeGrid;

            if (!ExcludeTargetPosition &&
                !grid[context.TargetPosition].IsBlockedForMovement(context.Source)) {
                return true; // TargetPosition is already fine
            }

            // Determine c2 gird positions
            var adjacentCells =
                new HashSet<IntVector2D>(
                    grid[context.TargetPosition].Links.All.Where(OppsiteLinkIsWalkable).Select(link =>
                        link.Cell.Position),
                    AoTIntVector2DComparer.Instance);

            // The agent's own cell costs no movement, so it is tried before any search; if the
            // condition rejects it, the search below still runs.
            if (adjacentCells.Contains(agentGridPosition)) {
                SetMatchingPosition(context, agentGridPosition);
                if (TargetCondition == null || TargetCondition.IsFulfilledBy(
                        new EntityCalculationParameters(context.EntityForTargetSelection, context))) {
                    return true;
                }
            }

            return FindNearestAdjacentCell(context, adjacentCells);
        }

        /// <summary>
        /// The link leads from the target to a neighbour; the neighbour's link in the inverse
        /// direction leads back, and only a Walkable one lets that neighbour count as adjacent.
        /// </summary>
        private static bool OppsiteLinkIsWalkable(IRuntimeGridLink link) {
            var oppisteDirection = link.Direction.Inverse();
            var oppsiteLink = link.Cell.Links.GetByDirection(oppisteDirection);
            return oppsiteLink != null && oppsiteLink.WalkableType == CellWalkableType.Walkable;
        }


        private bool FindNearestAdjacentCell(ActivityParameters activityParameters, HashSet<IntVector2D> adjacentCells) {
            IPositionComponent sourcePosition;

            // With an effective range of 4 the bound becomes 5 and its square 25, compared against
            // IntVector2D.SquaredAbs of each cell's offset from the source.
            var movementRange = activityParameters.GameworldInstance.LocomotionSystem.GetEffectiveMovementRange(
                                    activityParameters.Source, Parameters)
                                + 1; // +1 as the calc deals with target positions

            // fast early exit if no position is inside the movement range
            var movementRangeSquared = movementRange * movementRange;
            if (!activityParameters.Source.TryGetComponent(out sourcePosition)) {
                return false;
            }

            // Cheap pre-check: when every adjacent cell lies outside the squared bound, the
            // reachability query is skipped.
            if (adjacentCells.All(cell =>
                !IsHeuristicallyReachable(sourcePosition, cell, movementRangeSquared))) {
                return false;
            }

            var reachableRangesCalculator = activityParameters.GameworldInstance.ReachableRangesCalculator;
            var reachabilty = reachableRangesCalculator.GetReachabilty(activityParameters.Source, Parameters);
            var reachableCells = reachabilty.Values;

            var validCellsToDistance = new Dictionary<IntVector2D, float>();

            foreach (var node in reachableCells) {
                if (adjacentCells.Contains(node.Position)) {
                    validCellsToDistance.Add(node.Position, node.MovementCost);
                }
            }


            if (validCellsToDistance.Count == 0) {
                return false; // No reachable cells
            }

            var lookAtPosition = activityParameters.SourceWorkspace.ModifiedLookAtPosition;
            // Lowest movement cost first; the first candidate passing TargetCondition wins, and if
            // all are rejected the last one stays written.
            foreach (var cellToDistance in validCellsToDistance.OrderBy(kvp => kvp.Value)) {
                SetMatchingPosition(activityParameters, cellToDistance.Key);
                // SetMatchingPosition copies the previous TargetPosition, by now a rejected
                // candidate, into look-at; restoring the saved value keeps look-at on the original
                // target.
                activityParameters.SourceWorkspace.ModifiedLookAtPosition = lookAtPosition;
                if (TargetCondition == null || TargetCondition.IsFulfilledBy(
                        new EntityCalculationParameters(activityParameters.EntityForTargetSelection,
                            activityParameters))) {
                    return true;
                }
            }

            return false;
        }

        private static bool IsHeuristicallyReachable(IPositionComponent sourcePosition, IntVector2D targetPosition,
            float movementRangeSquared) {
            var difference = IntVector2D.SquaredAbs(targetPosition, sourcePosition.GridPosition);
            return difference <= movementRangeSquared;
        }


        /// <summary>
        /// Look-at must read TargetPosition before it is overwritten with the chosen cell, which
        /// also becomes the modified source position.
        /// </summary>
        private static void SetMatchingPosition(ActivityParameters activityParameters,
            IntVector2D matchingCurrentPosition) {
            activityParameters.SourceWorkspace.ModifiedLookAtPosition = activityParameters.TargetPosition;
            activityParameters.TargetPosition = matchingCurrentPosition;
            activityParameters.SourceWorkspace.ModifiedSourcePosition = matchingCurrentPosition;
        }
    }
}
