/*
 * Swaps two items between slots of a source entity and a target entity through the inventory
 * system, then builds the player feedback. ApplyLogicStateChanges stores the outcome in
 * mCouldMoveItem, mErrorCode, mIsTargetSlotHandSlot and mSourcePosition. CreateVisualizationItem
 * only reads those fields, so it must be called after the logic step. A failed swap returns Break,
 * which stops further control flow, and a successful one returns Continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class SwapItemsCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;
        private readonly Entity mSourceItem;
        private readonly int mSourceSlotId;
        private readonly int mSourceSlotIndex;
        private readonly Entity mTargetItem;
        private readonly int mTargetSlotId;
        private readonly int mTargetSlotIndex;

        /// <summary>
        /// These four fields are written during ApplyLogicStateChanges and read during
        /// CreateVisualizationItem.
        /// </summary>
        private bool mCouldMoveItem;
        private int mErrorCode;
        private bool mIsTargetSlotHandSlot;
        private IntVector2D mSourcePosition;

        public SwapItemsCalculationResult(Entity source, Entity target, Entity sourceItem,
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

        #region Overrides of ACalculationResult

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            var retVal = new LogicStateResult()
            {
                Result = ControlFlowResult.Continue,
            };

            var sourceItem = mSourceItem;
            var targetItem = mTargetItem;

            // Slot ids choose the slot from each SlotsComponent's Slots collection. The slot
            // indices pass through unchanged to TrySwapItems, which picks the position inside that
            // slot.
            var sourceSlot = mSource.GetComponent<SlotsComponent>().Slots[mSourceSlotId];
            var targetSlot = Target.GetComponent<SlotsComponent>().Slots[mTargetSlotId];
            // The hand-slot check is made on the target slot before the swap, and its result only
            // chooses which failure line is shown.
            mIsTargetSlotHandSlot = gameworldInstance.MetaSystemsContext.EquipmentSystem.IsHandSlot(targetSlot);

            mCouldMoveItem = gameworldInstance.MetaSystemsContext.InventorySystem.TrySwapItems(sourceItem,
                targetItem, mSource, Target, sourceSlot, targetSlot, mSourceSlotIndex, mTargetSlotIndex);
            if (!mCouldMoveItem)
            {
                // The error code is read straight after the failed TrySwapItems call, while it
                // still describes this swap.
                mErrorCode = gameworldInstance.MetaSystemsContext.InventorySystem.GetLastErrorCode();
                retVal.Result = ControlFlowResult.Break;
            }
            else
            {
                // Reset on success so that a code left over from an earlier failed run cannot
                // trigger the alert.
                mErrorCode = 0;
            }

            // The source position is captured at apply time, so the dialogue line appears where
            // the source stood when the swap was attempted.
            mSourcePosition = mSource.GetAgentGridPosition();

            return retVal;
        }

        public override IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            var retVal = new VisualizationQueue();

            if (!mCouldMoveItem)
            {
                // Error code -2 adds a localized alert in front of the dialogue line. Every other
                // code shows the dialogue line only.
                if (mErrorCode == -2)
                {
                    retVal.Then(visualizationItemFactory.CreateAlertVisualizationItem(mSource,
                        LocalizationManager.Translate("Alerts.CannotRemoveBackbag")));
                }

                // Failing on a hand slot plays the CannotEquip line, and any other failing slot
                // plays CannotDo. Both lines are spoken by the source entity.
                if (mIsTargetSlotHandSlot)
                {
                    retVal.Then(visualizationItemFactory.CreateDialogueVisualizationItem(mSource, mSourcePosition,
                        mSource, "[level]/MercGenerics/Inventory/CannotEquip", ""));
                }
                else
                {
                    retVal.Then(visualizationItemFactory.CreateDialogueVisualizationItem(mSource, mSourcePosition,
                        mSource, "[level]/MercGenerics/Inventory/CannotDo", ""));
                }
            }
            else
            {
                // After a successful swap, the weapon anchors of both entities are refreshed,
                // because either may now hold a different item.
                retVal.Then(visualizationItemFactory.UpdateWeaponAnchorsVisualizationItem(mSource));
                retVal.Then(visualizationItemFactory.UpdateWeaponAnchorsVisualizationItem(Target));
            }

            return retVal;
        }

        #endregion
    }
}
