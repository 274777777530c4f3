/*
 * Sets the animator int parameter named in the inspector to TargetValue on the target object's
 * animator controller, through a change object, then finishes in the same call.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RENSAREN.UnityCommons.Animation;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class SetAnimatorIntParameterEffect : AVisualEffect
    {
        public string AnimatorParameterName;
        public int TargetValue = 1;

        protected override void Execute()
        {
            TargetObjectController.AnimatorController.ApplyChange(
                    new AnimatorParameterChangeInt(
                                               new AnimatorParameterInt(AnimatorParameterName), TargetValue));
            FinishEffect();
        }
    }
}
