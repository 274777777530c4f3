/*
 * Detects that the animator has moved to a different animation by comparing the current animation
 * hash with the one captured at construction. A changed hash yields the factory's
 * waiting-for-final state. A timeout reports the current clip name and yields a finished state,
 * and it is checked first, so a change on the timing-out tick is ignored.
 */
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization.Animation;

namespace RENSAREN.UnityCommons.Animation
{
    public class WaitingForTransitionedState : ITransitionState
    {
        private readonly ITransitionStateFactory mTransitionStateFactory;
        private readonly IAnimationUtilities mAnimationUtilities;
        private readonly float mTimeOut;
        private readonly int mCurrentHash;
        private float mCurrentTime;


        public WaitingForTransitionedState (
            ITransitionStateFactory transitionStateFactory,
            IAnimationUtilities animationUtilities,
            float timeOut)
        {
            mTransitionStateFactory = transitionStateFactory;
            mAnimationUtilities = animationUtilities;
            mTimeOut = timeOut;
            // Captured once at construction, so the change is measured against the animation
            // playing when this state was created, not when NextState is first called.
            mCurrentHash = animationUtilities.CurrentAnimationHash;

        }
        #region ITransitionState implementation

        public ITransitionState NextState (
            ITransitionStateReceiver receiver,
            float deltaTime)
        {
            mCurrentTime += deltaTime;

            if (mCurrentTime > mTimeOut)
            {
                receiver.OnTimeOut (mAnimationUtilities.CurrentClipName);
                return mTransitionStateFactory.CreateTransitionFinishedState ();
            }

            // Any difference counts, whether the animator moved forward or back; an unchanged hash
            // keeps returning this same instance, so time keeps accumulating.
            return mCurrentHash != mAnimationUtilities.CurrentAnimationHash
                    ? mTransitionStateFactory.CreateWaitingForFinalState(receiver)
                    : this;
        }

        #endregion

    }
}
