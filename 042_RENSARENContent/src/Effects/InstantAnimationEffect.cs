/*
 * Starts a named animator state on every target chosen by the Target filter and reports the effect
 * finished in the same call, without waiting for any animation to play out. ResetAndDeactivate has
 * nothing to undo.
 */
using UnityEngine;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Content.Effects
{
    public class InstantAnimationEffect : MonoBehaviour, IVisualEffect
    {
        public FilteredAgent Target;
        public string AnimationName;

        private int mAnimationName;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            // The hash is recomputed on each Execute, so a change to AnimationName between runs
            // takes effect.
            mAnimationName = Animator.StringToHash(AnimationName);

            VisualActivityParameters entities = EffectHelper.ToParameters(programmingEnvironment);
            var target = Target.FilterTarget(entities);
            target.Apply(PlayAnimation);

            owningTimeline.EffectFinished(this);
        }

        private void PlayAnimation(ITimelineEntity agent)
        {
            // Inactive children are searched too, and a target with no Animator is skipped.
            var animator = agent.GameObject.GetComponentsInChildren<Animator>(true).FirstOrDefaultAotCompatible();
            if (animator != null)
            {
                animator.Play(mAnimationName);
            }
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
