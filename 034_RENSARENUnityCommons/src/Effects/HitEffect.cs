/*
 * Reports completion on the first Update after OnAnimationPlayed has been received. When
 * NotifyOnExecute is set, it also calls the parameters' finish callback at the start of the
 * effect.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class HitEffect : AVisualEffect
    {
        private bool mAnimationFinished;
        private bool mFinished;

        [UsedImplicitly] public bool NotifyOnExecute;

        protected override void Execute()
        {
            if (NotifyOnExecute)
            {
                // Fires at the start, before the animation has played.
                VisualEffectParameters.InvokeFinishCallback();
            }

            mAnimationFinished = false;
            mFinished = false;
        }

        [UsedImplicitly]
        private void OnAnimationPlayed()
        {
            mAnimationFinished = true;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (mFinished)
                return;

            // mFinished stops the report from repeating; mAnimationFinished is cleared only by
            // Execute.
            if (mAnimationFinished)
            {
                OwningTimeline.EffectFinished(this);
                mFinished = true;
            }
        }
    }
}
