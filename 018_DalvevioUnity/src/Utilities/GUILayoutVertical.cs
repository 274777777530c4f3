/*
 * Begins a vertical GUILayout group when constructed and ends it on Dispose, so a using block
 * pairs each Begin with exactly one End.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    public class GUILayoutVertical : IDisposable
    {
        public GUILayoutVertical()
        {
            GUILayout.BeginVertical();
        }

        public GUILayoutVertical(GUIStyle style, params GUILayoutOption[] layoutOptions)
        {
            GUILayout.BeginVertical(style, layoutOptions);
        }

        public void Dispose()
        {
            GUILayout.EndVertical();
        }
    }
}
