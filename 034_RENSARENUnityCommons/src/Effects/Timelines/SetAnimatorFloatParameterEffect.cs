/*
 * Sets the animator float parameter named in the inspector to TargetValue on the target object's
 * animator controller, through a change object, then finishes in the same call.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RENSAREN.UnityCommons.Animation;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class SetAnimatorFloatParameterEffect : AVisualEffect
    {
        public string AnimatorParameterName;
        public float TargetValue = 1f;

        protected override void Execute()
        {
            TargetObjectController.AnimatorController.ApplyChange(
                    new AnimatorParameterChangeFloat(
                                               new AnimatorParameterFloat(AnimatorParameterName), TargetValue));
            FinishEffect();
        }
    }
}
