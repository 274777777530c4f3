/*
 * Triggers the tutorial named by Trigger when the activity parameters meet DamageCondition, then
 * reports itself finished.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Effects.Conditions;
using UnityEngine;

namespace RENSAREN.Content.Effects.Tutorials
{
    public class TriggerDamageTutorialEffect : MonoBehaviour, IVisualEffect
    {
        public string Trigger;
        public DamageCondition DamageCondition;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters param = EffectHelper.ToParameters(programmingEnvironment);
            // A condition that is not met only skips TriggerTutorial; the effect still finishes so
            // the timeline can continue.
            if (param.ConditionFullfilled(DamageCondition))
                param.TriggerTutorial(Trigger);
            Finish(owningTimeline);
        }

        private void Finish(ITimeline owningTimeline)
        {
            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
