/*
 * Groups the mouse, keyboard and gesture input controllers behind one disposable entry point, with
 * ProcessInputEvents taking a time delta.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using RENSAREN.UnityCommons.Interfaces.Input.Keyboard;
using RENSAREN.UnityCommons.Interfaces.Input.Mouse;

namespace RENSAREN.UnityCommons.Interfaces.Input
{
    public interface IInputController : IDisposable
    {
        IMouseInputController Mouse { get; }
        IKeyboardInputController Keyboard { get; }
        IGestureInputController GestureInput { get; }

        void ProcessInputEvents(float dT);
    }
}
