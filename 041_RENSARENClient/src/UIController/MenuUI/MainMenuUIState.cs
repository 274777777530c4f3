/*
 * Main menu UI state that adds nothing to AUserInterfaceState; both constructors pass their
 * arguments straight to the base.
 */
namespace RENSAREN.Client.UIController.MenuUI;

using System.Collections.Generic;
using RENSAREN.Client.UIController.StateMachine;

public class MainMenuUIState : AUserInterfaceState
{
	public MainMenuUIState(string name)
		: base(name)
	{
	}

	public MainMenuUIState(IEnumerable<IUIController> controller, string name)
		: base(controller, name)
	{
	}
}
