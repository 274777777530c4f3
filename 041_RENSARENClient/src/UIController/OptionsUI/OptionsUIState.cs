/*
 * Named UI state for the options menu. It adds nothing to AUserInterfaceState, and both
 * constructors pass straight through.
 */
using RENSAREN.Client.UIController.StateMachine;
using System.Collections.Generic;

namespace RENSAREN.Client.UIController.OptionsUI
{
    public class OptionsUIState : AUserInterfaceState
    {
        public OptionsUIState(string name) : base(name)
        {
        }

        public OptionsUIState(IEnumerable<IUIController> controller, string name) : base(controller, name)
        {
        }
    }
}
