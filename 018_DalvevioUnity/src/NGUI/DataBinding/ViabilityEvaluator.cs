/*
 * Watches an observable bool and passes each value through a caller-supplied function, such as v
 * => !v to invert it. It notifies the observer only when the resulting viability flips, and
 * subscribes at construction until Dispose.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class ViabilityEvaluator<TContained> : IViabilityEvaluator<TContained>
	{
		private readonly IViabilityObserver<TContained> mViabilityObserver;
		private readonly IObservableValue<bool> mObservableViability;
		private readonly Func<bool, bool> mEvaluator;

		public TContained Item { get; private set; }
		public bool IsViable { get; private set; }

		public ViabilityEvaluator(TContained item, IViabilityObserver<TContained> viabilityObserver, IObservableValue<bool> observableViability, Func<bool, bool> evaluator)
		{
			Item = item;
			mViabilityObserver = viabilityObserver;
			mObservableViability = observableViability;
			mEvaluator = evaluator;
			mObservableViability.ValueChanged += UpdateViability;
			// IsViable starts false, so this initial evaluation notifies ItemBecameViable only
			// when it yields true. A false result stays silent.
			UpdateViability(mObservableViability.Value);
		}

		private void UpdateViability(bool viable)
		{
			var old = IsViable;
			IsViable = mEvaluator(viable);
			// An unchanged result produces no notification, so repeated values never notify the
			// observer twice.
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
			mObservableViability.ValueChanged -= UpdateViability;
		}
	}
}
