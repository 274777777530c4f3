/*
 * Event arguments carrying a two-component position on the ground plane, fixed at construction.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Utility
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
