/*
 * Collects the image string of every SlotImageComponent on the entity into PossibleSlots at
 * construction, keeping the components' order and any duplicates. All other item data comes from
 * the base inventory item view model.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    /// <summary>
    /// For modification items.
    /// </summary>
    public class InventoryItemModificationViewModel : InventoryItemViewModel, IInventoryItemModificationViewModel
    {
        public List<string> PossibleSlots { get; }

        public InventoryItemModificationViewModel(Entity entity, IGameworldInstance gameworld)
            : base(entity, gameworld.StaticData)
        {
            // The list stays empty when the entity has no SlotImageComponent.
            PossibleSlots = new List<string>();
            foreach (var component in entity.GetComponents<SlotImageComponent>())
            {
                PossibleSlots.Add(component.Image);
            }
        }
    }
}
