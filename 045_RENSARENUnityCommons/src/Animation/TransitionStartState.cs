/*
 * Opening state of an ordinary transition: its first step, whatever the delta, hands over to the
 * factory's waiting-for-start state for the same receiver.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using UnityCommons.Interfaces.Animation;

		public class TransitionStartState : ITransitionState
		{
			private readonly ITransitionStateFactory mStateFactory;

			public TransitionStartState (ITransitionStateFactory stateFactory)
			{
				mStateFactory = stateFactory;
			}

			public ITransitionState NextState (ITransitionStateReceiver receiver, float deltaTime)
			{
				return mStateFactory.CreateWaitingForStartState (receiver);
			}
		}
}
