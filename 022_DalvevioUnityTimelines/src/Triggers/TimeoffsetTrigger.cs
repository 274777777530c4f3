/*
 * Trigger that activates its effect once the timeline's elapsed time reaches OffsetInSeconds.
 */
using Dalvevio.Unity.Timelines.Interfaces.Triggers;

namespace Dalvevio.Unity.Timelines.Triggers { 
    public class TimeoffsetTrigger: ATimelineTrigger, ITimeoffsetTrigger {
        /// <summary>
        /// Compared with elapsed time summed from Time.deltaTime after activation, so an offset of
        /// 0 fires on the first Update.
        /// </summary>
        public float OffsetInSeconds;

        float ITimeoffsetTrigger.OffsetInSeconds {
            get {
                return OffsetInSeconds;
            }
        }

        public override void Accept(ITimelineTriggerVisitor visitor) {
            visitor.Visit(this);
        }

        public override string ToString() {
            return string.Format("(TimeoffsetTrigger, offsetInSeconds: {0}, gameObjectName: {1})", OffsetInSeconds, name);
        }
    }
}
