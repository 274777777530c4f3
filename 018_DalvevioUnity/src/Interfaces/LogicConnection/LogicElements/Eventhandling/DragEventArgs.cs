using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling
{
    /// <summary>
    /// One step of a drag: how far it moved since the last step, and the time that step took.
    /// </summary>
    public class DragEventArgs : EventArgs
    {
        /// <summary>
        /// The deltas a snap request carries: a step to the right turns clockwise, one to the left
        /// counter-clockwise (a zero delta asks for the nearest angle).
        /// </summary>
        public static readonly Vector2D Clockwise = Vector2D.Right;
        public static readonly Vector2D CounterClockwise = Vector2D.Left;

        public Vector2D Delta { get; private set; }
        public float DeltaTime { get; private set; }

        public DragEventArgs(Vector2D delta, float deltaTime)
        {
            Delta = delta;
            DeltaTime = deltaTime;
        }
    }
}
