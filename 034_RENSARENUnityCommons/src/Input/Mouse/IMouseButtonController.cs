/*
 * One mouse button, identified by ButtonId, that raises down, up and drag events.
 * ProcessMouseClicks polls it with the frame delta and a wrapper around Unity input queries. Every
 * handler receives the controller itself as its first argument.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Input.Utility;
using System;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public interface IMouseButtonController : IDisposable
    {
        event OnButtonDownEventHandler OnButtonDown;

        event OnButtonUpEventHandler OnButtonUp;

        event OnButtonDragEventHandler OnButtonDrag;

        void ProcessMouseClicks(float dT, IInputUnityFunctionWrapper unityFunctionWrapper);

        int ButtonId { get; }
    }

    /// <summary>
    /// Down and up handlers get MouseActionEventArgs, while the drag handler gets DragEventArgs.
    /// </summary>
    public delegate void OnButtonDownEventHandler(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs);

    public delegate void OnButtonUpEventHandler(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs);

    public delegate void OnButtonDragEventHandler(IMouseButtonController mouseButtonController, DragEventArgs eventArgs);
}
