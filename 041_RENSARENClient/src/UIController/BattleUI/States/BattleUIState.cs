/*
 * Battle-specific UI state that passes its name, and optionally its UI controllers, straight to
 * AUserInterfaceState.
 */
namespace RENSAREN.Client.UIController.BattleUI.States
{
    using System.Collections.Generic;
    using RENSAREN.Client.UIController.StateMachine;
    
    public class BattleUIState : AUserInterfaceState
    {
        public BattleUIState(string name) : base(name)
        {
        }

        public BattleUIState(IEnumerable<IUIController> controller, string name) : base(controller, name)
        {
        }
    }
}
