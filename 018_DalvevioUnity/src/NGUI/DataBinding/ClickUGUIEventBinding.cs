/*
 * Connects a plain Action to a uGUI Button's click event, adding the listener on Initialize and
 * removing it on Dispose.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ClickUGUIEventBinding : IBinding
    {
        private readonly UnityAction mAction;
        private readonly Button mElement;

        public ClickUGUIEventBinding(Button element, Action action)
        {
            mElement = element;
            // One wrapper is built here and kept, so Dispose removes the same delegate instance
            // that Initialize added; a fresh lambda at either call would not match.
            mAction = () => action();
        }

        public void Dispose()
        {
            mElement.onClick.RemoveListener(mAction);
        }

        public void Initialize()
        {
            mElement.onClick.AddListener(mAction);
        }
    }
}
