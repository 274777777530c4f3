/*
 * Waits, tick by tick, for the animation to report its idle state, then notifies the receiver and
 * hands over to the factory's state for transitioning into the final state. If the accumulated
 * time exceeds the timeout first, it reports the current clip name as a timed-out clip and returns
 * a finished state.
 */
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization.Animation;

namespace RENSAREN.UnityCommons.Animation
{
    public class WaitingForFinalState : ITransitionState
    {
        private readonly ITransitionStateFactory mFactory;
        private readonly IAnimationUtilities mUtilities;
        private readonly float mTimeOut;
        private float mCurrentTime;

        public WaitingForFinalState (
            ITransitionStateFactory factory,
            IAnimationUtilities utilities,
            float timeOut)
        {
            mFactory = factory;
            mUtilities = utilities;
            mTimeOut = timeOut;
        }

        public ITransitionState NextState (
            ITransitionStateReceiver receiver,
            float deltaTime)
        {
            mCurrentTime += deltaTime;

            // Idle is checked before the timeout, so reaching idle on the same tick that passes
            // the timeout counts as success rather than a timeout.
            if (mUtilities.IsIdleState)
            {
                receiver.OnLastStateReached ();
                return mFactory.CreateTransitioningIntoFinalState (receiver);
            }

            if (mCurrentTime > mTimeOut)
            {
                receiver.OnTimeOut (mUtilities.CurrentClipName);
                return mFactory.CreateTransitionFinishedState ();
            }

            return this;
        }
    }
}
