/*
 * Lends a target delegate to an observable action slot: Initialize stores the target in the
 * source's Value and Dispose sets it to null, so the slot holds the target only while bound.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ActionBinding<T> : IBinding
    {
        private readonly IObservableAction<T> mSource;
        private readonly Action<T> mTarget;

        public ActionBinding(IObservableAction<T> source, Action<T> target)
        {
            mSource = source;
            mTarget = target;
        }

        public void Dispose()
        {
            mSource.Value = null;
        }

        public void Initialize()
        {
            mSource.Value = mTarget;
        }
    }
}
