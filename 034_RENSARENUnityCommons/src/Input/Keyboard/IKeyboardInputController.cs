/*
 * A keyboard controller that hands out a key observer for each KeyCode and one for any key. Each
 * ProcessKeyDowns call takes the elapsed time and the mouse position, and the controller is
 * disposable.
 */
using RENSAREN.Core.Compatibility.Math;
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public interface IKeyboardInputController : IDisposable
    {
        IKeyObserver this[KeyCode key]{ get; }

        IKeyObserver AnyKey { get; }

        void ProcessKeyDowns(float delta, Vector2D mousePosition);

        void UnregisterAction(KeyCode key);
    }
}
