/*
 * Base trigger component; Accept dispatches to the visitor overload for the concrete trigger type.
 */
using Dalvevio.Unity.Timelines.Interfaces.Triggers;
using UnityEngine;

namespace Dalvevio.Unity.Timelines.Triggers {
    public abstract class ATimelineTrigger: MonoBehaviour, ITimelineTrigger {
        public abstract void Accept(ITimelineTriggerVisitor visitor);
    }
}
