/*
 * Base class for the inventory input controllers, turning drag, drop and swap gestures on
 * inventory cells into skill activations sent through the selection's mission commands. Each
 * request method reads the agents, item entities, slots and slot indices from SelectedItem
 * snapshots or entities, packs their ids into a SerializableActivityContext, and calls
 * ActivateSkill with one of four activity ids. Almost every path ends in AbortAction, which clears
 * the selected skill and resets the drag-and-drop UI, so the interface goes back to idle once a
 * request is sent or refused. The picked and hovered items are read live from the inventory UI
 * manager and are not cached here.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using System;
using System.Linq;

namespace RENSAREN.Client.UIController.Inventory
{
    /// <summary>
    /// This class contains UI interactions, which are shared by the inventory input controllers.
    /// </summary>
    public abstract class AInventoryInput : IDisposable
    {
        /// <summary>
        /// Activity ids passed to MissionCommands.ActivateSkill; each names the operation that the
        /// context built by one request method is meant for.
        /// </summary>
        private const int MoveItemToSlotActivity = 300;
        private const int MergeStacksOrSwapItemsActivity = 301;
        private const int MoveItemToInventoryActivity = 302;
        private const int SwapItemActivity = 303;

        /// <summary>
        /// Set in the constructor from the gameworld's MetaSystemsContext, so subclasses and this
        /// class use the same systems for the whole lifetime of the object.
        /// </summary>
        protected readonly IEquipmentSystem mEquipmentSystem;
        protected readonly IGameworldInstance mGameworldInstance;
        protected readonly IInventorySystem mInventorySystem;
        protected readonly IInventoryUiManager mInventoryManager;
        protected readonly ISelection mSelection;

        /// <summary>
        /// Both properties forward to the UI manager on every read, so a value seen once can differ
        /// from a later read after the manager updates its selection.
        /// </summary>
        protected SelectedItem PickedItem { get { return mInventoryManager.PickedItem; } }
        protected SelectedItem HoveredItem { get { return mInventoryManager.HoveredItem; } }

        public AInventoryInput(IGameworldInstance gameworldInstance, ISelection selection, IInventoryUiManager inventoryUiManager)
        {
            mInventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;
            mEquipmentSystem = gameworldInstance.MetaSystemsContext.EquipmentSystem;
            mGameworldInstance = gameworldInstance;
            mSelection = selection;
            mInventoryManager = inventoryUiManager;
        }

        /// <summary>
        /// Empty by default; subclasses override it to release their own resources.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Delegates the stacking rule to the inventory system reached through the gameworld's
        /// MetaSystemsContext.
        /// </summary>
        protected bool ItemsCanBeStacked(Entity sourceStack, Entity targetStack)
        {
            return mGameworldInstance.MetaSystemsContext.InventorySystem.ItemsCanBeStacked(sourceStack, targetStack);
        }

        /// <summary>
        /// Sends a move request that names only the source agent, the target agent and the item,
        /// with no slot id or index, so the choice of target cell is not set here.
        /// </summary>
        public virtual void MoveItemToInventory(Entity item, Entity source, Entity target)
        {
            // Moving into the same agent sends nothing and only resets the UI.
            if (source == target)
            {
                AbortAction();
                return;
            }

            var missionCommands = mSelection.MissionCommands;
            var context = new SerializableActivityContext();
            context.Add(TriggerActivity.ContextEntries.InventorySource, source.Id);
            context.Add(TriggerActivity.ContextEntries.InventoryTarget, target.Id);
            context.Add(TriggerActivity.ContextEntries.InventorySourceItem, item.Id);
            missionCommands.ActivateSkill(MoveItemToInventoryActivity, context);

            AbortAction();
        }

        /// <summary>
        /// Swaps two occupied cells by sending both agents, both items, both slot ids and both
        /// indices under SwapItemActivity.
        /// </summary>
        protected void ItemSwap(SelectedItem sourceSelectedItem, SelectedItem targetSelectedItem)
        {
            // Swapping an item with itself sends nothing; the UI is reset as for a cancelled drag.
            if (sourceSelectedItem.Entity == targetSelectedItem.Entity)
            {
                AbortAction();
                return;
            }

            var sourceAgent = sourceSelectedItem.AgentEntity;
            var targetAgent = targetSelectedItem.AgentEntity;
            var sourceItem = sourceSelectedItem.Entity;
            var targetItem = targetSelectedItem.Entity;

            var sourceIndex = sourceSelectedItem.SlotIndex;
            // A negative index is the value SelectedItem.Clear leaves behind; in that case the
            // method returns without a request and without calling AbortAction.
            if (sourceIndex < 0)
                return;

            var targetIndex = targetSelectedItem.SlotIndex;
            if (targetIndex < 0)
                return;

            var sourceSlot = sourceSelectedItem.Slot;
            var targetSlot = targetSelectedItem.Slot;

            var missionCommands = mSelection.MissionCommands;
            var context = new SerializableActivityContext();
            context.Add(TriggerActivity.ContextEntries.InventorySource, sourceAgent.Id);
            context.Add(TriggerActivity.ContextEntries.InventoryTarget, targetAgent.Id);
            context.Add(TriggerActivity.ContextEntries.InventorySourceItem, sourceItem.Id);
            context.Add(TriggerActivity.ContextEntries.InventoryTargetItem, targetItem.Id);
            context.Add(TriggerActivity.ContextEntries.InventorySourceSlotId, sourceSlot.Id);
            context.Add(TriggerActivity.ContextEntries.InventoryTargetSlotId, targetSlot.Id);
            context.Add(TriggerActivity.ContextEntries.InventorySourceSlotIndex, sourceIndex);
            context.Add(TriggerActivity.ContextEntries.InventoryTargetSlotIndex, targetIndex);
            missionCommands.ActivateSkill(SwapItemActivity, context);

            AbortAction();
        }

        protected void DisplayToolTip(InventoryItemUiController slotView)
        {
            mInventoryManager.DisplayToolTip(slotView);
        }

        /// <summary>
        /// Resets the interaction: clears the selected skill and its target, puts the drag-and-drop
        /// hint back to its default text, and lets the manager drop its own drag state.
        /// </summary>
        protected void AbortAction()
        {
            // Selects skill null and target null.
            mSelection.SelectSkill(null, null, false);
            mInventoryManager.DragAndDropController.SetDefaultText();
            mInventoryManager.AbortAction();
        }

        /// <summary>
        /// Moves the source item into the exact cell under the target, using the target's slot,
        /// index and agent.
        /// </summary>
        protected void MoveItemToSlot(SelectedItem source, SelectedItem target)
        {
            MoveItemToSlotWithIndex(target.Slot, target.SlotIndex, source.Entity, source.AgentEntity, target.AgentEntity);
        }

        /// <summary>
        /// True only when both cells resolve, through their controllers, to the same non-null item;
        /// two empty or controller-less cells count as different.
        /// </summary>
        protected bool ItemsAreTheSame(SelectedItem selectedItemA, SelectedItem selectedItemB)
        {
            var sourceItem = selectedItemA.Controller?.GetItem();
            var targetItem = selectedItemB.Controller?.GetItem();

            if (sourceItem == null && targetItem == null)
                return false;

            if (sourceItem == targetItem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks for a merge or swap between two occupied cells; with either cell empty the request
        /// is not sent.
        /// </summary>
        protected void TryToMergeStacksOrSwapItems(SelectedItem source, SelectedItem target)
        {
            if (source.Entity == null || target.Entity == null)
            {
                AbortAction();
                return;
            }

            if (source.Entity == target.Entity)
                AbortAction();

            // The request is made inside a VisualizationUnitPublisher scope, which is disposed
            // before AbortAction runs.
            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                var sourceItem = source.Entity;
                var targetItem = target.Entity;

                var sourceAgent = source.AgentEntity;
                var targetAgent = target.AgentEntity;

                var sourceSlot = source.Slot;
                var sourceSlotIndex = source.SlotIndex;
                var targetSlot = target.Slot;
                var targetSlotIndex = target.SlotIndex;

                var missionCommands = mSelection.MissionCommands;
                var context = new SerializableActivityContext();
                context.Add(TriggerActivity.ContextEntries.InventorySource, sourceAgent.Id);
                context.Add(TriggerActivity.ContextEntries.InventoryTarget, targetAgent.Id);
                context.Add(TriggerActivity.ContextEntries.InventorySourceItem, sourceItem.Id);
                context.Add(TriggerActivity.ContextEntries.InventoryTargetItem, targetItem.Id);
                context.Add(TriggerActivity.ContextEntries.InventorySourceSlotId, sourceSlot.Id);
                context.Add(TriggerActivity.ContextEntries.InventoryTargetSlotId, targetSlot.Id);
                context.Add(TriggerActivity.ContextEntries.InventorySourceSlotIndex, sourceSlotIndex);
                context.Add(TriggerActivity.ContextEntries.InventoryTargetSlotIndex, targetSlotIndex);
                missionCommands.ActivateSkill(MergeStacksOrSwapItemsActivity, context);
            }

            AbortAction();
        }

        /// <summary>
        /// Moves an item into a given cell of a slot after checking, on the client side, that the
        /// slot has room for it.
        /// </summary>
        protected void MoveItemToSlotWithIndex(Slot slot, int index, Entity item, Entity source, Entity target)
        {
            // Anything without an ItemInfoComponent, including a null item, is ignored with no
            // request and no UI reset.
            var itemInfo = item?.GetComponent<ItemInfoComponent>();
            if (itemInfo == null)
                return;

            var itemMask = itemInfo.ItemMask;

            // The mask is a sequence of booleans and the item needs one free cell per true entry:
            // a mask of true, true needs at least 2 free cells, and the item must also fit
            // according to DoesItemFitInInventory.
            var slotCanTakeItem =
                mInventorySystem.GetNumberOfFreeSlots(slot) >= itemMask.Mask.Count((m) => m)
                && mInventorySystem.DoesItemFitInInventory(slot, item);
                    
            if (slotCanTakeItem)
            {
                // Finds the slot that currently holds the item on the source agent; if none is
                // found, no request is sent.
                var sourceItem = mInventorySystem.FindSlotOfItem(source, item);
                if (sourceItem != null)
                {
                    var missionCommands = mSelection.MissionCommands;
                    var context = new SerializableActivityContext();
                    context.Add(TriggerActivity.ContextEntries.InventorySource, source.Id);
                    context.Add(TriggerActivity.ContextEntries.InventorySourceItem, item.Id);
                    context.Add(TriggerActivity.ContextEntries.InventorySourceSlotId, sourceItem.Id);
                    context.Add(TriggerActivity.ContextEntries.InventoryTarget, target.Id);
                    context.Add(TriggerActivity.ContextEntries.InventoryTargetSlotId, slot.Id);
                    context.Add(TriggerActivity.ContextEntries.InventoryTargetSlotIndex, index);
                    missionCommands.ActivateSkill(MoveItemToSlotActivity, context);
                }
            }

            // Runs whether or not a request was sent, so a refused drop also ends the drag.
            AbortAction();
        }
    }
}
