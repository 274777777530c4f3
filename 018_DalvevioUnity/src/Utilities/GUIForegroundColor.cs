/*
 * Saves GUI.color, which tints both background and content, applies the given color and restores
 * the saved color on Dispose.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    public class GUIForegroundColor : IDisposable
    {
        private readonly Color mOldColor;

        public GUIForegroundColor(Color color)
        {
            mOldColor = GUI.color;
            GUI.color = color;
        }

        public void Dispose()
        {
            GUI.color = mOldColor;
        }
    }
}
