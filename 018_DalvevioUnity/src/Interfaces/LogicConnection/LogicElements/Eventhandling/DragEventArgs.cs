using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling
{
    /// <summary>
    /// One step of a drag: how far it moved since the last step, and the time that step took.
    /// </summary>
    public class DragEventArgs : EventArgs
    {
        public Vector2D Delta { get; private set; }
        public float DeltaTime { get; private set; }

        public DragEventArgs(Vector2D delta, float deltaTime)
        {
            Delta = delta;
            DeltaTime = deltaTime;
        }
    }
}
