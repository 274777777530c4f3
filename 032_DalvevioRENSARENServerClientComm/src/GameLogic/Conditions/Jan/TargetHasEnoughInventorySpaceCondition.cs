/*
 * Checks whether every target can take the item handled by the current trigger. The item id and
 * amount come from the trigger context, and the item is resolved from the source's inventory. Its
 * size times the amount gives the free slots needed. A target passes when any one of its bags,
 * tried in priority order, has that many free slots by itself.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class TargetHasEnoughInventorySpaceCondition : ASourceCondition
  {
    [UsedImplicitly]
    public TargetHasEnoughInventorySpaceCondition() { }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      var inventorySystem = context.GameworldInstance.MetaSystemsContext.InventorySystem;
      var amount = context.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.ItemAmount);
      var itemId = Convert.ToInt32(context.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.ItemId));
      var sourceInventory = context.Source.GetComponent<SlotsComponent>();
      var freeSpaceRequired = inventorySystem.GetItemSize(inventorySystem.GetItemById(itemId, sourceInventory)) * amount;
      // All is used over the targets, so an empty target set passes. For example, item size 2 and
      // amount 3 need a single bag with 6 free slots.
      return context.TargetWorkspaces.All(p =>
      {
        var inventory = p.Key.GetComponent<SlotsComponent>();
        var item = inventorySystem.GetItemById(itemId, sourceInventory);
        foreach (var bag in inventorySystem.GetSlotsOrderedByPriority(item, inventory))
        {
          if (inventorySystem.GetNumberOfFreeSlots(inventory.Slots[bag.Key]) >= freeSpaceRequired)
          {
            return true;
          }
        }
        return false;
      });
    }
  }
}
