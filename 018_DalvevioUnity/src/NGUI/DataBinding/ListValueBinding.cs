/*
 * Forwards each index-value change from an observable list value to a setter. It subscribes in the
 * constructor, not in Initialize, so events arrive as soon as the binding is built and stop on
 * Dispose; no initial value is pushed.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ListValueBinding<TCollection, TKey, TValue> : IBinding, IDisposable
    {
        private readonly IObservableListValue<TCollection, TKey, TValue> mObservable;
        private readonly Action<TKey, TValue> mSetter;

        public ListValueBinding(IObservableListValue<TCollection, TKey, TValue> observable, Action<TKey, TValue> setter)
        {
            mObservable = observable;
            mSetter = setter;

            // Subscribed here rather than in Initialize, which stays empty.
            mObservable.IndexValueChanged += OnIndexValueChanged;
        }

        public void Dispose()
        {
            mObservable.IndexValueChanged -= OnIndexValueChanged;
        }

        public void Initialize()
        {
        }

        private void OnIndexValueChanged(TKey index, TValue value)
        {
            mSetter(index, value);
        }
    }
}
