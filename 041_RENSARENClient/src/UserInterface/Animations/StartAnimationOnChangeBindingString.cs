/*
 * Starts an animation when an observed string changes to a value that passes the predicate,
 * forward by default or in a direction from a callback. It sets no context. Initialize subscribes
 * and Dispose unsubscribes.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class StartAnimationOnChangeBindingString : IBinding
	{
		private readonly IAnimationBinding mAnimation;
		private readonly IObservableValue<string> mValue;
		private readonly Predicate<string> mCondition;
		private readonly Func<string, AnimationDirection> mGetDirection;

		public StartAnimationOnChangeBindingString(IAnimationBinding animation, IObservableValue<string> value, Predicate<string> condition) 
			: this(animation, value, condition, v=>AnimationDirection.Forward)
		{
		}

		public StartAnimationOnChangeBindingString(IAnimationBinding animation, IObservableValue<string> value, Predicate<string> condition, Func<string, AnimationDirection> getDirection)
		{
			mGetDirection = getDirection;
			mAnimation = animation;
			mValue = value;
			mCondition = condition;
		}

		public void Dispose()
		{
			mValue.ValueChanged -= OnValueChanged;
		}

		public void Initialize()
		{
			mValue.ValueChanged += OnValueChanged;
		}

		private void OnValueChanged(string value)
		{
			// The predicate gets the raw string; each passing change starts the animation again.
			if (mCondition(value)) mAnimation.Start(mGetDirection(value));
		}
	}
}
