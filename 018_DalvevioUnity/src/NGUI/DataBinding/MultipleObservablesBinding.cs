/*
 * Feeds the current values of two or three observables to a single setter. Initialize subscribes
 * one handler per observable and calls the setter once with all current values. Each handler takes
 * the changed value from its event argument and reads the others from their Value properties.
 * Dispose removes the handlers.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class MultipleObservablesBinding<T1, T2> : IBinding
    {
        private readonly IObservableValue<T1> mObservable1;
        private readonly IObservableValue<T2> mObservable2;
        private readonly Action<T1, T2> mSetter;

        public MultipleObservablesBinding(IObservableValue<T1> observable1, IObservableValue<T2> observable2, Action<T1, T2> setter)
        {
            mObservable1 = observable1;
            mObservable2 = observable2;
            mSetter = setter;
        }
        public void Dispose()
        {
            mObservable1.ValueChanged -= OnValue1Changed;
            mObservable2.ValueChanged -= OnValue2Changed;
        }
        private void OnValue1Changed(T1 value)
        {
            // The new first value comes from the event argument; the second is read from its
            // observable at call time.
            mSetter(value, mObservable2.Value);
        }
        private void OnValue2Changed(T2 value)
        {
            mSetter(mObservable1.Value, value);
        }
        public void Initialize()
        {
            mObservable1.ValueChanged += OnValue1Changed;
            mObservable2.ValueChanged += OnValue2Changed;
            // The setter runs once with the values as they stand. After that, every change on
            // either observable calls it again with both values.
            mSetter(mObservable1.Value, mObservable2.Value);
        }
    }


    /// <summary>
    /// Same scheme for three values: a change to any one observable calls the setter with all
    /// three.
    /// </summary>
    public class MultipleObservablesBinding<T1, T2, T3> : IBinding
    {
        private readonly IObservableValue<T1> mObservable1;
        private readonly IObservableValue<T2> mObservable2;
        private readonly IObservableValue<T3> mObservable3;
        private readonly Action<T1, T2, T3> mSetter;

        public MultipleObservablesBinding(IObservableValue<T1> observable1, IObservableValue<T2> observable2, IObservableValue<T3> observable3, Action<T1, T2, T3> setter)
        {
            mObservable1 = observable1;
            mObservable2 = observable2;
            mObservable3 = observable3;
            mSetter = setter;
        }
        public void Dispose()
        {
            mObservable1.ValueChanged -= OnValue1Changed;
            mObservable2.ValueChanged -= OnValue2Changed;
            mObservable3.ValueChanged -= OnValue3Changed;
        }
        private void OnValue1Changed(T1 value)
        {
            mSetter(value, mObservable2.Value, mObservable3.Value);
        }
        private void OnValue2Changed(T2 value)
        {
            mSetter(mObservable1.Value, value, mObservable3.Value);
        }
        private void OnValue3Changed(T3 value)
        {
            mSetter(mObservable1.Value, mObservable2.Value, value);
        }
        public void Initialize()
        {
            mObservable1.ValueChanged += OnValue1Changed;
            mObservable2.ValueChanged += OnValue2Changed;
            mObservable3.ValueChanged += OnValue3Changed;
            mSetter(mObservable1.Value, mObservable2.Value, mObservable3.Value);
        }
    }
}
