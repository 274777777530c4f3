/*
 * Turns a number from the trigger's activity context into a delay step. DelayCalculation reads the
 * Value entry as seconds during ApplyTo and queues a DelayCalculationResult. That result changes
 * no game state and only yields a delay visualization item for that duration.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class DelayCalculation : ASourceCalculation {
        [fsIgnore]
        public override System.Collections.Generic.IEnumerable<string> RequiredContextEntries {
            get {
                // Value is the one context entry ApplyTo reads.
                yield return TriggerActivity.ContextEntries.Value;
            }
        }

        [UsedImplicitly]
        public DelayCalculation() {}

        public override void ApplyTo(ActivityParameters activityContext) {
            float delayInSeconds =
                activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat(TriggerActivity.ContextEntries.Value);
            activityContext.ResultBuilder.AddSourceResult(new DelayCalculationResult(delayInSeconds));
        }

    }

    public class DelayCalculationResult : ACalculationResult {
        private readonly float mDelayInSeconds;

        /// <summary>
        /// The base constructor gets null, and the duration is kept for when the visualization item
        /// is built later.
        /// </summary>
        public DelayCalculationResult(float delayInSeconds) : base(null) {
            mDelayInSeconds = delayInSeconds;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            // Returns Continue without touching the entity system, because the delay exists only
            // on the visual side.
            return ControlFlowResult.Continue;
        }

        public override GameLogic.Visualization.IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            // The false flag and Target are handed on unchanged, so a context value of 2.5 gives a
            // 2.5-second delay item.
            return visualizationItemFactory.CreateDelayVisualizationItem(mDelayInSeconds, false, Target);
        }
    }
}
