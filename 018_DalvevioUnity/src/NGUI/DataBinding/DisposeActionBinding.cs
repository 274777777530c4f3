/*
 * Runs a callback whenever the binding is disposed; Initialize is empty, so nothing happens on
 * setup.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class DisposeActionBinding : IBinding
    {
        private readonly Action mOnDisposeCallback;

        public DisposeActionBinding(Action onDisposeCallback)
        {
            mOnDisposeCallback = onDisposeCallback;
        }

        public void Dispose()
        {
            mOnDisposeCallback();
        }

        public void Initialize()
        {
        }
    }
}
