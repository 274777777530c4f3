/*
 * Runs an action each time a predicate on an observed value turns from false to true. Initialize
 * subscribes to the value's changes and Dispose unsubscribes; the last predicate result is kept
 * between calls.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations
{
	public class ConditionSatisfiedBinding<T> : IBinding
	{
		private readonly IObservableValue<T> mObservable;
		private readonly Predicate<T> mCondition;
		private readonly Action<T> mAction;
		private bool mLastResult;

		public ConditionSatisfiedBinding(IObservableValue<T> observable, Predicate<T> condition, Action<T> action)
		{
			mObservable = observable;
			mCondition = condition;
			mAction = action;
		}

		public void Dispose()
		{
			mObservable.ValueChanged -= OnValueChanged;
		}

		private void OnValueChanged(T value)
		{
			var currentResult = mCondition(value);
			// Fires only on a false-to-true edge, and mLastResult starts false: under x > 3, the
			// values 5 then 7 fire once (on 5) and not on 7.
			if (currentResult && currentResult != mLastResult)
			{
				mAction(value);
			}

			mLastResult = currentResult;
		}

		public void Initialize()
		{
			mObservable.ValueChanged += OnValueChanged;
		}
	}
}
