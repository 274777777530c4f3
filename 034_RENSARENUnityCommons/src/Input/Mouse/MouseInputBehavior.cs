/*
 * Holds mouse button controllers and the wheel and move handlers that input controllers raise.
 * Buttons starts as left, right, middle and grows through AddButton; the gamepad controllers
 * iterate it each frame and dispose every entry. Subscribing through the events combines handlers
 * into the public delegate properties, which callers invoke directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public class MouseInputBehavior : IMouseInputBehavior
    {
        public MouseInputBehavior(IMouseButtonController leftButton, IMouseButtonController rightButton, IMouseButtonController middleButton)
        {
            // Null arguments are still added to Buttons, and the controllers above call every
            // entry.
            this.Buttons = new List<IMouseButtonController>();
            LeftButton = leftButton;
            RightButton = rightButton;
            MiddleButton = middleButton;

            this.Buttons.Add(leftButton);
            this.Buttons.Add(rightButton);
            this.Buttons.Add(middleButton);
        }


        /// <summary>
        /// There is no duplicate check: adding the same controller twice processes and disposes it
        /// twice.
        /// </summary>
        public void AddButton(IMouseButtonController button)
        {
            this.Buttons.Add(button);
        }


        #region Implementation of IMouseInputBehavior

        public IMouseButtonController LeftButton { get; private set; }

        public IMouseButtonController RightButton { get; private set; }

        public IMouseButtonController MiddleButton { get; private set; }

        public List<IMouseButtonController> Buttons { get; private set; }

        public event EventHandler<DragEventArgs> OnMouseWheel
        {
            // Synchronized locks the instance for wheel subscriptions; move subscriptions are not
            // locked.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OnMouseWheelDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OnMouseWheelDelegate -= value; }
        }
        public event EventHandler<MouseActionEventArgs> OnMouseMove
        {
            add { OnMouseMoveDelegate += value; }
            remove { OnMouseMoveDelegate -= value; }
        }

        public EventHandler<DragEventArgs> OnMouseWheelDelegate { get; private set; }
        public EventHandler<MouseActionEventArgs> OnMouseMoveDelegate { get; private set; }
        #endregion
    }

}
