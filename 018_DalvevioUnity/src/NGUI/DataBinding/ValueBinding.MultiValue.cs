/*
 * Combines three or four observable values into a single setter call. Initialize subscribes to
 * each input and then pushes the current values once. Each change handler calls the setter with
 * the new value for its own input and the stored values of the others. Dispose removes the same
 * handlers.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    #region Value bindings

    /// <summary>
    /// Three-input form.
    /// </summary>
    public class MultiValueBinding<TInput1, TInput2, TInput3> : IBinding
    {
        private readonly IObservableValue<TInput1> mInput1;
        private readonly IObservableValue<TInput2> mInput2;
        private readonly IObservableValue<TInput3> mInput3;
        private readonly Action<TInput1, TInput2, TInput3> mSetter;

        public MultiValueBinding(Action<TInput1, TInput2, TInput3> setter, IObservableValue<TInput1> input1,
            IObservableValue<TInput2> input2, IObservableValue<TInput3> input3)
        {
            mSetter = setter;
            mInput1 = input1;
            mInput2 = input2;
            mInput3 = input3;
        }

        public void Dispose()
        {
            mInput1.ValueChanged -= OnValue1Changed;
            mInput2.ValueChanged -= OnValue2Changed;
            mInput3.ValueChanged -= OnValue3Changed;
        }

        public void Initialize()
        {
            mInput1.ValueChanged += OnValue1Changed;
            mInput2.ValueChanged += OnValue2Changed;
            mInput3.ValueChanged += OnValue3Changed;
            // Initial push, so the setter sees all three values without waiting for a change.
            mSetter(mInput1.Value, mInput2.Value, mInput3.Value);
        }

        private void OnValue1Changed(TInput1 value1)
        {
            // The changed input takes the value from the event and the others are read now: if
            // input2 holds 7 and input3 holds 2 and input1 changes to 1, the setter gets (1, 7,
            // 2).
            mSetter(value1, mInput2.Value, mInput3.Value);
        }

        private void OnValue2Changed(TInput2 value2)
        {
            mSetter(mInput1.Value, value2, mInput3.Value);
        }

        private void OnValue3Changed(TInput3 value3)
        {
            mSetter(mInput1.Value, mInput2.Value, value3);
        }
    }

    /// <summary>
    /// Four-input form; the handler layout is the same as in the three-input form.
    /// </summary>
    public class MultiValueBinding<TInput1, TInput2, TInput3, TInput4> : IBinding
    {
        private readonly IObservableValue<TInput1> mInput1;
        private readonly IObservableValue<TInput2> mInput2;
        private readonly IObservableValue<TInput3> mInput3;
        private readonly IObservableValue<TInput4> mInput4;
        private readonly Action<TInput1, TInput2, TInput3, TInput4> mSetter;

        public MultiValueBinding(Action<TInput1, TInput2, TInput3, TInput4> setter, IObservableValue<TInput1> input1,
            IObservableValue<TInput2> input2, IObservableValue<TInput3> input3, IObservableValue<TInput4> input4)
        {
            mSetter = setter;
            mInput1 = input1;
            mInput2 = input2;
            mInput3 = input3;
            mInput4 = input4;
        }

        public void Dispose()
        {
            mInput1.ValueChanged -= OnValue1Changed;
            mInput2.ValueChanged -= OnValue2Changed;
            mInput3.ValueChanged -= OnValue3Changed;
            mInput4.ValueChanged -= OnValue4Changed;
        }

        public void Initialize()
        {
            mInput1.ValueChanged += OnValue1Changed;
            mInput2.ValueChanged += OnValue2Changed;
            mInput3.ValueChanged += OnValue3Changed;
            mInput4.ValueChanged += OnValue4Changed;
            // Initial push of all four current values.
            mSetter(mInput1.Value, mInput2.Value, mInput3.Value, mInput4.Value);
        }

        private void OnValue1Changed(TInput1 value1)
        {
            mSetter(value1, mInput2.Value, mInput3.Value, mInput4.Value);
        }

        private void OnValue2Changed(TInput2 value2)
        {
            mSetter(mInput1.Value, value2, mInput3.Value, mInput4.Value);
        }

        private void OnValue3Changed(TInput3 value3)
        {
            mSetter(mInput1.Value, mInput2.Value, value3, mInput4.Value);
        }

        private void OnValue4Changed(TInput4 value4)
        {
            // With inputs 1 to 3 holding (a, b, c) and input 4 changing to d, the setter gets (a,
            // b, c, d).
            mSetter(mInput1.Value, mInput2.Value, mInput3.Value, value4);
        }
    }

    #endregion Value bindings
}
