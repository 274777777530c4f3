/*
 * Checks that the source's slots hold at least the item amount named in the trigger context,
 * counting items with the trigger's item id through the inventory system. An entity without a
 * SlotsComponent fails.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class SourceHasAnyItemsCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var inventorySystem = context.GameworldInstance.MetaSystemsContext.InventorySystem;

            // Both values are read from the trigger activity context on every call. The id is
            // stored there as a string and converted, so a non-numeric id throws FormatException.
            var itemCount = context.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.ItemAmount);
            var itemId = Convert.ToInt32(context.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.ItemId));

          
            var sourceSlotsComponent = context.Source.GetComponent<SlotsComponent>();
            
            if (sourceSlotsComponent == null)
            {
                return false;
            }
            // The comparison is inclusive: an amount of 3 passes when exactly 3 items are held.
            return inventorySystem.GetItemCount(itemId, sourceSlotsComponent) >= itemCount;
        }
    }
}
