/*
 * Creates MultipleViabilityEvaluator instances that judge an item from several boolean observables
 * taken from that item. WithAllCondition and WithAnyCondition replace the combining function and
 * return the same factory for chaining.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class MultiViabilityEvaluationFactory<TObserved> : IViabilityEvaluationFactory<TObserved>
    {
        private readonly Func<TObserved, IEnumerable<IObservableValue<bool>>> mViabilityExtractor;
        /// <summary>
        /// Not readonly because the With methods overwrite it. The one-argument constructor leaves
        /// it null until one of them is called, and a change affects only evaluators created
        /// afterwards.
        /// </summary>
        private Func<IEnumerable<bool>, bool> mEvaluator;

        public MultiViabilityEvaluationFactory(Func<TObserved, IEnumerable<IObservableValue<bool>>> viabilityExtractor, Func<IEnumerable<bool>, bool> evaluator)
        {
            mViabilityExtractor = viabilityExtractor;
            mEvaluator = evaluator;
        }

        public MultiViabilityEvaluationFactory(Func<TObserved, IEnumerable<IObservableValue<bool>>> viabilityExtractor)
        {
            mViabilityExtractor = viabilityExtractor;
        }

        public IViabilityEvaluationFactory<TObserved> WithAllCondition()
        {
            // For no observables, All yields true and Any yields false. For [true, false], All
            // gives false and Any gives true.
            mEvaluator = l => l.All(v => v);
            return this;
        }
        public IViabilityEvaluationFactory<TObserved> WithAnyCondition()
        {
            mEvaluator = l => l.Any(v => v);
            return this;
        }

        public IViabilityEvaluator<TObserved> CreateViabilityEvaluator(TObserved item, IViabilityObserver<TObserved> observer)
        {
            return new MultipleViabilityEvaluator<TObserved>(item, observer, mViabilityExtractor(item), mEvaluator);
        }
    }
}
