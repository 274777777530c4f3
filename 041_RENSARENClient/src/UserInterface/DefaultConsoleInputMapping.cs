/*
 * Raises OnToggleConsole whenever the Home key's observer on the supplied keyboard deactivates,
 * with this mapping as sender and EventArgs.Empty as arguments. Both constructors attach the same
 * handler to that key, whichever input controller type they are given.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.UnityCommons.Interfaces.Input;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
    public class DefaultConsoleInputMapping : Interfaces.UserInterface.IConsoleInputMapping, IConsoleInputMapping
    {
        private readonly IInputController mInputController;
        
        public DefaultConsoleInputMapping(IInputController inputController)
        {
            mInputController = inputController;

            mInputController.Keyboard[KeyCode.Home].OnDeactivate += OnKeyCDeactivate;
        }

        /// <summary>
        /// The campaign game's input controller (034) gives the same keyboard.
        /// </summary>
        public DefaultConsoleInputMapping(RENSAREN.UnityCommons.Input.IInputController inputController)
        {
            inputController.Keyboard[KeyCode.Home].OnDeactivate += OnKeyCDeactivate;
        }

        public event EventHandler OnToggleConsole;

        private void OnKeyCDeactivate()
        {
            // With no subscribers the deactivation is ignored.
            if (OnToggleConsole != null)
                OnToggleConsole(this, EventArgs.Empty);
        }
    }
}
