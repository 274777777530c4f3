/*
 * Invokes the premature-finish callback carried in the effect parameters, if one is set, and then
 * finishes at once.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Content.Effects
{
    public class PrematureTimelineEndEffect : MonoBehaviour, IVisualEffect
    {
        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            var parameters = EffectHelper.ToParameters(programmingEnvironment);

            if (parameters.PrematureFinishCallback != null)
                parameters.PrematureFinishCallback();

            // Completion is reported even when no callback was supplied.
            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
