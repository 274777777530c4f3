/*
 * Moves a number of items with one id from a source entity's inventory to the target entity during
 * the logic-state phase. It first counts the source's matching items and moves nothing unless the
 * whole amount is there; otherwise it moves the items one at a time through the inventory system.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class MoveItemCalculationResult : ACalculationResult {

        private int mAmount;
        private int mItemId;
        private Entity mSource;

        public MoveItemCalculationResult(int itemId, int amount, Entity source, Entity target)
            : base(target) {

            mSource = source;
            mAmount = amount;
            mItemId = itemId;
        }

        // --- ACalculationResult implementation

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            IInventorySystem inventorySystem = gameworldInstance.MetaSystemsContext.InventorySystem;
            // The source is expected to carry a SlotsComponent, and its slots are used for both
            // the count and the lookups.
            var oldOwner = mSource.GetComponent<Components.Items.SlotsComponent>();
            var itemsInOldInventory = inventorySystem.GetItemCount(mItemId, oldOwner);
            // All or nothing: with 3 held and 5 requested, nothing moves and the result still
            // continues.
            if (itemsInOldInventory < mAmount) {
                // Not enough items
                return LogicStateResult.Continue;
            }
            // Each pass looks up an item by id again in the source slots instead of reusing one
            // entity. An amount of 0 or less passes the count check and moves nothing.
            for (int i = 0; i < mAmount; i++) {
                Entity currentItem = inventorySystem.GetItemById(mItemId, oldOwner);
                inventorySystem.MoveItemFromEntityToEntity(currentItem, mSource, Target);
            }
            return LogicStateResult.Continue;
        }
    }
}
