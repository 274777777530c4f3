/*
 * Saves GUI.enabled, applies the given state and restores the saved state on Dispose. Nested
 * scopes unwind in reverse order.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    public class GUIEnabledScope : IDisposable
    {
        private readonly bool mOldState;

        public GUIEnabledScope(bool state)
        {
            mOldState = GUI.enabled;
            GUI.enabled = state;
        }

        public void Dispose()
        {
            GUI.enabled = mOldState;
        }
    }
}
