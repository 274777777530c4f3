/*
 * Last waiting step of a transition: each step checks whether the animator's current state is
 * tagged idle or default. Once it is, the step tells the receiver the transition finished and
 * returns a finished state. It has no timeout of its own, so until then it keeps returning itself.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using UnityCommons.Interfaces.Animation;
		using UnityCommons.Interfaces.Visualization.Animation;

		public class TransitioningIntoFinalState : ITransitionState
		{
			private readonly ITransitionStateFactory mTransitionStateFactory;
			private readonly IAnimationUtilities mAnimationUtilities;

			public TransitioningIntoFinalState (ITransitionStateFactory transitionStateFactory,
			                                    IAnimationUtilities animationUtilities)
			{
				mTransitionStateFactory = transitionStateFactory;
				mAnimationUtilities = animationUtilities;
			}

			public ITransitionState NextState (ITransitionStateReceiver receiver, float deltaTime)
			{
				if (mAnimationUtilities.IsIdleState) {
					receiver.OnFinished ();
					return mTransitionStateFactory.CreateTransitionFinishedState ();
				}
				return this;
			}
		}
}
