/*
 * Ends an entity's side-stepping. When applied, the result evaluates the target's cover and turns
 * the target to the cover's view direction if it was side-stepping or the always flag is set. It
 * then strips the IsSideSteppingComponent and scans the adjacent tiles for a living enemy. Fields
 * filled during ApplyLogicStateChanges carry the cover, position and flags over to
 * CreateVisualizationItem, so the visualization must be created after the state change.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class LeaveSideSteppingCalculation : ASharedEntityCalculation
    {
        public bool ForceSideStepUpdate { get; set; }

        public bool AlwaysExecuteLeaveSideStep { get; set; }

        [UsedImplicitly]
        public LeaveSideSteppingCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            return new ICalculationResult[] {new LeaveSideSteppingCalculationResult(entity, ForceSideStepUpdate, AlwaysExecuteLeaveSideStep) };
        }
    }

    public class LeaveSideSteppingCalculationResult : ACalculationResult
    {
        private readonly bool mForceSideStepUpdate;
        private readonly bool mAlwaysExecuteLeaveSideStep;
        /// <summary>
        /// Filled by ApplyLogicStateChanges and read by CreateVisualizationItem; mCanSideStep stays
        /// false unless the view was turned.
        /// </summary>
        private Vector3D mSourcePosition;
        private IntVector2D mViewDirection;
        private bool mCanSideStep = false;
        private ICoverType mCoverType;
        private bool mCharactersOnAdjacentTiles;

        public LeaveSideSteppingCalculationResult(Entity entity, bool forceSideStepUpdate, bool alwaysExecuteLeaveSideStep) : base(entity)
        {
            this.mForceSideStepUpdate = forceSideStepUpdate;
            mAlwaysExecuteLeaveSideStep = alwaysExecuteLeaveSideStep;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            // Reset on every apply, so the field holds a fresh default cover when the target has
            // no position component.
            mCoverType = new CoverType();

            if (Target.TryGetComponent<IPositionComponent>(out var positionComponent))
            {
                mCoverType = gameworldInstance.CoverEvaluator.EvaluateCover(Target);
                mViewDirection = mCoverType.ViewDirection;

                mSourcePosition = LosWorldPosition.PositionToVector3D(EntityHeight.Zero,
                    positionComponent.GridPosition, gameworldInstance.RuntimeGrid);

                // This check must run before the component is removed below, otherwise it could
                // never see the side-stepping state.
                if (Target.HasComponent<IsSideSteppingComponent>() || mAlwaysExecuteLeaveSideStep)
                {
                    positionComponent.SetViewDirection(mViewDirection);
                    mCanSideStep = true;
                }
            }

            if (Target.HasComponent<IsSideSteppingComponent>())
            {
                gameworldInstance.MetaSystemsContext.EntitySystem
                    .RemoveComponents<IsSideSteppingComponent>(Target);
            }

            // Relies on the position component found above; a target without one has no
            // neighbours to check.
            if (positionComponent == null)
            {
                return LogicStateResult.Continue;
            }

            var adjacentPositions = positionComponent.GridPosition.CreateAdjacentPositions();
            // Reset before scanning, so a true value left from an earlier apply cannot leak into
            // the visualization.
            mCharactersOnAdjacentTiles = false;
            var runtimeGrid = gameworldInstance.RuntimeGrid;

            foreach (var adjacentPosition in adjacentPositions)
            {
                // With no runtime grid no tile is checked, the flag stays false, and the
                // visualization is told that no enemy is adjacent.
                if (runtimeGrid != null && runtimeGrid.IsPositionOnGrid(adjacentPosition))
                {
                    // The entities are copied into a new list so the target can be dropped without
                    // altering what the grid returned; Remove drops only the first occurrence.
                    var entitiesFoundOnAdjacentPosition =
                        new List<Entity>(runtimeGrid.GetEntitiesFromPosition(adjacentPosition));
                    entitiesFoundOnAdjacentPosition.Remove(Target);

                    if (entitiesFoundOnAdjacentPosition.Count > 0)
                    {
                        foreach (var entityOnAdjacentPosition in entitiesFoundOnAdjacentPosition)
                        {
                            if (entityOnAdjacentPosition.GetComponent<TeamComponent>() != null)
                            {
                                var teamInfo = gameworldInstance.EnvironmentEntity?.GetComponent<TeamInfoComponent>();

                                // Only entities with a TeamComponent are tested; one counts when
                                // IsEnemy holds and it is neither dead nor unconscious.
                                if (PathFindingUtilities.IsEnemy(Target, entityOnAdjacentPosition, teamInfo) &&
                                    entityOnAdjacentPosition.IsAgentDeadOrUnconscious() == false)
                                {
                                    mCharactersOnAdjacentTiles = true;
                                    // This break leaves only the inner loop; the check below stops
                                    // the outer loop once an enemy is found.
                                    break;
                                }
                            }
                        }
                    }
                }

                if (mCharactersOnAdjacentTiles)
                {
                    break;
                }
            }

            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // If the view was not turned, nothing is visualized, even in the combat stance.
            if (!mCanSideStep)
            {
                return null;
            }

            if (Target.TryGetComponent<StanceStateComponent>(out var stanceState) &&
                stanceState.CurrentState.Id == GameLogicIDs.States.StanceCombat)
            {
                // A visualization is made only in the combat stance. The last argument inverts the
                // adjacency flag: true means no living enemy was found next to the target.
                return visualizationItemFactory.CreateLeaveSideSteppingVisualization(Target, mSourcePosition,
                    mCoverType, mForceSideStepUpdate, mAlwaysExecuteLeaveSideStep, !mCharactersOnAdjacentTiles);
            }

            return null;
        }
    }
}
