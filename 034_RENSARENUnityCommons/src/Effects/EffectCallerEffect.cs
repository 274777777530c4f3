/*
 * Forwards its execution to a TriggerSwitchEffect. Start registers this effect in the target's
 * Input, and each Execute asks the target to Process it and then reports completion immediately.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;
using RENSAREN.UnityCommons.Logging;

namespace RENSAREN.UnityCommons.Effects
{
    // Can be applied to each effect and invokes the TriggerSwitchEffect from the target
    internal class EffectCallerEffect : AVisualEffect
    {
        [UsedImplicitly] public TriggerSwitchEffect Target;

        [UsedImplicitly]
        public void Start()
        {
            // A missing Target is reported once at Start; Execute then skips Process but still
            // reports completion.
            if(Target == null)
            {
                this.TimelineErrorEvent("Target is null!");
                return;
            }
            
            Target.Input.Add(this);
        }

        protected override void Execute()
        {
            if(Target != null)
            {
                Target.Process(this);
            }
            OwningTimeline.EffectFinished(this);
        }
    }
}
