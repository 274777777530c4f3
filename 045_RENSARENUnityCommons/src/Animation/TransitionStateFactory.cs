/*
 * Creates the states that make up a transition. Each state receives this factory, so it can create
 * its successor, along with the shared utilities and a time limit. Most states are advanced once
 * with zero delta right after construction, so a condition that is already met resolves within the
 * same call, and the state returned may be a later one.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using Interfaces.Animation;
		using Interfaces.Visualization.Animation;

		public class TransitionStateFactory : ITransitionStateFactory
		{
			private readonly IAnimationUtilities mUtilites;
			private readonly float mTimeOut;
			private readonly float mMaximumInterruptTime;

			public TransitionStateFactory (IAnimationUtilities utilites, float timeOut, float maximumInterruptTime)
			{
				mUtilites = utilites;
				mTimeOut = timeOut;
				mMaximumInterruptTime = maximumInterruptTime;
			}

			public ITransitionState CreateWaitingForStartState (ITransitionStateReceiver receiver)
			{
				// The start state gets the maximum interrupt time, while the waiting states get
				// the general timeout.
				return new WaitingForStartState (this, mUtilites, mMaximumInterruptTime).NextState (receiver, 0);
			}

			public ITransitionState CreateWaitingForFinalState (ITransitionStateReceiver receiver)
			{
				return new WaitingForFinalState (this, mUtilites, mTimeOut).NextState (receiver, 0);
			}

			public ITransitionState CreateWaitingForDefaultState (ITransitionStateReceiver receiver)
			{
				return new WaitingForDefaultState (this, mUtilites, mTimeOut).NextState (receiver, 0);
			}

			public ITransitionState CreateWaitingForTransitionedState (ITransitionStateReceiver receiver)
			{
				// Returned without that first zero-delta step, so it is first checked on the next
				// NextState call.
				return new WaitingForTransitionedState (this, mUtilites, mTimeOut);
			}

			public ITransitionState CreateTransitioningIntoFinalState (ITransitionStateReceiver receiver)
			{
				return new TransitioningIntoFinalState (this, mUtilites).NextState (receiver, 0);
			}

			public ITransitionState CreateTransitionFinishedState ()
			{
				return new TransitionFinishedState ();
			}
		}
}
