/*
 * Carries out a slot-to-slot item move when applied and turns its outcome into player feedback.
 * ApplyLogicStateChanges runs first and fills the mutable fields: move success, the hand-slot
 * flag, the error code and the source grid position. CreateVisualizationItem reads only those
 * fields, so it must run after the logic step. A missing slots component on either side returns
 * Break before any of those fields is set.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class MoveItemFromSlotToSlotCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;

        private readonly Entity mSourceItem;

        private readonly int mSourceSlotId;

        private readonly int mTargetSlotId;

        private readonly int mTargetSlotIndex;

        /// <summary>
        /// Set only in ApplyLogicStateChanges. CreateVisualizationItem reads it to choose between
        /// success and failure feedback.
        /// </summary>
        private bool mCouldMoveItem;

        /// <summary>
        /// Chooses the failure line: the equip message when the target slot is a hand slot, the
        /// generic message otherwise.
        /// </summary>
        private bool mIsTargetSlotHandSlot;

        private IntVector2D mSourcePosition;

        /// <summary>
        /// Holds the inventory system's last error after a failed move, and 0 after a success.
        /// </summary>
        private int mErrorCode;

        /// <summary>
        /// The target entity goes to the base class and is read back through Target. The source,
        /// item and slot values are kept here for the apply step.
        /// </summary>
        public MoveItemFromSlotToSlotCalculationResult(Entity source, Entity sourceItem, int sourceSlotId,
            Entity target, int targetSlotId, int targetSlotIndex)
            : base(target)
        {
            mSource = source;
            mSourceItem = sourceItem;
            mSourceSlotId = sourceSlotId;
            mTargetSlotIndex = targetSlotIndex;
            mTargetSlotId = targetSlotId;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            SlotsComponent sourceSlotsComponent;
            if (!mSource.TryGetComponent(out sourceSlotsComponent))
            {
                Logger.Default.Error($"{nameof(MoveItemFromSlotToSlotCalculationResult)}: Couldn't find slots component on {mSource}");
                return LogicStateResult.Break;
            }
            SlotsComponent targetSlotsComponent;
            if (!Target.TryGetComponent(out targetSlotsComponent))
            {
                Logger.Default.Error($"{nameof(MoveItemFromSlotToSlotCalculationResult)}: Couldn't find slots component on {Target}");
                return LogicStateResult.Break;
            }

            // Slot ids are keys into each entity's Slots collection and are used with the indexer
            // directly, so they must exist there.
            var slot = sourceSlotsComponent.Slots[mSourceSlotId];
            var targetSlot = targetSlotsComponent.Slots[mTargetSlotId];
            // Recorded whether or not the move succeeds; only the failure branch of
            // CreateVisualizationItem reads it.
            mIsTargetSlotHandSlot = gameworldInstance.MetaSystemsContext.EquipmentSystem.IsHandSlot(targetSlot);
            mCouldMoveItem = gameworldInstance.MetaSystemsContext.InventorySystem.MoveItemFromSlotToSlot(mSourceItem,
             mSource, slot, Target, targetSlot, mTargetSlotIndex);
            if (!mCouldMoveItem)
            {
                // Read straight after the failed call, before any later inventory operation can
                // replace the last error.
                mErrorCode = gameworldInstance.MetaSystemsContext.InventorySystem.GetLastErrorCode();
            }
            else
            {
                // No error ... reset error
                mErrorCode = 0;
            }

            // Captured after the move; both failure dialogues are placed at this position.
            mSourcePosition = mSource.GetAgentGridPosition();
            // Continue is returned for failed moves too; a failure only changes the visualization.
            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory)
        {
            var visualizationQueue = new VisualizationQueue("");
            // On failure, an error code of -2 first adds an alert on the source. One dialogue line
            // is then always queued after it.
            if (!mCouldMoveItem)
            {
                if (mErrorCode == -2)
                {
                    visualizationQueue.Then(visualizationItemFactory.CreateAlertVisualizationItem(mSource, LocalizationManager.Translate("Alerts.CannotRemoveBackbag")));
                }
                if (mIsTargetSlotHandSlot)
                {
                    visualizationQueue.Then(visualizationItemFactory.CreateDialogueVisualizationItem(mSource,
                        mSourcePosition, mSource, "[level]/MercGenerics/Inventory/CannotEquip", ""));
                }
                else
                {
                    visualizationQueue.Then(visualizationItemFactory.CreateDialogueVisualizationItem(mSource,
                        mSourcePosition, mSource, "[level]/MercGenerics/Inventory/CannotDo", ""));
                }
            }
            else
            {
                // On success, the weapon anchors of the source and then the target are refreshed.
                visualizationQueue.Then(visualizationItemFactory.UpdateWeaponAnchorsVisualizationItem(mSource));
                visualizationQueue.Then(visualizationItemFactory.UpdateWeaponAnchorsVisualizationItem(Target));
            }
            return visualizationQueue;
        }
    }
}
