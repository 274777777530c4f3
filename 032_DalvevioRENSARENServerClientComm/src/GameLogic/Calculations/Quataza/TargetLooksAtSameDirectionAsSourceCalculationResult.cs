/*
 * When applied, copies the source's view direction onto the target and, unless disabled, refreshes
 * the target's perception. Both outcomes are kept in fields for the visualization step.
 * CreateVisualizationItem reads those fields, so it shows the rotation and detection update only
 * after ApplySingleStateChange has run.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class TargetLooksAtSameDirectionAsSourceCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;
        private IntVector2D mViewDirection;
        private PerceptionResult mPerceptionResult;
        private bool mDoUpdatePerception;

        public TargetLooksAtSameDirectionAsSourceCalculationResult(Entity target, Entity source, bool doNotUpdatePerception = false)
            : base(target)
        {
            mSource = source;
            // The constructor argument is inverted here, so passing false, the default, enables
            // the perception update.
            mDoUpdatePerception = !doNotUpdatePerception;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // If either entity lacks a position component, nothing changes and the stored view
            // direction stays at its default.
            if(!Target.TryGetComponent<IPositionComponent>(out var targetPosition) || !mSource.TryGetComponent<IPositionComponent>(out var sourcePosition) )
            {
                return ControlFlowResult.Continue;
            }

            mViewDirection = sourcePosition.ViewDirection;
            targetPosition.SetViewDirection(mViewDirection);

            if(mDoUpdatePerception)
            {
                mPerceptionResult = gameworldInstance.DetectionSystem.UpdatePerception(Target);
            }

            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // A zero direction, from an early return or a source whose view direction is zero,
            // skips the rotation item. The detection update item is appended in every case, even
            // when no perception update ran.
            return new VisualizationQueue("")
                .ThenIf(mViewDirection != IntVector2D.Zero, visualizationItemFactory.CreateRotateToDirectionVisualizationItem(Target, mViewDirection))
                .Then(visualizationItemFactory.CreateDetectionSystemUpdateItem(mPerceptionResult));
        }
    }
}
