/*
 * Splits an amount off a source item stack into a new entity and moves that entity into a slot on
 * the target. The new stack is built from the source item's template, with its stack amount set to
 * the requested amount, and handed to MoveItemStack. Whatever was actually moved is then
 * subtracted from the source item. An unused new entity is destroyed, and afterwards empty stacks
 * are cleared on both sides.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class SplitItemCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Status value id that keys the stack amount on items; the other stack-handling results
        /// use the same value.
        /// </summary>
        private const int StackAmountStatusId = 262145;

        private Entity mSource;

        private int mSourceAmount;

        private Entity mSourceItem;

        private Slot mTargetSlot;

        private int mTargetSlotId;

        private int mTargetSlotIndex;

        private Slot mSourceSlot;

        public SplitItemCalculationResult(Entity target, int targetSlotId, int targetSlotIndex, Entity source, Entity sourceItem, int sourceAmount) : base(target)
        {
            mTargetSlotId = targetSlotId;
            mTargetSlotIndex = targetSlotIndex;
            mSource = source;
            mSourceItem = sourceItem;
            mSourceAmount = sourceAmount;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            IInventorySystem inventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;
            IStatusValueSystem statusValueSystem = gameworldInstance.MetaSystemsContext.StatusValueSystem;
            mSourceSlot = inventorySystem.FindSlotOfItem(mSource, mSourceItem);
            Entity target = Target;
            SlotsComponent slotsComponent = null;
            // If the target has no slots component, mTargetSlot stays null and is passed to
            // MoveItemStack unchanged. A slot id unknown to a target that has slots ends the step
            // with Continue and changes nothing.
            if (target.TryGetComponent(out slotsComponent))
            {
                if (!slotsComponent.Slots.TryGetValue(mTargetSlotId, out mTargetSlot))
                {
                    return LogicStateResult.Continue;
                }
            }
            
            // Creation comes after the slot check, so nothing is spawned for an unknown slot. A
            // null result means the source item has no template reference.
            Entity sourceSplittedEntity = CreateEntity(mSourceItem, mSourceAmount,
                gameworldInstance.EntityFactory, statusValueSystem, gameworldInstance.EntityService);
            if (sourceSplittedEntity == null)
            {
                return LogicStateResult.Continue;
            }

            
            float movedAmount;
            // movedAmount can be lower than the request: a request of 5 that moves 3 reduces the
            // source by 3, not 5.
            if (inventorySystem.MoveItemStack(sourceSplittedEntity, mSourceAmount, mSource, Target, mTargetSlot, mTargetSlotIndex, out movedAmount))
            {
                // The source stack drops by what actually moved: a stack of 10 with 4 moved
                // becomes 6.
                statusValueSystem.ApplyDelta(mSourceItem, StackAmountStatusId, -movedAmount);
                // A split entity that was only partly merged and not placed in a target slot
                // holds the unmoved remainder, which stays on the source, so it is discarded.
                if (movedAmount < mSourceAmount && inventorySystem.FindSlotOfItem(Target, sourceSplittedEntity) == null)
                {
                    gameworldInstance.EntityService.DestroyEntity(sourceSplittedEntity);
                }
            }
            else
            {
                // On a failed move the spawned entity never reached an inventory, so it is
                // destroyed and the source keeps its amount.
                gameworldInstance.EntityService.DestroyEntity(sourceSplittedEntity);
            }

            // Runs on both sides after every attempt, so a source emptied by the delta is cleared,
            // for example splitting all 10 of a stack of 10.
            inventorySystem.RemoveEmptyItemStacks(mSource);
            inventorySystem.RemoveEmptyItemStacks(Target);
            return LogicStateResult.Continue;
        }

        /// <summary>
        /// Refreshes only the source item, whose stack amount ApplyLogicStateChanges reduced.
        /// </summary>
        public override IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateInventoryItemUpdateVisualizationItem(mSourceItem);
        }

        private Entity CreateEntity(Entity sourceItem, int sourceAmount, IEntityFactory factory,
            IStatusValueSystem statusValueSystem, IEntityService entityService)
        {
            TemplateReferenceComponent templateReferenceComponent;
            if (sourceItem.TryGetComponent(out templateReferenceComponent))
            {
                var splittedEntity = factory.CreateEntityFromTemplateId(templateReferenceComponent.Reference);
                entityService.SpawnInventoryItem(splittedEntity);
                // The template may already give the new entity a stack amount, so the difference
                // is applied. A request of 5 with a template default of 1 applies +4, ending at 5.
                // Spawning happens before the delta.
                var setAmount = sourceAmount - splittedEntity.GetStatusValueOrDefault(StackAmountStatusId, 0);
                statusValueSystem.ApplyDelta(splittedEntity, StackAmountStatusId, setAmount);
                return splittedEntity;
            }
            return null;
        }
    }
}
