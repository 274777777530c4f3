/*
 * Moves one float from the value read at start to a fixed target over a duration by linear
 * interpolation with clamped progress, and runs an optional callback when done; subclasses say how
 * the value is read and written.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation.Changes
{
	public abstract class ATweenedValue : IUnityCharacterControllerChange
	{
		private readonly float mDuration;

		private readonly float mTo;

		protected AnUnityEntityController CharacterController;

		private float mFrom;

		private Action mOnFinished;

		private float mT;

		protected ATweenedValue(float to, float duration)
		{
			mTo = to;
			mDuration = duration;
		}

		protected abstract float GetInitialValue();

		protected abstract void SetValue(float value);

		public bool Start(AnUnityEntityController characterController, Action onFinished = null)
		{
			mOnFinished = onFinished;
			CharacterController = characterController;

			mFrom = GetInitialValue();
			mT = 0f;

			// With zero or negative duration the target is set at once and true is returned,
			// meaning finished.
			if(mDuration <= 0f)
			{
				SetValue(mTo);

				mOnFinished?.Invoke();
			}

			return mDuration <= 0f;
		}

		public bool Update(float deltaTime)
		{
			mT += deltaTime;
			SetValue(Mathf.Lerp(mFrom, mTo, Mathf.Clamp01(mT / mDuration)));

			// True once elapsed time reaches the duration, and the callback runs on every such
			// call; e.g. duration 0.5 with steps 0.3 and 0.3 gives progress 0.6, then 1.0 after
			// clamping.
			bool block = mT >= mDuration;
			if(block)
			{
				mOnFinished?.Invoke();
			}

			return block;
		}
	}
}
