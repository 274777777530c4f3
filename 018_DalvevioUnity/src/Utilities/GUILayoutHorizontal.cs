/*
 * Begins a horizontal GUILayout group when constructed and ends it on Dispose, so a using block
 * pairs each Begin with exactly one End.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Utilities
{
    public class GUILayoutHorizontal : IDisposable
    {
        public GUILayoutHorizontal()
        {
            GUILayout.BeginHorizontal();
        }

        public GUILayoutHorizontal(GUIStyle style, params GUILayoutOption[] layoutOptions)
        {
            GUILayout.BeginHorizontal(style, layoutOptions);
        }

        public void Dispose()
        {
            GUILayout.EndHorizontal();
        }
    }
}
