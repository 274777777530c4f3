/*
 * Opening state of a transition that should end in the default state: its first step, whatever the
 * delta, hands over to the factory's waiting-for-default state for the same receiver.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using Interfaces.Animation;

		public class DefaultTransitionStartState : ITransitionState
		{
			private readonly ITransitionStateFactory mStateFactory;

			public DefaultTransitionStartState (ITransitionStateFactory stateFactory)
			{
				mStateFactory = stateFactory;
			}

			public ITransitionState NextState (ITransitionStateReceiver receiver, float deltaTime)
			{
				return mStateFactory.CreateWaitingForDefaultState (receiver);
			}
		}
}
