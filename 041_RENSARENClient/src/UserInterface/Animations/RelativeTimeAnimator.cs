using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Animations
{
	/// <summary>
	///     This animator walks a time var t from 0 to 1 over the given time. You can reverse direction and if paused it will continue in the
	///     desired direction
	///     from its paused value.
	/// </summary>
	public class RelativeTimeAnimator : AChainAnimator, IAnimationBinding, IUpdatableSystem
	{
		private readonly float mTimeInSeconds;
		private float mT;
		private readonly Action<float> mAction;
		private float mMultiplier;
		private AnimationDirection mDirection;
		private bool mHasEnded;
		private readonly IUpdateDispatcher mDispatcher;
		private readonly Action mStopCallback;

		/// <summary>
		/// Walks t between 0 and 1 over timeInSeconds and reports each step to the action.
		/// </summary>
		public RelativeTimeAnimator(float timeInSeconds, Action<float> action, IUpdateDispatcher dispatcher)
			: this(timeInSeconds, action, dispatcher, null)
		{
		}

		public RelativeTimeAnimator(float timeInSeconds, Action<float> action, IUpdateDispatcher dispatcher,
			Action stopCallback)
			: base(dispatcher)
		{
			mTimeInSeconds = timeInSeconds;
			// A zero or negative duration would divide by zero or reverse the step, so it is
			// rejected.
			if (mTimeInSeconds <= 0)
				throw new ArgumentOutOfRangeException("RelativeTimeAnimator: timeInSeconds can't be smaller or equal to zero!");
			mAction = action;
			mDispatcher = dispatcher;
			mStopCallback = stopCallback;
			// Starting in the ended state makes the first Start reset t to the start of its
			// direction.
			mHasEnded = true;
		}

		public void Update(IDeltaTime delta)
		{
			if (mHasEnded)
				return;
			
			// Step is the fraction of the duration that passed, signed by direction; e.g. 0.02 s
			// over 0.5 s moves t by 0.04.
			mT = Mathf.Clamp01(mT + delta.FixedDeltaTime / mTimeInSeconds * mMultiplier);
			
			// The end value is not reported here; InternalStop reports it exactly once.
			if ((mT >= 1 && mDirection == AnimationDirection.Forward) || (mT <= 0 && mDirection == AnimationDirection.Backward))
			{
				InternalStop();
			}
			else
				mAction(mT);
		}

		public override void Dispose()
		{
			mHasEnded = true;
			mDispatcher.Unregister(this);
			base.Dispose();
		}

		public void Start(AnimationDirection direction)
		{
			// Restarting the same direction jumps a running animation to its end and starts the
			// follow-ups before the new run begins; reversing keeps the current t.
			if (direction == mDirection)
				Stop();
			else
				mDispatcher.Unregister(this);
			mDirection = direction;

			switch (direction)
			{
				case AnimationDirection.Forward:
					// A reversed run that did not end keeps its current t instead of restarting.
					if (mHasEnded)
						mT = 0;
					mMultiplier = 1;
					break;

				case AnimationDirection.Backward:
					if (mHasEnded)
						mT = 1;
					mMultiplier = -1;
					break;
			}

			mDispatcher.Register(this);
			mHasEnded = false;
		}

		public void Stop()
		{
			if (!mHasEnded)
				InternalStop();
		}

		private void InternalStop()
		{
			// Forces the exact end value even if t stopped short, so the action always sees 0 or 1
			// last.
			mT = mDirection == AnimationDirection.Forward ? 1 : 0;
			mAction(mT);
			mDispatcher.Unregister(this);
			StartFollowUps(mDirection);
			mHasEnded = true;
			if (mStopCallback != null) 
				mStopCallback();
		}
	}
}
