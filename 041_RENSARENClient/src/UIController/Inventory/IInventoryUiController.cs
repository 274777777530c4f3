/*
 * Exposes the InventorySlotUiController objects of one inventory view.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.UIController.Inventory
{
	public interface IInventoryUiController
	{
		IEnumerable<InventorySlotUiController> SlotController { get; }
	}
}
