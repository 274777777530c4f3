/*
 * Waits for the animation to reach its idle state, accumulating delta time each tick. On idle, it
 * moves to the factory's waiting-for-transitioned state. If the timeout passes first, it does not
 * report a timeout and moves straight on to the factory's waiting-for-final state instead.
 */
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization.Animation;

namespace RENSAREN.UnityCommons.Animation
{
    public class WaitingForStartState : ITransitionState
    {
        private readonly ITransitionStateFactory mTransitionStateFactory;
        private readonly IAnimationUtilities mAnimationUtilities;
        private readonly float mTimeOut;
        private float mCurrentTime;

        public WaitingForStartState (
            ITransitionStateFactory transitionStateFactory,
            IAnimationUtilities animationUtilities,
            float timeOut)
        {
            mTransitionStateFactory = transitionStateFactory;
            mAnimationUtilities = animationUtilities;
            mTimeOut = timeOut;
        }

        #region ITransitionState implementation

        public ITransitionState NextState (
            ITransitionStateReceiver receiver,
            float deltaTime)
        {
            mCurrentTime += deltaTime;

            // A timeout here skips the transitioned check but is not reported to the receiver. Any
            // timeout reporting is left to the state returned next.
            if (mCurrentTime > mTimeOut)
            {
                return mTransitionStateFactory.CreateWaitingForFinalState (receiver);
            }

            return mAnimationUtilities.IsIdleState
                    ? mTransitionStateFactory.CreateWaitingForTransitionedState(receiver)
                    : this;
        }

        #endregion
    }
}
