/*
 * Forwards a Toggle's onValueChanged to a System.Action<bool> between Initialize and Dispose.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ToggleUGUIEventBinding : IBinding
    {
        private readonly UnityEngine.Events.UnityAction<bool> mAction;

        private readonly Toggle mElement;
        
        public ToggleUGUIEventBinding(
            Toggle element,
            System.Action<bool> action)
        {
            mElement = element;
            // Storing a single wrapper delegate lets Dispose remove the same instance that
            // Initialize added.
            mAction = delegate(bool value) { action(value); };
        }
        
        public void Dispose()
        {
            mElement.onValueChanged.RemoveListener(mAction);
        }

        public void Initialize()
        {
            mElement.onValueChanged.AddListener(mAction);
        }
    }
}
