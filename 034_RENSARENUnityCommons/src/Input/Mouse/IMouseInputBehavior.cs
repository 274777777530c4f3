/*
 * Groups mouse button controllers: left, right and middle by name, and all of them in Buttons,
 * which AddButton extends. It also exposes wheel and move events.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using System;
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public interface IMouseInputBehavior
    {
        IMouseButtonController LeftButton { get; }
        IMouseButtonController RightButton { get; }
        IMouseButtonController MiddleButton { get; }
        List<IMouseButtonController> Buttons { get; }

        void AddButton(IMouseButtonController button);

        /// <summary>
        /// The wheel and move handlers are also exposed as delegate properties, so the current
        /// subscriber chain can be read or invoked directly.
        /// </summary>
        EventHandler<DragEventArgs> OnMouseWheelDelegate { get; }
        EventHandler<MouseActionEventArgs> OnMouseMoveDelegate { get; }

        event EventHandler<DragEventArgs> OnMouseWheel;
        event EventHandler<MouseActionEventArgs> OnMouseMove;
    }
}
