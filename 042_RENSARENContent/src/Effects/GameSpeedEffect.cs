/*
 * Sets the global Time.timeScale from the TimeScale curve. The curve is sampled at the normalized
 * time of layer 0 of the Animator on the target or the source. Once that time reaches 0.99, the
 * scale goes back to 1 and the effect reports finished.
 */
namespace RENSAREN.Content.Effects
{
    using UnityEngine;

    public class GameSpeedEffect : BaseEffect
    {
        public  AnimationCurve TimeScale;
        public  bool onTarget;
        private Animator anim;
        private AnimatorStateInfo animInfo;
        private Transform TargetTransform;

        protected override void EffectExecute()
        {
            // onTarget picks whose Animator drives the curve.
            TargetTransform = onTarget ? Target.transform : Source.transform;
            anim = TargetTransform.GetComponent<Animator>();
            animInfo = anim.GetCurrentAnimatorStateInfo(0);
        }
        
        private void Update()
        {
            if(bActive && Environment != null)
            {
                if(anim != null)
                    animInfo = anim.GetCurrentAnimatorStateInfo(0);

                Time.timeScale = TimeScale.Evaluate(animInfo.normalizedTime);
                if(animInfo.normalizedTime >= 0.99f)
                {
                    // Time.timeScale is global, so this reset is what returns the whole game to
                    // normal speed.
                    Time.timeScale = 1f;
                    OwningTimeline.EffectFinished(this);
                }
            }
        }
    }
}
