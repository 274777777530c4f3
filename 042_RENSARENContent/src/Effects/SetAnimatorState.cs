/*
 * Switches the source agent's Animator to a named state, blending over CrossFadeDuration when it
 * is above a tiny epsilon and jumping straight to the state otherwise, then finishes immediately.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Core.Unity;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Math;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
    public class SetAnimatorState : MonoBehaviour, IVisualEffect
    {
        public string AnimatorStateName;
        public float CrossFadeDuration;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            var parameters = EffectHelper.ToParameters(programmingEnvironment);
            // Only an Animator on the source object itself is used; without one nothing changes,
            // but the effect still finishes.
            var animator = parameters.Source.GameObject.GetComponent<Animator>();
            if (animator != null)
            {
                // The else pairs with the duration test, so a null or empty state name skips both
                // calls.
                if(!string.IsNullOrEmpty(AnimatorStateName)) if( CrossFadeDuration > FloatingPoint.IosCompatibleEpsilon)
                        animator.CrossFade(AnimatorStateName,CrossFadeDuration);
                    else
                        animator.Play( AnimatorStateName );
            }
            owningTimeline.EffectFinished( this );
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
