/*
 * Debug record of a named event sent to Timeline.FireEvent; ActiveInHierarchy false means the
 * timeline ignored the event because its GameObject was inactive.
 */
using Dalvevio.Unity.Timelines.Interfaces.Debugging;

namespace Dalvevio.Unity.Timelines.Debugging {
    public class FireEvent: IDebugEvent {
        public readonly string Tag;
        public readonly bool ActiveInHierarchy;

        public FireEvent(string tag, bool activeInHierarchy) {
            Tag = tag;
            ActiveInHierarchy = activeInHierarchy;
        }

        public override string ToString() {
            return string.Format("Fire Event: {0}, active: {1}", Tag, ActiveInHierarchy);
        }
    }
}
