/*
 * Triggers the tutorial named by Trigger when the activity parameters meet AetherCondition, and
 * reports itself finished either way.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Effects.Conditions;
using UnityEngine;

namespace RENSAREN.Content.Effects.Tutorials
{
    public class TriggerAetherTutorialEffect : MonoBehaviour, IVisualEffect
    {
        public string Trigger;
        public AetherCondition AetherCondition;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters param = EffectHelper.ToParameters(programmingEnvironment);
            // The parameters decide whether the condition holds; a failed check only skips the
            // trigger, and Finish still runs.
            if (param.ConditionFullfilled(AetherCondition))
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
