/*
 * A chain step with no work: Start passes its direction to the follow-ups, and Stop does nothing,
 * so callers drive it directly.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations.StateAnimations
{
	public class ManualAnimationChain : AChainAnimator, IAnimationBinding
	{
		public ManualAnimationChain(IUpdateDispatcher updateDispatcher) : base(updateDispatcher)
		{
		}

		public void Start(AnimationDirection direction)
		{
			StartFollowUps(direction);
		}

		public void Stop()
		{
		}
	}
}
