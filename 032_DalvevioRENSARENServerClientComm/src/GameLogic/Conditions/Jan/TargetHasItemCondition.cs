/*
 * Checks whether every target holds at least Amount of item ItemId, counted by the inventory
 * system over each target's SlotsComponent.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
  public class TargetHasItemCondition : ASourceCondition
  {
    public int ItemId { get; set; }
    public int Amount { get; set; }

    [UsedImplicitly]
    public TargetHasItemCondition()
    {
    }

    public override bool IsFulfilledBy(ActivityParameters context)
    {
      var inventorySystem = context.GameworldInstance.MetaSystemsContext.InventorySystem;
      // When both properties are 0 they are filled from the trigger context. The values are read
      // on each call and are not kept on the instance.
      var itemId = ItemId;
      var amount = Amount;
      // Only when both values are 0 is the context used. ItemId 0 with Amount 2, for instance,
      // keeps the configured values.
      if (ItemId == 0 && Amount == 0)
      {
        amount = context.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.ItemAmount);
        // Convert.ToInt32 parses the item id stored as a string. A null string yields 0, and
        // non-numeric text throws a FormatException.
        itemId = Convert.ToInt32(context.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.ItemId));
      }
      // A target without a SlotsComponent fails the whole check. An empty target set passes, since
      // All is true on no elements.
      return context.TargetWorkspaces.All(p =>
      {
        var inventory = p.Key.GetComponent<SlotsComponent>();
        if (inventory == null)
        {
          return false;
        }
        return inventorySystem.GetItemCount(itemId, inventory) >= amount;
      });
    }
  }
}
