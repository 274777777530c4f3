/*
 * Tracks whether one item is viable by combining several boolean observables, and tells an
 * observer when that state flips. It subscribes to each observable, computes the state once in the
 * constructor and recomputes it on every change. Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class MultipleViabilityEvaluator<TContained> : IViabilityEvaluator<TContained>
    {
        private readonly IViabilityObserver<TContained> mViabilityObserver;
        private readonly List<IObservableValue<bool>> mObservableViabilities;

        private readonly Func<IEnumerable<bool>, bool> mEvaluator;

        public TContained Item { get; private set; }
        public bool IsViable { get; private set; }

        public MultipleViabilityEvaluator(TContained item, IViabilityObserver<TContained> viabilityObserver, IEnumerable<IObservableValue<bool>> observableViabilities, Func<IEnumerable<bool>, bool> evaluator)
        {
            Item = item;
            mViabilityObserver = viabilityObserver;
            mObservableViabilities = observableViabilities.ToList();
            mEvaluator = evaluator;
            mObservableViabilities.Apply(v => v.ValueChanged += UpdateViabilities);
            UpdateViabilities();
        }

        /// <summary>
        /// The bool parameter only lets the method serve as a ValueChanged handler. Its value is
        /// ignored and every observable is re-read.
        /// </summary>
        private void UpdateViabilities(bool viable = false)
        {
            var viablePrevious = IsViable;
            IsViable = mEvaluator(mObservableViabilities.Select(v => v.Value));

            // Only transitions notify the observer. IsViable starts false, so an item viable at
            // construction is reported through ItemBecameViable from inside the constructor. An
            // item that is not viable stays silent until it turns viable.
            if(viablePrevious == IsViable) {
                return;
            }

            if (IsViable)
            {
                mViabilityObserver.ItemBecameViable(Item);
            }
            else
            {
                mViabilityObserver.ItemBecameUnviable(Item);
            }
        }

        public void Dispose()
        {
            mObservableViabilities.Apply(v => v.ValueChanged -= UpdateViabilities);
        }
    }
}
