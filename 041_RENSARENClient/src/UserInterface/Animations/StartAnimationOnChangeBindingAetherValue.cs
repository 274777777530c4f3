/*
 * Starts an animation when an observed AetherValue changes to a value that passes the predicate.
 * The direction comes from a callback, or is forward by default. A VariableChangedContext, set as
 * the animation's Context, gets the new and previous values before the predicate runs, so chain
 * steps can read both. Initialize subscribes and Dispose unsubscribes.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class StartAnimationOnChangeBindingAetherValue : IBinding
	{
		private readonly IAnimationBinding mAnimation;
		private readonly IObservableValue<AetherValue> mValue;
		private readonly Predicate<AetherValue> mCondition;
		private readonly Func<AetherValue, AnimationDirection> mGetDirection;
		private AetherValue mOldValue;
		private VariableChangedContext<AetherValue> mContext;

		public StartAnimationOnChangeBindingAetherValue(IAnimationBinding animation, IObservableValue<AetherValue> value, Predicate<AetherValue> condition) 
			: this(animation, value, condition, v=>AnimationDirection.Forward)
		{
		}

		public StartAnimationOnChangeBindingAetherValue(IAnimationBinding animation, IObservableValue<AetherValue> value, Predicate<AetherValue> condition, Func<AetherValue, AnimationDirection> getDirection)
		{
			mGetDirection = getDirection;
			mAnimation = animation;
			mValue = value;
			mCondition = condition;

			// Seeds the previous value at construction, so the first change reports the value read
			// here as OldValue.
			mOldValue = value.Value;

			mContext = new VariableChangedContext<AetherValue>();
			mAnimation.Context = mContext;
		}

		public void Dispose()
		{
			mValue.ValueChanged -= OnValueChanged;
		}

		public void Initialize()
		{
			mValue.ValueChanged += OnValueChanged;
		}

		private void OnValueChanged(AetherValue value)
		{
			mContext.NewValue = value;
			mContext.OldValue = mOldValue;

			if (mCondition(value))
			{
				mAnimation.Start(mGetDirection(value));
			}

			// Recorded whether or not the animation started, so OldValue is always the value just
			// before this one.
			mOldValue = value;
		}
	}
}
