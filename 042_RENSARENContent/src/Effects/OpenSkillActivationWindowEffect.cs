/*
 * Instant effect that triggers the skill activation window on the converted parameters and reports
 * itself finished in the same call, so the timeline does not wait on it.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class OpenSkillActivationWindowEffect : MonoBehaviour, IVisualEffect
    {
        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            var effectParameters = programmingEnvironment.ToParameters();
            effectParameters.TriggerSkillActivationWindow();
            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
