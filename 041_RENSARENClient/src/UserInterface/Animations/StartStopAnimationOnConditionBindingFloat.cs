/*
 * Starts an animation forward when a float's condition becomes true and stops it when the
 * condition becomes false. The last result is kept in between calls.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class StartStopAnimationOnConditionBindingFloat : IBinding
	{
		private readonly IAnimationBinding mAnimator;
		private readonly IObservableValue<float> mObservable;
		private readonly Predicate<float> mCondition;
		private bool mCurrentState;

		public StartStopAnimationOnConditionBindingFloat(IAnimationBinding animator, IObservableValue<float> observable, Predicate<float> condition)
		{
			mAnimator = animator;
			mObservable = observable;
			mCondition = condition;
		}

		public void Dispose()
		{
			mObservable.ValueChanged -= OnValueChanged;
		}

		private void OnValueChanged(float value)
		{
			var currentResult = mCondition(value);

			// Acts only when the result flips, and mCurrentState starts false, so a failing first
			// value does nothing. The values 5, 6, 0 under v > 3 give one Start, then one Stop.
			if (currentResult != mCurrentState)
			{
				if (currentResult)
					mAnimator.Start(AnimationDirection.Forward);
				else
					mAnimator.Stop();

				mCurrentState = currentResult;
			}
		}

		public void Initialize()
		{
			mObservable.ValueChanged += OnValueChanged;
		}
	}
}
