/*
 * Exposes named input events for camera rotate, zoom, snap, drag and move, for cell dragging, and
 * for a default action.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace RENSAREN.UnityCommons.Interfaces.Input
{
    public interface IInputMapping
    {
        /// <summary>
        /// Rotate, zoom, snap, drag, move and cell drag events carry DragEventArgs, while start,
        /// end and default action events carry MouseActionEventArgs.
        /// </summary>
        event EventHandler<DragEventArgs> OnCameraRotate;
        event EventHandler<DragEventArgs> OnCameraZoom;
        event EventHandler<DragEventArgs> OnCameraSnap;

        event EventHandler<MouseActionEventArgs> OnDefaultAction;
        event EventHandler<MouseActionEventArgs> OnCameraDragEnd;
        event EventHandler<MouseActionEventArgs> OnCameraDragStart;
        event EventHandler<DragEventArgs> OnCameraDrag;
        event EventHandler<DragEventArgs> OnCameraMove;
        event EventHandler<DragEventArgs> OnCellDrag;
        event EventHandler<MouseActionEventArgs> OnCellDragStart;
        event EventHandler<MouseActionEventArgs> OnCellDragEnd;
    }
}
