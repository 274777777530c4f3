/*
 * Two chain steps that run a callback when started and then start their follow-ups in the same
 * direction; the generic one passes the chain's Context, cast to T, to its callback. Stop runs the
 * step forward only if Start never ran, so the follow-ups still begin.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class ExecuteFunctionAnimator : AChainAnimator, IAnimationBinding
	{
		private readonly Action mAction;
		/// <summary>
		/// Set on the first run and never cleared, so after any Start a later Stop does nothing.
		/// </summary>
		private bool mWasExecuted;

		public ExecuteFunctionAnimator(Action action, IUpdateDispatcher updateDispatcher) : base(updateDispatcher)
		{
			mAction = action;
		}

		public void Start(AnimationDirection direction)
		{
			Execute(direction);
		}

		private void Execute(AnimationDirection direction)
		{
			mWasExecuted = true;
			mAction();
			StartFollowUps(direction);
		}

		public void Stop()
		{
			if (!mWasExecuted)
				Execute(AnimationDirection.Forward);
		}
	}

	public class ExecuteFunctionAnimator<T> : AChainAnimator, IAnimationBinding
	{
		private readonly Action<T> mAction;
		private bool mWasExecuted;

		public ExecuteFunctionAnimator(Action<T> action, IUpdateDispatcher updateDispatcher) : base(updateDispatcher)
		{
			mAction = action;
		}

		public void Start (AnimationDirection direction)
		{
			Execute(direction);
		}

		private void Execute(AnimationDirection direction)
		{
			mWasExecuted = true;
			// If Context doesn't hold a T, the cast throws before any follow-up starts.
			mAction((T) Context);
			StartFollowUps(direction);
		}

		public void Stop()
		{
			if (!mWasExecuted)
				Execute(AnimationDirection.Forward);
		}
	}
}
