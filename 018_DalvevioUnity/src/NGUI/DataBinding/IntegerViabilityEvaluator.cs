/*
 * Watches an observable int and maps each value to a viable/unviable flag through a
 * caller-supplied predicate. It tells the observer only when that flag flips. It subscribes in the
 * constructor and stays subscribed until Dispose.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class IntegerViabilityEvaluator<TContained> : IViabilityEvaluator<TContained>
	{
		private readonly IViabilityObserver<TContained> mViabilityObserver;
		private readonly IObservableValue<int> mObservableViability;
		private readonly Func<int, bool> mEvaluator;

		public TContained Item { get; private set; }
		public bool IsViable { get; private set; }

		public IntegerViabilityEvaluator(TContained item, IViabilityObserver<TContained> viabilityObserver, IObservableValue<int> observableViability, Func<int, bool> evaluator)
		{
			Item = item;
			mViabilityObserver = viabilityObserver;
			mObservableViability = observableViability;
			mEvaluator = evaluator;
			mObservableViability.ValueChanged += UpdateViability;
			// IsViable starts false, so this first evaluation reports ItemBecameViable only if the
			// predicate returns true. A false result reports nothing. For example, with evaluator
			// n => n > 0, a start value of 3 notifies and 0 stays silent.
			UpdateViability(mObservableViability.Value);
		}

		private void UpdateViability(int viable)
		{
			var old = IsViable;
			IsViable = mEvaluator(viable);
			if (IsViable != old)
			{
				if (IsViable)
				{
					mViabilityObserver.ItemBecameViable(Item);
				}
				else
				{
					mViabilityObserver.ItemBecameUnviable(Item);
				}
			}
		}

		public void Dispose()
		{
			// Without this unsubscription the observable keeps a reference to this evaluator and
			// keeps notifying the observer.
			mObservableViability.ValueChanged -= UpdateViability;
		}
	}
}
