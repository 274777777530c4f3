/*
 * Saves GUI.enabled, sets the given value and restores the saved value on Dispose. Scopes must be
 * disposed in reverse order.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    public class UnityGUIState : IDisposable
    {
        private readonly bool mOldValue;

        public UnityGUIState(bool value)
        {
            mOldValue = GUI.enabled;
            GUI.enabled = value;
        }

        public void Dispose()
        {
            GUI.enabled = mOldValue;
        }
    }
}
