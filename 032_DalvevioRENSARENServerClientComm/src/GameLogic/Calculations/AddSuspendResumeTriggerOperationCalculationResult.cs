/*
 * Wraps a trigger operation, passed in as a delegate that takes a trigger id, as a calculation
 * result that runs that operation when state changes are applied. Whatever visualization the
 * operation produces during the call is captured and later returned as this result's visualization
 * item. ToggleTriggerOperationCalculation supplies the toggle operation this way.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class AddSuspendResumeTriggerOperationCalculationResult : ACalculationResult {
        private readonly string mActionMessage;
        private readonly string mTriggerId;
        /// <summary>
        /// Stays null until ApplySingleStateChange has run, so CreateVisualizationItem returns null
        /// if it is called first.
        /// </summary>
        private IVisualizationItem mVisualizationItem;

        private Action<string> SuspendResumeFunction { get; set; }

        /// <summary>
        /// Passes null to the base, so this result has no target entity.
        /// </summary>
        public AddSuspendResumeTriggerOperationCalculationResult(string actionMessage, Action<string> suspendResumeFunction, string triggerId) : base(null) {
            mActionMessage = actionMessage;
            mTriggerId = triggerId;
            SuspendResumeFunction = suspendResumeFunction;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            // The collector is created before the delegate runs so that it can gather items
            // produced inside the call, and the queue is fetched before the using block disposes
            // it.
            using (VisualizationItemCollector visualizationItemCollector = new VisualizationItemCollector(gameworldInstance)) {
                SuspendResumeFunction(mTriggerId);
                mVisualizationItem = visualizationItemCollector.FetchVisualizationQueue();
            }

            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            return mVisualizationItem;
        }
    }
}
