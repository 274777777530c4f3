/*
 * Chooses the cell from which the source should interact with the target and writes it into the
 * calculation context. The target's own cell is set first as a fallback. When the source stands
 * elsewhere, the target's TileInteractionComponents give candidate cells for the current activity,
 * kept only if they are on the grid and backed by a valid tile or link. The source's own cell wins
 * if it is a candidate; otherwise the reachable candidate with the lowest movement cost wins.
 * Every choice goes through SetMatchingPosition, so the last call decides.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <inheritdoc cref="AnEntityCalculation"/>
    /// <summary>
    /// Calculates the target position to interact (the position before pathing; e.g. the position of a chest) with an entity (e.g. a barrier)
    /// </summary>
    public class InteractionTargetPositionCalculation : AnEntityCalculation
    {
        /// <summary>
        /// Height limits for a link; the first check below rejects a rise of exactly 1.5 or more
        /// because it uses &gt;=.
        /// </summary>
        private const float MAX_INTERACTION_HEIGHT_DIFF_UP = 1.5f;

        private const float MAX_INTERACTION_HEIGHT_DIFF_DOWN = 0.5f;

        private const float MAX_INTERACTION_LINK_DIFF = 0.2f;

        /// <summary>
        /// Optional, overrides entity's locomotion parameters
        /// </summary>
        public ILocomotionParameters Parameters { get; set; }

        [UsedImplicitly]
        public InteractionTargetPositionCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters context)
        {
            IntVector2D sourceEntityPosition = context.Source.GetAgentGridPosition();
            IntVector2D targetEntityPosition = context.Target.GetAgentGridPosition();

            // The fallback is set first, so every early return below leaves the target's own cell
            // as the interaction position.
            SetMatchingPosition(context, targetEntityPosition);

            // When the source already stands on the target's cell, the look-at position stays the
            // incoming TargetPosition and no search is done.
            if (sourceEntityPosition == targetEntityPosition)
            {
                return;
            }

            TryToFindBestMovementTarget(context, sourceEntityPosition, targetEntityPosition);
        }

        private void TryToFindBestMovementTarget(EntityCalculationParameters context, 
                                                IntVector2D sourceEntityPosition, 
                                                IntVector2D targetEntityPosition)
        {
            IRuntimeGrid runtimeGrid = context.GameworldInstance.RuntimeGrid;

            IEnumerable<TileInteractionComponent> tileInteractionComponents =
                context.Target.GetComponents<TileInteractionComponent>();
            if (!tileInteractionComponents.Any())
            {
                return;
            }

            var allInteractions =
                tileInteractionComponents.SelectMany(interactionComponent => interactionComponent.Interactions,
                    (interactionComponent, interaction) => new { interactionComponent, interaction });

            // Only interactions whose SkillIds list the current ActivityId count.
            var allInteractionsWithMatchingSkillId =
                allInteractions.Where(a => a.interaction.SkillIds.Contains(context.ActivityId));

            // Offsets are relative to the target: a target at (4,7) with offset (1,0) gives (5,7).
            // Off-grid cells are dropped here, before the grid is indexed below.
            var allInteractionsWithAbsolutePositionOnGrid =
                allInteractionsWithMatchingSkillId
                    .Select(a =>
                        new
                        {
                            a.interactionComponent,
                            a.interaction,
                            realPosition = targetEntityPosition + a.interaction.RelativePosition
                        })
                    .Where(a => runtimeGrid.IsPositionOnGrid(a.realPosition));

            var allInteractionsWithMappedGridPosition =
                allInteractionsWithAbsolutePositionOnGrid
                    .Select(a =>
                        new
                        {
                            a,
                            cell = runtimeGrid[a.realPosition]
                        });

            var allInteractionsWithValidSurrounding =
                allInteractionsWithMappedGridPosition
                    .Where(a =>
                        FilterValidInteractionTileLinks(a.a.interaction, a.cell, context.Target))
                    .Select(a => a.a.realPosition);

            // The LINQ chain is deferred and is evaluated here, once; the set merges cells reached
            // by several interactions.
            var validInteractionCells = new HashSet<IntVector2D>(allInteractionsWithValidSurrounding);

            if (validInteractionCells.Contains(sourceEntityPosition))
            {
                SetMatchingPosition(context, sourceEntityPosition);
                return;
            }

            // If no reachable candidate is found, the fallback set at the start remains.
            FindNearestInteractionCell(context, validInteractionCells);
        }

        /// <summary>
        /// An interaction counts if its tile is valid on its own, or if any valid link has a grid
        /// link in that direction that passes the height checks. The first passing link ends the
        /// search.
        /// </summary>
        private bool FilterValidInteractionTileLinks(InteractionTile interaction, 
                                                    IRuntimeGridCell cell, Entity entity)
        {
            if (interaction.IsValidInteractionTile)
            {
                return true;
            }

            foreach (InteractionTileLink interactionLink in interaction.Links)
            {
                if (!interactionLink.IsValidInteractionLink)
                {
                    continue;
                }

                // A missing grid link is passed on and rejected by the null check in
                // IsValidInteractionTarget.
                IRuntimeGridLink gridLink = cell.Links.GetByDirection(interactionLink.DirectionType);

                if (!IsValidInteractionTarget(gridLink, entity))
                {
                    continue;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Height test for a grid link. Example: from-cell height 1.0, link height without the
        /// entity 1.2, target cell height 0.9. Then 1.2-1.0=0.2 is below 1.5, and 1.2-0.9=0.3 is
        /// below 0.5. Start holds because 1.0 &gt;= 0.9-1.5, so the link is valid. With a link
        /// height of 2.6 instead, 1.6 &gt;= 1.5 rejects it at the first check.
        /// </summary>
        private bool IsValidInteractionTarget(IRuntimeGridLink link, Entity entity)
        {
            if (link == null)
            {
                return false;
            }

            float linkFromCellHeight = link.FromCell.Height;
            float linkFromCellHeightWithoutEntityOccupation = 
                                link.GetHeightWithoutEntityOccupation(entity);
            float linkTargetCellHeight = link.Cell.Height;
            float linkTargetCellHeightWithoutEntityOccupation = 
                                link.Cell.GetHeightWithoutEntityOccupation(entity);

            if (linkFromCellHeightWithoutEntityOccupation - linkFromCellHeight >= 
                                                MAX_INTERACTION_HEIGHT_DIFF_UP)
            {
                return false;
            }

            if (linkFromCellHeightWithoutEntityOccupation - linkTargetCellHeight >= 
                                                MAX_INTERACTION_HEIGHT_DIFF_DOWN)
            {
                return false;
            }

            bool start =
                linkFromCellHeight >=
                linkTargetCellHeightWithoutEntityOccupation - MAX_INTERACTION_HEIGHT_DIFF_UP;
            bool end = linkFromCellHeight <= linkTargetCellHeight + MAX_INTERACTION_HEIGHT_DIFF_DOWN;
                
            // Either bound is enough; the link is rejected only if both fail.
            return start || end;
        }

        private void FindNearestInteractionCell(EntityCalculationParameters context, 
            HashSet<IntVector2D> interactionCells)
        {
            //+1 as buffer for floating point errors
            float movementRange = context.GameworldInstance
                .LocomotionSystem.GetEffectiveMovementRange(context.Source, Parameters) + 1;
            // The range is squared to compare it with the squared distance from SquaredAbs, with
            // no square root: a range of 4 becomes 5, then 25.
            float movementRangeSquared = movementRange * movementRange;
            IPositionComponent sourcePosition = context.EntitySystem
                .GetComponent<IPositionComponent>(context.Source);

            // This is a cheap pre-check: when every candidate lies beyond straight-line range, the
            // reachability query is skipped. An empty set also returns here, since All is true
            // when there are no elements.
            if (interactionCells.All(cell =>
                !IsHeuristicallyReachable(sourcePosition, cell, movementRangeSquared)))
            {
                return;
            }
            
            // The range lookup and this query receive the same Parameters value.
            ICollection<Node> allReachablePositions = 
                context.GameworldInstance.ReachableRangesCalculator
                    .GetReachabilty(context.Source, Parameters).Values;

            float shortestDistance = float.MaxValue;
            IntVector2D shortestPositionCandidate = IntVector2D.InvalidVector;

            foreach (Node node in allReachablePositions)
            {
                if (!interactionCells.Contains(node.Position))
                {
                    continue;
                }

                // The check is written as a negated <= so a NaN cost is skipped. With <=, a later
                // node of equal cost replaces an earlier one, so ties go to the last node in
                // enumeration order.
                if (!(node.MovementCost <= shortestDistance))
                {
                    continue;
                }

                shortestPositionCandidate = node.Position;
                shortestDistance = node.MovementCost;
            }

            if (shortestPositionCandidate == IntVector2D.InvalidVector)
            {
                return;
            }

            SetMatchingPosition(context, shortestPositionCandidate);
        }

        /// <summary>
        /// Straight-line test that ignores obstacles and heights. It only filters out cells that
        /// cannot be reached; it never proves a cell reachable.
        /// </summary>
        private static bool IsHeuristicallyReachable(IPositionComponent sourcePosition,
            IntVector2D targetPosition,
            float movementRangeSquared)
        {
            return IntVector2D.SquaredAbs(targetPosition, sourcePosition.GridPosition) <=
                   movementRangeSquared;
        }

        private static readonly List<IRuntimeGridCell> sEmptyOccupiedTiles = new List<IRuntimeGridCell>();

        // "Modifies" this calculation so that any further calculation in the chain refers to this combination of source,
        // target, and position, instead of expecting these values to be provided by the calculation tool chain.
        private static void SetMatchingPosition(EntityCalculationParameters context, IntVector2D matchingCurrentPosition)
        {
            // Order matters: the look-at position takes the previous TargetPosition before it is
            // overwritten. After ApplyTo's first call, the look-at is the incoming target
            // position. When a later call picks another cell, the look-at becomes the target
            // entity's cell set by that first call.
            context.SourceWorkspace.ModifiedLookAtPosition = context.TargetPosition;
            context.TargetPosition = matchingCurrentPosition;
            context.SourceWorkspace.ModifiedSourcePosition = matchingCurrentPosition;
        }
    }
}
