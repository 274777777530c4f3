/*
 * Debug record of one effect activation, holding the effect and the trigger that caused it;
 * Timeline adds one for each ActivateEffect call in the editor.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using Dalvevio.Unity.Timelines.Interfaces.Triggers;

namespace Dalvevio.Unity.Timelines.Debugging {
    public class ActivateEffectEvent: IDebugEvent {
        public readonly IVisualEffect Effect;
        public readonly ITimelineTrigger Trigger;

        public ActivateEffectEvent(IVisualEffect effect, ITimelineTrigger trigger) {
            Effect = effect;
            Trigger = trigger;
        }

        /// <summary>
        /// A null Trigger, which is what instant effects carry, prints as (InstantTrigger).
        /// </summary>
        public override string ToString() {
            return string.Format("Activate Effect: {0} from trigger: {1}", Effect.ToDebugString(), Trigger.ToDebugString());
        }
    }
}
