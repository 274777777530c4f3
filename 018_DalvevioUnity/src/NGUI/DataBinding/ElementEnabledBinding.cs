/*
 * Reports an element's enabled state to a callback. The callback is pushed once on Initialize and
 * again on every OnEnabled event until Dispose.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ElementEnabledBinding : IBinding
    {
        private readonly ILogicElement mElement;
        private readonly ALogicElement.OnEnabledEventHandler mCallback;

        public ElementEnabledBinding(ILogicElement element, Action<bool> callback)
        {
            mElement = element;
            // The handler ignores its arguments and reads IsEnabled, which is why Initialize can
            // call it with two nulls to push the current state before subscribing.
            mCallback = (s, e) => callback(mElement.IsEnabled);
        }

        public void Dispose()
        {
            mElement.OnEnabled -= mCallback;
        }

        public void Initialize()
        {
            mCallback(null, null);
            mElement.OnEnabled += mCallback;
        }
    }
}
