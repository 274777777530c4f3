/*
 * Blends a look-at pose linearly toward queued targets and reports completion through a callback
 * for each target. SetTarget only queues a target. The next Update drains the queue in order: it
 * folds the progress made so far into the base state, derives a per-second rate toward the new
 * target and restarts the clock. It then passes the interpolated pose to the utilities' LookAt.
 */
namespace RENSAREN.UnityCommons.Animation.BodyPart
{
		using System;
		using System.Collections.Generic;
		using UnityCommons.Interfaces.Animation;
		using UnityCommons.Interfaces.Visualization.Animation;
		using UnityEngine;

		public class BodyAnimationTransition : IBodyAnimationTransition
		{
			private BodyTransitionInfo mCurrentState, mDeltaState;

			private float mDuration;

			private float mCurrentTime;
			private Action mCurrentCallback;

			private readonly Queue<TargetConfiguration> mNewTargets;

			public BodyAnimationTransition ()
			{
				mCurrentState = mDeltaState = new BodyTransitionInfo (Vector3.zero, 0, 0);
				mNewTargets = new Queue<TargetConfiguration> ();
			}

			private bool HasAnimationFinished ()
			{
				return mCurrentTime >= mDuration;
			}

			public void Update (IAnimationUtilities utilities, float t)
			{
				ProcessQueue ();
				mCurrentTime += t;
				// Progress is clamped at the duration. Example: from weight 0 toward BodyWeight 1
				// over 2 s the rate is 0.5 per second, so after 1 s the weight is 0.5, and after 3
				// s it stays at 1.
				utilities.LookAt (mCurrentState + mDeltaState*Mathf.Min (mDuration, mCurrentTime));
				if (!HasAnimationFinished () || mCurrentCallback == null)
					return;
				mCurrentCallback ();
				mCurrentCallback = null;
			}

			private void ProcessQueue ()
			{
				while (mNewTargets.Count > 0) {
					var newTarget = mNewTargets.Dequeue ();
					UpdateTarget (newTarget.BodyTransitionInfo, newTarget.Duration, newTarget.Callback);
				}
			}

			private void UpdateTarget (BodyTransitionInfo targetState, float duration, Action newCallback)
			{
				mCurrentState += mDeltaState*Mathf.Min (mDuration, mCurrentTime);
				// Per-second rate; a duration of zero snaps straight to the target.
				if (duration == 0f) {
					mCurrentState = targetState;
					mDeltaState = new BodyTransitionInfo (Vector3.zero, 0, 0);
				} else
					mDeltaState = (targetState - mCurrentState)*(1f/duration);
				mDuration = duration;
				// A target that is replaced before it finishes still gets its callback here, so
				// when several targets arrive in one frame, all but the last are called back at
				// once.
				if (mCurrentCallback != null)
					mCurrentCallback ();
				mCurrentCallback = newCallback;
				mCurrentTime = 0;
			}

			public void SetTarget (TargetConfiguration target)
			{
				mNewTargets.Enqueue (target);
			}
		}
}
