/*
 * Creates a ViabilityEvaluator per item. It pulls the item's observable bool through the extractor
 * and binds the evaluator function to that item.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class ViabilityEvaluationFactory<TObserved> : IViabilityEvaluationFactory<TObserved>
	{
		private readonly Func<TObserved, IObservableValue<bool>> mViabilityExtractor;
		private readonly Func<TObserved, bool, bool> mEvaluator;

		public ViabilityEvaluationFactory(Func<TObserved, IObservableValue<bool>> viabilityExtractor)
		{
			mViabilityExtractor = viabilityExtractor;
			// With no evaluator, the observed bool is used as-is.
			mEvaluator = (o, v) => v;
		}

		public ViabilityEvaluationFactory(Func<TObserved, IObservableValue<bool>> viabilityExtractor, Func<bool, bool> evaluator)
		{
			mViabilityExtractor = viabilityExtractor;
			mEvaluator = (o, v) => evaluator(v);
		}

		public ViabilityEvaluationFactory(Func<TObserved, IObservableValue<bool>> viabilityExtractor, Func<TObserved, bool, bool> evaluator)
		{
			mViabilityExtractor = viabilityExtractor;
			mEvaluator = evaluator;
		}

		public IViabilityEvaluator<TObserved> CreateViabilityEvaluator(TObserved item, IViabilityObserver<TObserved> observer)
		{
			// The evaluator subscribes and evaluates in its constructor, so the observer may
			// already be told the item became viable before this returns.
			return new ViabilityEvaluator<TObserved>(item, observer, mViabilityExtractor(item), v => mEvaluator(item, v));
		}
	}
}
