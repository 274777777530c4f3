/*
 * Holds its follow-ups until every callback from WaitForAnimationFinish has been called, then
 * starts them in the direction given to the last Start.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations
{
	/// <summary>
	/// Does not execute followups automatically. Use the WaitForAnimationFinish method to register another one.
	/// </summary>
	public class WaitForFinishAnimator : AChainAnimator, IAnimationBinding
	{
		private int mStack;
		private AnimationDirection mDirection;
		private int mInitialStack;

		public WaitForFinishAnimator(IUpdateDispatcher updateDispatcher) : base(updateDispatcher)
		{
		}

		public void Start(AnimationDirection direction)
		{
			// The count of callbacks handed out before the first non-zero Start is kept and
			// restored on each Start, so two callbacks mean two calls to wait for on every run.
			if (mInitialStack == 0)
				mInitialStack = mStack;

			mStack = mInitialStack;
			mDirection = direction;
		}

		public Action WaitForAnimationFinish()
		{
			mStack++;

			return Finished;
		}

		private void Finished()
		{
			mStack--;
			// Follow-ups start only when the count hits exactly zero; extra calls push it below
			// zero.
			if (mStack == 0)
				StartFollowUps(mDirection);
		}

		public void Stop()
		{
		}
	}
}
