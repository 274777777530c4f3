/*
 * Combines several observable values of one type into a single output and pushes it to a setter.
 * Initialize subscribes to every observable and sets the initial output. Any later change
 * recomputes the output from all current values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class MultiValueBinding<TInput, TOutput> : IBinding
    {
        private readonly IObservableValue<TInput>[] mObservables;
        private readonly Func<IEnumerable<TInput>, TOutput> mConverter;
        private readonly Action<TOutput> mSetter;

        public MultiValueBinding(IObservableValue<TInput>[] observables, Func<IEnumerable<TInput>, TOutput> converter, Action<TOutput> setter)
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

            mSetter(mConverter(mObservables.Select(o => o.Value)));
        }

        private void OnValueChanged(TInput value)
        {
            // The changed value from the event is ignored and every value is re-read. For example,
            // with a summing converter over values 2 and 3 the setter gets 5; after the second
            // becomes 4 it gets 6.
            mSetter(mConverter(mObservables.Select(o => o.Value)));
        }
    }
}
