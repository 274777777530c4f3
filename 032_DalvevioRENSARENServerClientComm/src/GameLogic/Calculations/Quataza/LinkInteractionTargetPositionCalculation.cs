/*
 * Works out where the source entity should stand to use an interaction offered by the target
 * entity, and writes that cell into the calculation context as the new target and source position.
 * ApplyTo first points the context at the target's own grid cell. If source and target are on
 * different cells, it gathers the target's interaction cells that match the current activity and
 * pass the tile or link height checks. A source already on one of those cells stays where it is;
 * otherwise the reachable cell with the lowest movement cost wins. When no cell qualifies, the
 * context keeps the target entity's cell.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class LinkInteractionTargetPositionCalculation : AnEntityCalculation
    {
        [UsedImplicitly]
        public LinkInteractionTargetPositionCalculation()
        {
        }

        /// <summary>
        /// A link whose far end is this much or more above its starting cell is rejected by
        /// IsValidInteractionTarget; from height 1.0, a target at 2.5 is a rise of 1.5 and fails,
        /// while 2.4 passes.
        /// </summary>
        private const float MAX_INTERACTION_HEIGHT_DIFF_UP = 1.5f;
        private const float MAX_INTERACTION_HEIGHT_DIFF_DOWN = 0.5f;
        private const float MAX_INTERACTION_LINK_DIFF = 0.2f;

        /// <summary>
        /// Locomotion settings passed to both the movement range lookup and the reachability query;
        /// null unless it is set.
        /// </summary>
        public ILocomotionParameters Parameters { get; set; } = null;

        private static readonly List<IRuntimeGridCell> sEmptyOccupiedTiles = new List<IRuntimeGridCell>();

        public override void ApplyTo(EntityCalculationParameters context)
        {
            var sourceEntityPosition = context.Source.GetAgentGridPosition();
            var targetEntityPosition = context.Target.GetAgentGridPosition();

            // This call has to come first: it moves the original TargetPosition into the look-at
            // slot and sets TargetPosition to the target's cell, so any later SetMatchingPosition
            // call looks at the target entity's cell.
            SetMatchingPosition(context, targetEntityPosition);

            // When both entities share a cell, no movement target is needed and the context stays
            // at the target's cell.
            if (sourceEntityPosition == targetEntityPosition)
            {
                return;
            }

            TryToFindBestMovementTarget(context, sourceEntityPosition, targetEntityPosition);
        }

        private void TryToFindBestMovementTarget(EntityCalculationParameters context, IntVector2D sourceEntityPosition, IntVector2D targetEntityPosition)
        {
            var gameworld = context.GameworldInstance;
            var grid = gameworld.RuntimeGrid;

            // Without any TileInteractionComponent there are no interaction cells, so the
            // positions set in ApplyTo stand.
            var interactionComponents = context.Target.GetComponents<TileInteractionComponent>();
            if (!interactionComponents.Any())
            {
                return;
            }

            // Keeps interactions whose SkillIds contain the current activity and adds each
            // RelativePosition to the target's cell, so a target at (5,5) with offset (1,0) gives
            // (6,5). It then drops positions off the grid and those that fail
            // FilterValidInteractionTileLinks; the set removes duplicates from overlapping
            // interactions.
            var allInteractionCells = new HashSet<IntVector2D>(interactionComponents
                .SelectMany(interactionComponent => interactionComponent.Interactions,
                    (interactionComponent, interaction) => new { interactionComponent, interaction }
                )
                .Where(a => a.interaction.SkillIds.Contains(context.ActivityId))
                .Select(a => new { a.interactionComponent, a.interaction, realPosition = targetEntityPosition + a.interaction.RelativePosition })
                .Where(a => grid.IsPositionOnGrid(a.realPosition))
                .Select(a => new { a.interactionComponent, a.interaction, a.realPosition, cell = grid[a.realPosition] })
                .Where(a => FilterValidInteractionTileLinks(a.interaction, a.cell, context.Target))
                .Select(a => a.realPosition)
            );

            // if the source entity is already on an interaction cell, we do not need to find the nearest cell
            if (allInteractionCells.Contains(sourceEntityPosition))
            {
                SetMatchingPosition(context, sourceEntityPosition);
                return;
            }

            FindNearestInteractionCell(context, allInteractionCells);
        }

        /// <summary>
        /// A tile marked valid qualifies on its own. Otherwise at least one link must be flagged
        /// valid, and the cell's grid link in that direction must pass the height check; a tile
        /// with no links returns false.
        /// </summary>
        private bool FilterValidInteractionTileLinks(InteractionTile interaction, IRuntimeGridCell cell, Entity entity)
        {
            if (interaction.IsValidInteractionTile)
            {
                return true;
            }

            foreach (var link in interaction.Links)
            {
                if (link.IsValidInteractionLink && IsValidInteractionTarget(cell.Links.GetByDirection(link.DirectionType), entity))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A missing grid link in that direction counts as invalid. The far-end height ignores the
        /// entity's own occupation, and only rises are limited, so any drop passes.
        /// </summary>
        private bool IsValidInteractionTarget(IRuntimeGridLink link, Entity entity)
        {
            if (link == null)
            {
                return false;
            }
            
            var fromHeight = link.FromCell.Height;
            var toHeightWithoutEntity = link.GetHeightWithoutEntityOccupation(entity);

            var deltaHeightActor = toHeightWithoutEntity - fromHeight;

            // we don't want to be able to interact with targets which are higher than the loco limits
            if (deltaHeightActor >= MAX_INTERACTION_HEIGHT_DIFF_UP)
            {
                return false;
            }

            return true;
        }

        private void FindNearestInteractionCell(EntityCalculationParameters context, HashSet<IntVector2D> interactionCells)
        {
            // An effective range of 3 becomes 4, which gives a squared threshold of 16.
            var movementRange = context.GameworldInstance.LocomotionSystem.GetEffectiveMovementRange(context.Source, Parameters) + 1; // +1 to account for the walking from side to link
            var movementRangeSquared = movementRange * movementRange;

            var sourcePosition = context.EntitySystem.GetComponent<IPositionComponent>(context.Source);

            // This cheap distance check runs before the costlier reachability query. An empty cell
            // set also makes All true, so the method returns here in that case.
            var noCellIsReachableHeuristically = interactionCells.All(cell => !IsHeuristicallyReachable(sourcePosition, cell, movementRangeSquared));

            if (noCellIsReachableHeuristically)
            {
                return;
            }

            var nodes = context.GameworldInstance.ReachableRangesCalculator.GetReachabilty(context.Source, Parameters).Values;

            float lowestDistance = float.MaxValue;
            IntVector2D nearestInteractionCell = IntVector2D.InvalidVector;

            foreach (var node in nodes)
            {
                // Because of the <= comparison, the cell enumerated last wins among cells with
                // equal cost.
                if (interactionCells.Contains(node.Position) && node.MovementCost <= lowestDistance)
                {
                    nearestInteractionCell = node.Position;
                    lowestDistance = node.MovementCost;
                }
            }

            // If no interaction cell is reachable, the context keeps the target entity's cell set
            // in ApplyTo.
            if (nearestInteractionCell == IntVector2D.InvalidVector)
            {
                return;
            }

            SetMatchingPosition(context, nearestInteractionCell);
        }

        private static bool IsHeuristicallyReachable(IPositionComponent sourcePosition, IntVector2D targetPosition, float movementRangeSquared)
        {
            // An abstract heuristic for speedup
            return IntVector2D.SquaredAbs(targetPosition, sourcePosition.GridPosition) <= movementRangeSquared;
        }

        /// <summary>
        /// Moves the previous TargetPosition into the look-at slot before overwriting it, so the
        /// order of calls decides what the source looks at; TargetPosition and
        /// ModifiedSourcePosition always end up equal.
        /// </summary>
        private static void SetMatchingPosition(EntityCalculationParameters context, 
            IntVector2D matchingCurrentPosition)
        {
            context.SourceWorkspace.ModifiedLookAtPosition = context.TargetPosition;
            context.TargetPosition = matchingCurrentPosition;
            context.SourceWorkspace.ModifiedSourcePosition = matchingCurrentPosition; 
        }
    }
}
