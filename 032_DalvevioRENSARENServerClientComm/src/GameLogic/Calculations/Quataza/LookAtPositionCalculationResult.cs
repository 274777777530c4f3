/*
 * Turns an entity to face a grid position, optionally refreshes its perception, and later
 * describes that turn for visualization. ApplySingleStateChange computes the direction and the
 * perception result and keeps them in fields that CreateVisualizationItem reads, so it has to run
 * first. When it skips the turn, the direction stays zero and the perception result stays null.
 */
using System.Diagnostics.CodeAnalysis;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class LookAtPositionCalculationResult : ACalculationResult
    {
        private readonly IntVector2D mPosition;
        private readonly bool mDoUpdatePerception;
        /// <summary>
        /// Filled only by ApplySingleStateChange; stays zero if the turn is skipped.
        /// </summary>
        private IntVector2D mDirection;
        private PerceptionResult mPerceptionResult;

        public LookAtPositionCalculationResult(Entity target, IntVector2D position, bool doNotUpdatePerception = false)
            : base(target)
        {
            mPosition = position;
            // Stored inverted, so the default call updates perception and passing true skips the
            // detection update.
            mDoUpdatePerception = !doNotUpdatePerception;
        }

        #region Overrides of ACalculationResult

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            IPositionComponent positionComponent = Target.GetComponent<IPositionComponent>();
            // Entities without a position component, incapacitated, fallen or on overwatch keep
            // their facing; Continue is still returned, so the flow goes on without a turn.
            if (positionComponent == null
                || Target.IsAgentDeadOrDespawnedOrUnconsciousOrInShock()
                || Target.IsAgentFallen()
                || Target.HasComponent<OverwatchComponent>())
            {
                return ControlFlowResult.Continue;
            }
            
            // The direction is the raw offset, not normalized: from (2,2) toward (5,3) it is
            // (3,1). Looking at the entity's own tile gives zero.
            mDirection = mPosition - positionComponent.GridPosition;
            positionComponent.SetViewDirection(mDirection);

            if (mDoUpdatePerception)
            {
                // The perception result is kept for the detection update item built during
                // visualization.
                mPerceptionResult = gameworldInstance.DetectionSystem.UpdatePerception(Target);
            }

            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // A rotate item is added only for a nonzero direction, so a skipped or zero-length
            // turn shows no rotation; the detection update item is always appended, with a null
            // perception result when none was computed.
            return new VisualizationQueue()
                .ThenIf(mDirection != IntVector2D.Zero, visualizationItemFactory.CreateRotateToDirectionVisualizationItem(Target, mDirection))
                .Then(visualizationItemFactory.CreateDetectionSystemUpdateItem(mPerceptionResult));
        }

        #endregion
    }
}
