/*
 * Starts an animation when an observed bool changes to a value that passes the predicate, forward
 * by default or in a direction from a callback. The context given to the animation gets the new
 * and previous values before the predicate runs. The triggerImmediate overload can also replay the
 * current value in Initialize.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class StartAnimationOnChangeBindingBool : IBinding
	{
		private readonly bool mTriggerImmediate;
		private readonly IAnimationBinding mAnimation;
		private readonly IObservableValue<bool> mValue;
		private readonly Predicate<bool> mCondition;
		private readonly Func<bool, AnimationDirection> mGetDirection;
		private readonly VariableChangedContext<bool> mContext;
		/// <summary>
		/// Not seeded from the observable, so the first reported OldValue is false.
		/// </summary>
		private bool mOldValue;

		public StartAnimationOnChangeBindingBool(IAnimationBinding animation, IObservableValue<bool> value, Predicate<bool> condition, bool triggerImmediate) 
			: this(animation, value, condition, v=>AnimationDirection.Forward)
		{
			// Set after the chained constructor runs; the four-argument constructor leaves it
			// false, so only this overload can fire in Initialize.
			mTriggerImmediate = triggerImmediate;
		}

		public StartAnimationOnChangeBindingBool(IAnimationBinding animation, IObservableValue<bool> value, Predicate<bool> condition, Func<bool, AnimationDirection> getDirection)
		{
			mGetDirection = getDirection;
			mAnimation = animation;
			mValue = value;
			mContext = new VariableChangedContext<bool>();
			mCondition = condition;
			mAnimation.Context = mContext;
		}

		public void Dispose()
		{
			mValue.ValueChanged -= OnValueChanged;
		}

		public void Initialize()
		{
			mValue.ValueChanged += OnValueChanged;

			// Replays the current value once: a value already true with condition v => v starts
			// the animation without waiting for a change.
			if (mTriggerImmediate)
				OnValueChanged(mValue.Value);
		}

		private void OnValueChanged(bool value)
		{
			mContext.NewValue = value;
			mContext.OldValue = mOldValue;

			if (mCondition(value))
			{
				mAnimation.Start(mGetDirection(value));
			}

			mOldValue = value;
		}
	}
}
