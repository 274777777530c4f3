using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Input.Keyboard
{
    /// <summary>
    /// Manage <see cref="IKeyObserver"/> implementations for different keys.
    /// Dispose entails stopping the process of inforomation about pressed keys and disabling child observers.
    /// </summary>
    public interface IKeyboardInputController : IDisposable
    {
        bool Enabled { get; set; }

        void ProcessKeyDowns(float delta);
        /// <summary>
        /// Drops the observer held for the key.
        /// </summary>
        void UnregisterAction(KeyCode key);

        /// <summary>
        /// Gives the observer bound to the key.
        /// </summary>
        IKeyObserver this[KeyCode key] { get; }
    }
}
