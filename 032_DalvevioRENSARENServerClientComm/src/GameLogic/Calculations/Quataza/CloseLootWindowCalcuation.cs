/*
 * Calculation run when a loot window closes. It hands every item recorded as loot back to its
 * original owner, stamps the closing time on the gameworld instance and queues a close-window
 * visualization. The result always targets the calculation's source, not the entity being
 * iterated.
 */
using System;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using UnityEngine;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class CloseLootWindowCalcuation : ASharedEntityCalculation
  {
    [UsedImplicitly]
    public CloseLootWindowCalcuation()
    {
    }

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
    {
      // Uses the source, not the entity argument, so the window closed is the source's.
      return new CloseLootWindowCalcuationResult(calculationParameters.Source);
    }
  }

  public class CloseLootWindowCalcuationResult : ACalculationResult
  {
    public CloseLootWindowCalcuationResult(Entity target) : base(target)
    {
    }

    public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
    {
      RestoreOriginalOwners(gameworldInstance);

      // Recorded after the items are restored, using Unity's game time in seconds.
      gameworldInstance.LootWindowClosingTime = Time.time;

      return base.ApplySingleStateChange(entitySystem, gameworldInstance);
    }

    public override IVisualizationItem CreateVisualizationItem(Gameworld.IVisualizationItemFactory visualizationItemFactory)
    {
      // A queue with one step, the close-window item for the target.
      var result = new VisualizationQueue("");
      result.Then(visualizationItemFactory.CreateCloseLootWindowVisualizationItem(Target));

      return result;
    }

    /// <summary>
    /// Walks the target's recorded original item places. For each item with an owner component, one
    /// of two cases applies. If the item is owned by the target and its original owner has slots,
    /// the item is moved back only when it already sits in one of those slots. Otherwise, each of
    /// the target's slots that still holds the item triggers a slot-to-slot move back to the
    /// recorded slot and index.
    /// </summary>
    void RestoreOriginalOwners(IGameworldInstance gameworldInstance)
    {
      OriginalItemsOwnerComponent originalItemsOwnerComponent;
      // Without a record of original places there is nothing to restore.
      if (!Target.TryGetComponent(out originalItemsOwnerComponent))
        return;

      foreach (var kvp in originalItemsOwnerComponent.OriginalItemPlaces)
      {
        OwnerComponent ownerComponent;
        if (kvp.Key.TryGetComponent(out ownerComponent))
        {
          SlotsComponent containerTargetSlotsComponent;
          if (ownerComponent.Owner == Target && kvp.Value.Owner.TryGetComponent<SlotsComponent>(out containerTargetSlotsComponent))
          {
            var itemIsInContainer = containerTargetSlotsComponent.Slots.Values.Any(s => s.Items.Contains(kvp.Key));
            if (itemIsInContainer)
            {
              gameworldInstance.MetaSystemsContext.EntitySystem.MoveToStageOfEntity(kvp.Key, kvp.Value.Owner);
              // The owner is reset only after the item has moved to the original owner's stage.
              ownerComponent.Owner = kvp.Value.Owner;
            }
          }
          else
          {
            SlotsComponent originalOwnerSlots;
            if (Target.TryGetComponent(out originalOwnerSlots))
            {
              foreach (var slot in originalOwnerSlots.Slots.Values)
              {
                if (slot.Items.Contains(kvp.Key))
                {
                  var moved = gameworldInstance.MetaSystemsContext.InventorySystem.MoveItemFromSlotToSlot(kvp.Key, Target, slot, kvp.Value.Owner, kvp.Value.Slot, kvp.Value.SlotIndex);
                  // The owner is changed only when the inventory system reports the move
                  // succeeded, so a failed move leaves the item with the target.
                  if (moved)
                    ownerComponent.Owner = kvp.Value.Owner;
                }
              }
            }
          }
        }
      }
    }
  }
}
