/*
 * Debug record created while Timeline scans its children, pairing each discovered effect with the
 * trigger component found on its GameObject.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using Dalvevio.Unity.Timelines.Triggers;

namespace Dalvevio.Unity.Timelines.Debugging {
    public class EffectDiscoveredEvent: IDebugEvent {
        public readonly IVisualEffect Effect;
        /// <summary>
        /// Null when the effect has no trigger, meaning it runs when the timeline starts.
        /// </summary>
        public readonly ATimelineTrigger Trigger;

        public EffectDiscoveredEvent(IVisualEffect effect, ATimelineTrigger trigger) {
            Effect = effect;
            Trigger = trigger;
        }

        public override string ToString() {
            return string.Format("Effect Discovered: {0} trigger: {1}", Effect.ToDebugString(), Trigger.ToDebugString());
        }
    }
}
