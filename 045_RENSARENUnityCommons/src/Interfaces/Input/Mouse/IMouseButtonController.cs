/*
 * Declares a controller for one mouse button that raises down, up and drag events, together with
 * the delegate types for those events.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;

namespace RENSAREN.UnityCommons.Interfaces.Input.Mouse
{
    /// <summary>
    /// Handle a single mouse button e.g. left button. <see cref="IMouseInputController"/> 
    /// </summary>
    public interface IMouseButtonController : IDisposable
    {
        event OnButtonDownEventHandler OnButtonDown;
        event OnButtonUpEventHandler OnButtonUp;
        event OnButtonDragEventHandler OnButtonDrag;

        /// <summary>
        /// Receives the time delta and an IInputUtility, which reports pressed and released buttons
        /// by index.
        /// </summary>
        void ProcessMouseClicks(float dT, IInputUtility utility);
    }

    /// <summary>
    /// Each delegate passes the controller itself first, so a shared handler can tell left, right
    /// and middle buttons apart.
    /// </summary>
    public delegate void OnButtonDownEventHandler(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs);

    public delegate void OnButtonUpEventHandler(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs);

    public delegate void OnButtonDragEventHandler(IMouseButtonController mouseButtonController,
        DragEventArgs eventArgs);
}
