/*
 * Maps mobile touch input to the console toggle. The constructor subscribes to the end of the
 * gesture stored under the "Tap" key, and each finished tap raises OnToggleConsole with empty
 * event data.
 */
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.UnityCommons.Interfaces.Input;
using System;

namespace RENSAREN.Client.UserInterface
{
    public class MobileConsoleInputMapping : Interfaces.UserInterface.IConsoleInputMapping
    {
        private readonly IInputController mInputController;

        public MobileConsoleInputMapping(IInputController inputController)
        {
            mInputController = inputController;
            // The indexer lookup needs a "Tap" entry in GestureInput when the object is
            // constructed.
            mInputController.GestureInput["Tap"].OnGestureEnd += OnTapGesture;
        }

        public event EventHandler OnToggleConsole;

        private void OnTapGesture(object sender, EventArgs args)
        {
            OnToggleConsole?.Invoke(this, EventArgs.Empty);
        }
    }
}
