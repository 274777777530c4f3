/*
 * Inventory element with a navigable view model that can be selected, deselected and queried for
 * its selection.
 */
using RENSAREN.Client.UserInterface.ViewModels.Common;

namespace RENSAREN.Client.UIController.Inventory
{
	public interface INavigableInventoryObject
	{
		INavigableViewModel ViewModel { get; }

		void Select();
		bool IsSelected();
		void DeSelect();
	}
}
