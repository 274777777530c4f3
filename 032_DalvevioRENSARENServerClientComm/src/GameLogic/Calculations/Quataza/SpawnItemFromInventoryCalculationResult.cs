/*
 * Moves an inventory item onto a grid position, either as a whole stack or as a single unit split
 * off a larger stack. ApplyLogicStateChanges reads the item's stack count and picks a path. It
 * then calls the private helpers in a fixed order: remove from the owner's inventory, optionally
 * recreate the remainder in the same slot, and spawn the item in the world. A null item or an
 * off-grid position leaves everything unchanged, and no visualization is produced.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SpawnItemFromInventoryCalculationResult : ICalculationResult
    {
        /// <summary>
        /// Status value id under which the item's stack count is read and, after a split, reset to
        /// 1.
        /// </summary>
        private const int ItemCountStatusValueId = 262145;

        private readonly IntVector2D mPosition;
        private readonly Entity mItem;

        private readonly ITriggerActivityContext mTriggerActivityContext;
        private readonly bool mFullStack;

        public SpawnItemFromInventoryCalculationResult(Entity item, IntVector2D atPosition, ITriggerActivityContext triggerActivityContext, bool fullStack)
        {
            mItem = item;
            mPosition = atPosition;
            mTriggerActivityContext = triggerActivityContext;
            mFullStack = fullStack;
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            if (mItem == null || !gameworldInstance.RuntimeGrid.IsPositionOnGrid(mPosition))
            {
                return LogicStateResult.Continue;
            }

            var hasItemCount = mItem.HasStatusValue(ItemCountStatusValueId);
            // An item without the count status value is treated as a single unit. An item that has
            // it is read with 0 as the fallback.
            var itemCount = 1f;
            if (hasItemCount)
            {
                itemCount = mItem.GetStatusValueOrDefault(ItemCountStatusValueId, 0);
            }

            // The count is truncated before the comparison, so 1.7 counts as 1. A single unit or a
            // full-stack request moves the item itself, despawning it first if it is already in
            // the world.
            if ((int)itemCount == 1 || mFullStack)
            {
                DespawnIfAlreadySpawned(gameworldInstance, mItem);
                RemoveFromOwnerInventory(gameworldInstance, mItem);
                SpawnOnNewPosition(gameworldInstance, mPosition, mItem, mTriggerActivityContext);
            }
            else
            {
                // Splitting needs an owner and a slot index. Without an OwnerComponent, or when
                // the index lookup returns -1, nothing happens.
                var ownerComponent = mItem.GetComponent<OwnerComponent>();
                if (ownerComponent != null)
                {
                    var itemSlot = gameworldInstance.MetaSystemsContext.InventorySystem.FindSlotOfItem(ownerComponent.Owner, mItem);
                    var itemIndex = gameworldInstance.MetaSystemsContext.InventorySystem.FindSlotIndexOfItem(mItem, slot: itemSlot);
                    if (itemIndex != -1)
                    {
                        // Worked example for a count of 5: the item leaves the inventory, and a
                        // new item of 4 from the same template takes its slot and index. The
                        // original then spawns with its count set to 1.
                        RemoveFromOwnerInventory(gameworldInstance, mItem);
                        CreateNewItemInInventory(gameworldInstance, mItem, (int) itemCount - 1, ownerComponent.Owner, itemSlot, itemIndex);
                        SpawnOnNewPosition(gameworldInstance, mPosition, mItem, mTriggerActivityContext);
                        gameworldInstance.MetaSystemsContext.StatusValueSystem.SetModifiedValue(mItem, ItemCountStatusValueId, 1);
                    }
                }
            }

            return LogicStateResult.Continue;
        }

        private void DespawnIfAlreadySpawned(IGameworldInstance gameworldInstance, Entity item)
        {
            if (item != null && item.IsSpawned())
            {
                gameworldInstance.EntityService.DespawnWorldObject(item);
            }
        }

        /// <summary>
        /// Creates a fresh item from the template the given item references and lets the inventory
        /// system place it for the owner. It then moves the new item into the requested slot, at
        /// the given index unless that index is -1. An item without a TemplateReferenceComponent
        /// creates nothing.
        /// </summary>
        private void CreateNewItemInInventory(IGameworldInstance gameworldInstance, Entity item, int amount, Entity owner, Slot slot, int index = -1)
        {
            var templateReferenceComponent = item.GetComponent<TemplateReferenceComponent>();
            if (templateReferenceComponent != null)
            {
                var newItem = gameworldInstance.MetaSystemsContext.InventorySystem
                    .CreateAndAddItem(templateReferenceComponent.Reference, owner, amount);
                var newItemSlot = gameworldInstance.MetaSystemsContext.InventorySystem
                    .FindSlotOfItem(owner, newItem);

                if (index == -1)
                {
                    gameworldInstance.MetaSystemsContext.InventorySystem
                        .MoveItemFromSlotToSlot(newItem, owner, newItemSlot, owner, slot);
                }
                else
                {
                    gameworldInstance.MetaSystemsContext.InventorySystem
                        .MoveItemFromSlotToSlot(newItem, owner, newItemSlot, owner, slot, index);
                }
            }
        }

        private void SpawnOnNewPosition(IGameworldInstance gameworldInstance, IntVector2D position, Entity item, ITriggerActivityContext context)
        {
            // Positions off the grid are skipped silently; the item then stays in the inventory.
            if (item != null && gameworldInstance.RuntimeGrid.IsPositionOnGrid(position))
            {
                gameworldInstance.EntityService.SpawnWorldObject(item, position, context);
            }
        }

        /// <summary>
        /// Both calls in this class rely on the default, so fullStack is passed as true. Items
        /// without an OwnerComponent are left alone.
        /// </summary>
        private void RemoveFromOwnerInventory(IGameworldInstance gameworldInstance, Entity item, bool fullStack = true)
        {
            OwnerComponent ownerComponent;
            if (item != null
                && item.TryGetComponent(out ownerComponent))
            {
                gameworldInstance.MetaSystemsContext.InventorySystem.RemoveItemFromEntity(item, ownerComponent.Owner, true, fullStack);
            }
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return null;
        }
    }
}
