/*
 * Opens one loot window over several target entities. ApplyLogicStateChanges stamps the open time,
 * builds a single container entity from the targets with MultiLootContainerCreator, moves
 * ownership of each contained item to that container while remembering where it came from, and
 * then registers the container and targets with the inventory change system.
 * CreateVisualizationItem reads the container that ApplyLogicStateChanges stored. It must
 * therefore run afterwards, otherwise it returns a queue with nothing in it.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using UnityEngine;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
  public class OpenMultiLootWindowCalculationResult : ACalculationResult {
    private readonly Entity mSource;
    private readonly IEnumerable<Entity> mTargets;
    /// <summary>
    /// Set only in ApplyLogicStateChanges, and stays null when there are no targets or the creator
    /// returns null.
    /// </summary>
    private Entity mLootEntity;

    /// <summary>
    /// The base receives null instead of an entity. The same targets sequence is later handed to
    /// Any, Create and Register.
    /// </summary>
    public OpenMultiLootWindowCalculationResult(Entity source, IEnumerable<Entity> targets) : base(null) {
      mSource = source;
      mTargets = targets;
    }

    public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,IGameworldInstance gameworldInstance) {
      // The open time is written even when the target list is empty and nothing else happens.
      gameworldInstance.LootWindowOpenTime = Time.time;

      if (!mTargets.Any())
        return LogicStateResult.Continue;

      var lootEntityCreator = new MultiLootContainerCreator(gameworldInstance);
      mLootEntity = lootEntityCreator.Create(mTargets);
      // Ownership is moved to the container and the original places are attached before the
      // container is registered together with the targets.
      if (mLootEntity != null) {
        SaveOriginalOwners(gameworldInstance);
        gameworldInstance.InventoryChangeSystem.Register(mLootEntity, mTargets);
      }

      return LogicStateResult.Continue;
    }

    /// <summary>
    /// For every item in the container's slots, finds the slot of the item's current owner that
    /// holds it. It stores owner, slot and slot index, then makes the container the owner. The map
    /// is attached as an OriginalItemsOwnerComponent even when it is empty, for example when the
    /// container has no SlotsComponent.
    /// </summary>
    private void SaveOriginalOwners(IGameworldInstance gameworldInstance) {
      Dictionary<Entity, OriginalItemPlace> originalItemPlaces = new Dictionary<Entity, OriginalItemPlace>();
      if (mLootEntity.TryGetComponent(out SlotsComponent slotsComponent)) {
        foreach (var slot in slotsComponent.Slots) {
          foreach (var entity in slot.Value.Items) {
            if (entity.TryGetComponent(out OwnerComponent ownerComponent)) {
              if (ownerComponent.Owner.TryGetComponent(out SlotsComponent invComponent)) {
                foreach (var ownerSlot in invComponent.Slots.Values) {
                  // Each item may appear in only one of its owner's slots, since Dictionary.Add
                  // throws on a repeated key. invComponent still belongs to the original owner, so
                  // reassigning Owner below does not change which slots are scanned.
                  if (ownerSlot.Items.Contains(entity)){

                    // The index is taken while the item is still in the owner's slot, before
                    // ownership moves.
                    int slotIndex = gameworldInstance.MetaSystemsContext.InventorySystem.GetSlotIndex(ownerSlot, entity);
                    originalItemPlaces.Add(entity, new OriginalItemPlace { Owner = ownerComponent.Owner, Slot = ownerSlot, SlotIndex = slotIndex });
                    ownerComponent.Owner = mLootEntity;
                  }
                }
              }
            }
              
          }
        }
      }

      OriginalItemsOwnerComponent itemsOwner = new OriginalItemsOwnerComponent();
      itemsOwner.OriginalItemPlaces = originalItemPlaces;
      mLootEntity.AddComponent(itemsOwner);
    }



    /// <summary>
    /// When no container exists, the queue is returned with nothing added, so callers get an empty
    /// queue, not null.
    /// </summary>
    public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
      IVisualizationQueue queue = new VisualizationQueue("");
      if (mLootEntity != null) {
        queue.Then(visualizationItemFactory.CreateMultiLootWindow(mSource, mLootEntity));
      }

      return queue;
    }
  }
}
