/*
 * Sets an integer Animator parameter on the first agent picked by the Target filter and finishes
 * in the same call.
 */
using System;
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
    public class SetAnimationControllerVariableEffect : MonoBehaviour, IVisualEffect
    {
        public FilteredAgent Target;
        public string AnimationType;
        public int AnimationInt;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            var parameters = EffectHelper.ToParameters(programmingEnvironment);
            // Only the first filtered agent is used; any others are ignored.
            var target = Target.FilterTarget(parameters).FirstOrDefaultAotCompatible();

            if( target != null )
            {
                // GetComponentInChildren checks the agent's own object before its children, so the
                // nearest Animator receives the value under the parameter name AnimationType.
                var animator = target.GameObject.GetComponentInChildren<Animator>();
                animator.SetInteger(AnimationType, AnimationInt);
                owningTimeline.EffectFinished(this);
            }
            else
            {
                // No target: the effect ends early and the timeline is told it ended.
                Logger.Warning("SetAnimationControllerVariableEffect: could not find agent of Type={0}, GameObject={1}. Terminating prematurely.", Target, transform.root.name);
                owningTimeline.EffectFinished(this);
            }
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
