/*
 * Pushes converter(value) into a setter for one observable. The constructor already subscribes to
 * ValueChanged, so every change until Dispose is converted and set whether or not Initialize has
 * run. Initialize adds one push of the current Value.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ConvertedValueBinding<TInput, TOutput> : IBinding
    {
        private readonly IObservableValue<TInput> mObservable;
        private readonly Func<TInput, TOutput> mConverter;
        private readonly Action<TOutput> mSetter;

        public ConvertedValueBinding(IObservableValue<TInput> observable, Func<TInput, TOutput> converter, Action<TOutput> setter)
        {
            mObservable = observable;
            mConverter = converter;
            mSetter = setter;
            mObservable.ValueChanged += OnValueChanged;
        }

        private void OnValueChanged(TInput value)
        {
            mSetter(mConverter(value));
        }

        public void Dispose()
        {
            mObservable.ValueChanged -= OnValueChanged;
        }

        public void Initialize()
        {
            mSetter(mConverter(mObservable.Value));
        }
    }
}
