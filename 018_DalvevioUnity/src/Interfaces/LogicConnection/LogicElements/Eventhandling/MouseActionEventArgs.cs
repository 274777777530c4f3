using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling
{
    /// <summary>
    /// A click, press or hover, with the screen position where it happened.
    /// </summary>
    public class MouseActionEventArgs : EventArgs
    {
        public Vector2D Position { get; private set; }

        public MouseActionEventArgs(Vector2D position)
        {
            Position = position;
        }
    }
}
