using System.Collections.Generic;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Turns every transform that GetTargetTransforms picks toward the transform that
    /// GetLookAtTargetTransform picks, at once, and finishes. Only the heading changes: the height
    /// difference is dropped, so the actors stay upright.
    /// </summary>
    public abstract class ALookAtEffect : MonoBehaviour, IVisualEffect
    {
        protected abstract IEnumerable<Transform> GetTargetTransforms(VisualActivityParameters parameters);

        protected abstract Transform GetLookAtTargetTransform(VisualActivityParameters parameters);

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters parameters = EffectHelper.ToParameters(programmingEnvironment);
            Transform lookAtTarget = GetLookAtTargetTransform(parameters);

            if (lookAtTarget != null)
            {
                foreach (Transform target in GetTargetTransforms(parameters))
                {
                    Vector3 direction = lookAtTarget.position - target.position;
                    direction.y = 0f;
                    // A target standing on the look-at point keeps its heading.
                    if (direction != Vector3.zero)
                        target.forward = direction.normalized;
                }
            }

            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
