/*
 * Declares the slot names a modification item can fit, and its description.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public interface IInventoryItemModificationViewModel
    {
        List<string> PossibleSlots { get; }
        string Description { get; }
    }
}
