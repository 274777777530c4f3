/*
 * Advances a timed transition state on each tick. Elapsed time is added to a running total. Past
 * the timeout, the receiver is told the current clip name and a finished state is returned.
 * Otherwise this state is kept until the animation reports its default state; then the receiver is
 * notified and the factory's state for transitioning into the final state takes over.
 */
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization.Animation;

namespace RENSAREN.UnityCommons.Animation
{
    public class WaitingForDefaultState : ITransitionState
    {
        private readonly ITransitionStateFactory mTransitionStateFactory;
        private readonly IAnimationUtilities mUtilites;
        private readonly float mTimeOut;
        private float mCurrentTime;

        public WaitingForDefaultState (ITransitionStateFactory transitionStateFactory,
                                       IAnimationUtilities utilites,
                                       float timeOut)
        {
            mTransitionStateFactory = transitionStateFactory;
            mUtilites = utilites;
            mTimeOut = timeOut;
        }

        #region ITransitionState implementation

        public ITransitionState NextState (
            ITransitionStateReceiver receiver,
            float deltaTime)
        {
            mCurrentTime += deltaTime;

            // The timeout test runs before the default-state test, so reaching the default state
            // on the tick that crosses the timeout still counts as a timeout. The test is strict:
            // with a timeout of 2 and ticks of 1, the total of 2 keeps waiting.
            if (mCurrentTime > mTimeOut)
            {
                receiver.OnTimeOut (mUtilites.CurrentClipName);
                return mTransitionStateFactory.CreateTransitionFinishedState ();
            }

            if (!mUtilites.IsDefaultState)
            {
                return this;
            }

            receiver.OnLastStateReached ();
            return mTransitionStateFactory.CreateTransitioningIntoFinalState (receiver);
        }

        #endregion

    }
}
