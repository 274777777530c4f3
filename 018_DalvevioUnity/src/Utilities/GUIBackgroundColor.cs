/*
 * Saves GUI.backgroundColor, applies the given color and restores the saved color on Dispose, so a
 * using block limits the change to its body.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    public class GUIBackgroundColor : IDisposable
    {
        private readonly Color mOldColor;

        public GUIBackgroundColor(Color color)
        {
            mOldColor = GUI.backgroundColor;
            GUI.backgroundColor = color;
        }

        public void Dispose()
        {
            GUI.backgroundColor = mOldColor;
        }
    }
}
