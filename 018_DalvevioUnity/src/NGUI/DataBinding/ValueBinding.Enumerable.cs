/*
 * Computes one output from many observable values and pushes it to a setter. Initialize subscribes
 * to every observable and pushes a first result. Any later change recomputes the result from all
 * current values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class EnumerableValueBinding<TInput, TOutput> : IBinding
    {
        private readonly Func<IEnumerable<TInput>, TOutput> mConverter;
        private readonly IEnumerable<IObservableValue<TInput>> mObservables;
        private readonly Action<TOutput> mSetter;

        public EnumerableValueBinding(IEnumerable<IObservableValue<TInput>> observables, Func<IEnumerable<TInput>, TOutput> converter,
            Action<TOutput> setter)
        {
            mObservables = observables;
            mConverter = converter;
            mSetter = setter;
        }

        public void Dispose()
        {
            foreach (var observable in mObservables)
            {
                observable.ValueChanged -= OnValueChanged;
            }
        }

        public void Initialize()
        {
            foreach (var observable in mObservables)
            {
                observable.ValueChanged += OnValueChanged;
            }

            // Pushes the initial value, so the target is set before any change arrives.
            mSetter(mConverter(mObservables.Select(o => o.Value)));
        }

        private void OnValueChanged(TInput value)
        {
            // The changed value passed in is not used; the converter gets every current value.
            // mObservables is enumerated again here and in Dispose, so it must yield the same
            // observables on each pass.
            mSetter(mConverter(mObservables.Select(o => o.Value)));
        }
    }
}
