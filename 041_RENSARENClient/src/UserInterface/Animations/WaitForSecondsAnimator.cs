/*
 * Waits a set number of seconds after Start, then starts its follow-ups in the direction it was
 * given. It registers with the update dispatcher while waiting and unregisters when done. Stop
 * ends the wait at once unless a wait has already finished.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.Animations
{
	/// <summary>
	/// Animation in which one can wait for a finite amount of time before igniting follow up animations.
	/// </summary>
	public class WaitForSecondsAnimator : AChainAnimator, IAnimationBinding, IUpdatableSystem
	{
		private readonly Func<float> mTimeInSeconds;
		private AnimationDirection mDirection;
		/// <summary>
		/// Set by the first finish and never cleared, so Stop has no effect after that.
		/// </summary>
		private bool mWasExecuted;
		private bool mIsStarted;

		public WaitForSecondsAnimator(IUpdateDispatcher dispatcher, float timeInSeconds) : base(dispatcher)
		{
			mTimeInSeconds = () => timeInSeconds;
		}

		public WaitForSecondsAnimator(IUpdateDispatcher dispatcher, Func<float> lazyTimeInSeconds) : base(dispatcher)
		{
			mTimeInSeconds = lazyTimeInSeconds;
		}

		public void Start(AnimationDirection direction)
		{
			// A second Start while waiting is ignored, and the countdown is not reset.
			if (mIsStarted)
				return;
			// Reads the duration on each Start, so the lazy overload can return a new time for
			// each run.
			mT = mTimeInSeconds();
			mDirection = direction;
			mIsStarted = true;
			UpdateDispatcher.Register(this);
		}

		private float mT;

		private void OnWaitFinished()
		{
			mIsStarted = false;
			mWasExecuted = true;
			UpdateDispatcher.Unregister(this);
			StartFollowUps(mDirection);
		}

		public void Stop()
		{
			if (!mWasExecuted)
				OnWaitFinished();
		}

		public override void Dispose()
		{
			// Unregisters only while waiting, since finishing has already unregistered.
			if (mIsStarted)
				UpdateDispatcher.Unregister(this);
			base.Dispose();
		}

		public void Update(IDeltaTime delta)
		{
			// Counts down by scaled delta time, so time scaling stretches or shrinks the wait.
			mT -= delta.ScaledDeltaTime;

			if (mT <= 0)
				OnWaitFinished();
		}
	}
}
