/*
 * Starts an animation when an observed float changes to a value that passes the predicate, forward
 * by default or in a direction from a callback. It sets no context on the animation. Initialize
 * subscribes to the value and Dispose unsubscribes.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class StartAnimationOnChangeBindingFloat : IBinding
	{
		private readonly IAnimationBinding mAnimation;
		private readonly IObservableValue<float> mValue;
		private readonly Predicate<float> mCondition;
		private readonly Func<float, AnimationDirection> mGetDirection;

		public StartAnimationOnChangeBindingFloat(IAnimationBinding animation, IObservableValue<float> value, Predicate<float> condition) 
			: this(animation, value, condition, v=>AnimationDirection.Forward)
		{
		}

		public StartAnimationOnChangeBindingFloat(IAnimationBinding animation, IObservableValue<float> value, Predicate<float> condition, Func<float, AnimationDirection> getDirection)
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

		private void OnValueChanged(float value)
		{
			// Fires on every passing change, not just on edges: the values 2 then 3 under v > 1
			// start the animation twice.
			if (mCondition(value)) mAnimation.Start(mGetDirection(value));
		}
	}
}
