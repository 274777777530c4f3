/*
 * Combines two observables through a converter into one setter. Initialize subscribes to both
 * inputs and then pushes the combined current values. Each change handler uses the new value it
 * receives together with the other input's current Value.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class DualValueBinding<TInput1, TInput2, TOutput> : IBinding
    {
        private readonly Func<TInput1, TInput2, TOutput> mConverter;
        private readonly Action<TOutput> mSetter;
        private readonly IObservableValue<TInput1> mInput1;
        private readonly IObservableValue<TInput2> mInput2;

        public DualValueBinding(Func<TInput1, TInput2, TOutput> converter, Action<TOutput> setter, IObservableValue<TInput1> input1, IObservableValue<TInput2> input2)
        {
            mConverter = converter;
            mSetter = setter;
            mInput1 = input1;
            mInput2 = input2;
        }

        public void Dispose()
        {
            mInput1.ValueChanged -= OnValue1Changed;
            mInput2.ValueChanged -= OnValue2Changed;
        }

        public void Initialize()
        {
            mInput1.ValueChanged += OnValue1Changed;
            mInput2.ValueChanged += OnValue2Changed;

            // With a sum converter, input1 = 2 and input2 = 3 set 5 here; if input2 then changes
            // to 4, OnValue2Changed sets 2 + 4 = 6.
            mSetter(mConverter(mInput1.Value, mInput2.Value));
        }

        private void OnValue2Changed(TInput2 value2)
        {
            mSetter(mConverter(mInput1.Value, value2));
        }

        private void OnValue1Changed(TInput1 value1)
        {
            mSetter(mConverter(value1, mInput2.Value));
        }

    }
}
