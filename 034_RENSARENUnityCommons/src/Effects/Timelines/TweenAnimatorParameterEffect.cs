/*
 * Asks the source entity to tween the float animator parameter AnimatorParameterName to
 * TargetValue over Duration. With NotifyInstantly, no callback is passed and the effect finishes
 * right after the request. Otherwise FinishEffect becomes the change's callback, leaving the
 * effect running until the source calls it.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using Dalvevio.Unity.Timelines;

using RENSAREN.UnityCommons.Animation.Changes;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class TweenAnimatorParameterEffect : AVisualEffect
    {
        /// <summary>
        /// Wrapped as an AnimatorParameterFloat, so it must name a float parameter.
        /// </summary>
        [UsedImplicitly]
        public string AnimatorParameterName;

        [UsedImplicitly]
        public float Duration = 0.125f;

        [UsedImplicitly]
        public float TargetValue = 1f;

        [UsedImplicitly]
        public bool NotifyInstantly;

        protected override void Execute()
        {
            VisualEffectParameters.Source.ApplyChange(new TweenAnimatorParameter(new AnimatorParameterFloat(AnimatorParameterName),
                                                                                 TargetValue, Duration),
                                                      (NotifyInstantly ? null : new Action(FinishEffect)));
            
            if (NotifyInstantly)
            {
                FinishEffect();
            }
        }
    }
}
