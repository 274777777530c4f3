/*
 * Event data carrying a 2D ground-plane position, fixed at construction.
 */
using System;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Input.Utility
{
    public class GroundPlaneEventArgs : EventArgs
    {
        public Vector2D Position { get; private set; }

        public GroundPlaneEventArgs(Vector2D position)
        {
            Position = position;
        }
    }
}
