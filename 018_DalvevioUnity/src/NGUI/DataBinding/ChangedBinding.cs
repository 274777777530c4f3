/*
 * Forwards each later change of an observable value to an action: Initialize subscribes the action
 * to ValueChanged and Dispose removes it, with no call made for the current value.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ChangedBinding<T> : IBinding
    {
        private readonly IObservableValue<T> mObservable;
        private readonly Action<T> mAction;

        public ChangedBinding(IObservableValue<T> observable, Action<T> action)
        {
            mObservable = observable;
            mAction = action;
        }

        public void Initialize()
        {
            mObservable.ValueChanged += mAction;
        }

        public void Dispose()
        {
            mObservable.ValueChanged -= mAction;
        }
    }
}
