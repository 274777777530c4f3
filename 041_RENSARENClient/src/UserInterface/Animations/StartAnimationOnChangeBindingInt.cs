/*
 * Starts an animation when an observed int changes to a value that passes the predicate, forward
 * by default or in a direction from a callback. A VariableChangedContext, set as the animation's
 * Context, gets the new and previous values before the predicate runs. Initialize subscribes and
 * Dispose unsubscribes.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class StartAnimationOnChangeBindingInt : IBinding
	{
		private readonly IAnimationBinding mAnimation;
		private readonly IObservableValue<int> mObservable;
		private readonly Predicate<int> mCondition;
		private readonly Func<int, AnimationDirection> mGetDirection;
		private int mOldValue;
		private readonly VariableChangedContext<int> mContext;

		public StartAnimationOnChangeBindingInt(IAnimationBinding animation, IObservableValue<int> observable, Predicate<int> condition)
			: this(animation, observable, condition, v=>AnimationDirection.Forward)
		{
		}

		public StartAnimationOnChangeBindingInt(IAnimationBinding animation, IObservableValue<int> observable, Predicate<int> condition, Func<int, AnimationDirection> getDirection)
		{
			mGetDirection = getDirection;
			mAnimation = animation;
			mObservable = observable;
			mCondition = condition;
			// The seed comes from the value at construction: built at 3 and then changed to 5, the
			// context reports OldValue 3, NewValue 5.
			mOldValue = observable.Value;
			mContext = new VariableChangedContext<int>();
			mAnimation.Context = mContext;
		}

		public void Dispose()
		{
			mObservable.ValueChanged -= OnValueChanged;
		}

		public void Initialize()
		{
			mObservable.ValueChanged += OnValueChanged;
		}

		private void OnValueChanged(int value)
		{
			mContext.NewValue = value;
			mContext.OldValue = mOldValue;

			if (mCondition(value))
			{
				mAnimation.Start(mGetDirection(value));
			}

			// Updated even when the predicate fails, so the next change always sees its true
			// predecessor.
			mOldValue = value;
		}
	}
}
