/*
 * State change result for interactive objects that remembers the state id held before the change.
 * It turns that id into a three-step visualization: set the old state's visibility, play the
 * transition from old to new, and set the new state's visibility. The base result's item is
 * appended last if there is one.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChangeInteractiveObjectStateCalculationResult : ChangeStateCalculationResult
    {
        /// <summary>
        /// This field is filled only in ApplySingleStateChange, so CreateVisualizationItem must run
        /// after the change has been applied; before that the field is 0.
        /// </summary>
        private int mCurrentStateId;
        private bool mVisible;

        public ChangeInteractiveObjectStateCalculationResult(Entity target, StateComponent component, int newStateId, bool visible)
            : base(target, component, newStateId)
        {
            mVisible = visible;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            // The id is captured before delegating to the base, so it holds the state as it was
            // before this result.
            mCurrentStateId = mComponent.CurrentState.Id;
            return base.ApplySingleStateChange(entitySystem, gameworldInstance);
        }

        public override IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            IVisualizationItem ret = base.CreateVisualizationItem(visualizationItemFactory);

            // For example, with visible true, old state 2 and new state 5, the queue is: state 2
            // visible false, then the transition from 2 to 5, then state 5 visible true.
            IVisualizationQueue queue =
                new VisualizationQueue("")
                    .Then(visualizationItemFactory.CreateSetInteractiveObjectStateVisible(Target, mCurrentStateId, !mVisible))
                    .Then(visualizationItemFactory.CreateInteractiveObjectTransition(Target, mCurrentStateId, mNewStateId))
                    .Then(visualizationItemFactory.CreateSetInteractiveObjectStateVisible(Target, mNewStateId, mVisible));
            if (ret != null)
            {
                queue.Then(ret);
            }

            return queue;
        }
    }
}
