/*
 * Raises drag start, end and move events with plain EventArgs, and exposes the current
 * ground-plane point.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Utility
{
    public interface IDragController
    {
        event EventHandler<EventArgs> OnDragStart;
        event EventHandler<EventArgs> OnDragEnd;
        event EventHandler<EventArgs> OnDragTo;
        Vector2D CurrentGroundPlanePoint { get; }
    }
}
