/*
 * Trigger that activates its effect after the effect on the EffectToFinish GameObject reports
 * completion through Timeline.EffectFinished.
 */
using Dalvevio.Unity.Timelines.Debugging;
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Triggers;
using System.Linq;
using UnityEngine;

namespace Dalvevio.Unity.Timelines.Triggers {
    public class VisualEffectFinishedTrigger: ATimelineTrigger, IVisualEffectFinishedTrigger {
        public GameObject EffectToFinish;

        public override void Accept(ITimelineTriggerVisitor visitor) {
            visitor.Visit(this);
        }

        /// <summary>
        /// Resolves on each read to the first MonoBehaviour on EffectToFinish implementing
        /// IVisualEffect; First throws InvalidOperationException when there is none, and
        /// TriggerStorage reads it once at registration.
        /// </summary>
        IVisualEffect IVisualEffectFinishedTrigger.EffectToFinish {
            get {
                return EffectToFinish.GetComponents<MonoBehaviour>().OfType<IVisualEffect>().First();
            }
        }

        public override string ToString() {
            return string.Format("(VisualEffectFinishedTrigger, effect: {0}, gameObjectName: {1})", ((IVisualEffectFinishedTrigger)this).EffectToFinish.ToDebugString(), name);
        }
    }
}
