/*
 * A chain head with no work of its own: Start hands its direction to the follow-ups, and Stop
 * starts them forward only if Start never ran.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class StartChainAnimator : AChainAnimator, IAnimationBinding
	{
		private bool mWasExecuted;

		public StartChainAnimator(IUpdateDispatcher updateDispatcher) : base(updateDispatcher)
		{
		}

		public void Start(AnimationDirection direction)
		{
			mWasExecuted = true;

			StartFollowUps(direction);
		}

		public void Stop()
		{
			if (!mWasExecuted)
				StartFollowUps(AnimationDirection.Forward);
		}
	}
}
