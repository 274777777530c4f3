/*
 * Terminal state: it returns itself on every step and never calls the receiver, so further updates
 * change nothing.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using Interfaces.Animation;

		public class TransitionFinishedState : ITransitionState
		{
			public ITransitionState NextState (ITransitionStateReceiver receiver, float deltaTime)
			{
				return this;
			}
		}
}
