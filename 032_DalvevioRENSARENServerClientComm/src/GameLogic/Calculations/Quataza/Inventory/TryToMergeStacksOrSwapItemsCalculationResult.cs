/*
 * When applied, tries to merge the source item's stack into the target item's stack, and falls
 * back to swapping the two items. A merge that empties the source stack is followed by removing
 * empty stacks from the source entity. A failed merge queues a SwapItemsCalculationResult on the
 * returned LogicStateResult, so the swap runs as a further step. The slot ids and indices held
 * here serve only that swap.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <seealso cref="Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.ACalculationResult" />
    public class TryToMergeStacksOrSwapItemsCalculationResult : ACalculationResult
    {
        private const int StackAmountStatusId = 262145;

        private readonly Entity mSource;

        private readonly Entity mSourceItem;

        private readonly int mSourceSlotId;

        private readonly int mSourceSlotIndex;

        private readonly Entity mTargetItem;

        private readonly int mTargetSlotId;

        private readonly int mTargetSlotIndex;

        public TryToMergeStacksOrSwapItemsCalculationResult(Entity source, Entity sourceItem, Entity target,
            Entity targetItem, int sourceSlotId, int targetSlotId, int sourceSlotIndex, int targetSlotIndex) :
            base(target)
        {
            mSource = source;
            mSourceItem = sourceItem;
            mTargetItem = targetItem;
            mSourceSlotId = sourceSlotId;
            mTargetSlotId = targetSlotId;
            mSourceSlotIndex = sourceSlotIndex;
            mTargetSlotIndex = targetSlotIndex;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            // Built as a new value, not the shared Continue, so that a queued swap can be attached
            // to it.
            var result = new LogicStateResult {Result = ControlFlowResult.Continue};
            IInventorySystem inventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;

            float movedAmount;
            if (inventorySystem.MergeItemStacks(mSourceItem, mSource, mTargetItem, Target, out movedAmount))
            {
                // For example, a source stack of 3 merged fully reads 0 and is cleared; a partial
                // merge that leaves 1 keeps the source stack.
                if (mSourceItem.GetStatusValueOrDefault(StackAmountStatusId, 0) <= 0)
                {
                    inventorySystem.RemoveEmptyItemStacks(mSource);
                }
            }
            else
            {
                // The order here is source, target, items, ids, indices, which differs from this
                // class's own constructor.
                result.AddQueued(new SwapItemsCalculationResult(mSource,
                    Target, mSourceItem, mTargetItem,
                    mSourceSlotId, mTargetSlotId,
                    mSourceSlotIndex, mTargetSlotIndex));
            }

            return result;
        }
    }
}
