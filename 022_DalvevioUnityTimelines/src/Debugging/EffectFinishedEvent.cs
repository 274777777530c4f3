/*
 * Debug record logged when an effect reports to Timeline.EffectFinished, before the effects
 * chained to its completion are activated.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Debugging;

namespace Dalvevio.Unity.Timelines.Debugging {
    public class EffectFinishedEvent: IDebugEvent {
        public readonly IVisualEffect Effect;

        public EffectFinishedEvent(IVisualEffect effect) {
            Effect = effect;
        }

        public override string ToString() {
            return string.Format("Effect finished {0}", Effect.ToDebugString());
        }
    }
}
