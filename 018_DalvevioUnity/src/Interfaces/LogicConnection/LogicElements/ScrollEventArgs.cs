/*
 * Event data for a scroll, carrying the scroll bar's position and size as Vector2 values that are
 * set once in the constructor and read-only afterwards.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
    public class ScrollEventArgs : EventArgs
    {
        public Vector2 RelativeScrollBarPosition { get; private set; }
        public Vector2 RelativeScrollBarSize { get; private set; }

        public ScrollEventArgs(Vector2 relativeScrollBarPosition, Vector2 relativeScrollBarSize)
        {
            RelativeScrollBarPosition = relativeScrollBarPosition;
            RelativeScrollBarSize = relativeScrollBarSize;
        }
    }
}
