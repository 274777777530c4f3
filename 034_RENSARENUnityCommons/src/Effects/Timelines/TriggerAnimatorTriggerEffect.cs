/*
 * Fires an animator trigger on the target object and finishes at once, even when no Animator is
 * found; that case is logged as an error. Resetting first clears a still-pending trigger of the
 * same name before setting it again.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines;

using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class TriggerAnimatorTriggerEffect : AVisualEffect
    {
        [UsedImplicitly]
        public string AnimatorParameterName;

        protected override void Execute()
        {
            var animator = TargetObjectController.GameObject.GetComponent<Animator>();
            if (animator != null)
            {
                animator.ResetTrigger(AnimatorParameterName);
                animator.SetTrigger(AnimatorParameterName);
            }
            else
            {
                Debug.LogError($"{OwningTimeline} - {nameof(TriggerAnimatorTriggerEffect)}: could not find animator on {TargetObjectController}!");
            }

            FinishEffect();
        }
    }
}
