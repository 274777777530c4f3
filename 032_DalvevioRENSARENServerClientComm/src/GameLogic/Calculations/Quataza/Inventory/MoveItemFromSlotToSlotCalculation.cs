/*
 * Collects the six inventory numbers for a slot-to-slot move from the trigger activity context and
 * resolves the three entity ids with the entity system indexer. It then adds one
 * MoveItemFromSlotToSlotCalculationResult, which performs the move when applied. Slot ids and the
 * slot index are passed through as plain ints; only the result looks them up.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <seealso cref="Dalvevio.RENSAREN.ServerClientCommons.GameLogic.ACalculation" />
    public class MoveItemFromSlotToSlotCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            var entitySystem = activityParameters.EntitySystem;
            ITriggerActivityContext context = activityParameters.SourceWorkspace.TriggerActivityContext;
            var sourceEntityId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySource);
            var itemEntityId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySourceItem);
            var sourceSlotId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySourceSlotId);
            var targetEntityId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTarget);
            var targetSlotIndex = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetSlotIndex);
            var targetSlotId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetSlotId);
            // The reads put the target slot index before the slot id, but the constructor takes
            // the target slot id before the target slot index.
            activityParameters.ResultBuilder.AddSourceResult(new MoveItemFromSlotToSlotCalculationResult(
                entitySystem[sourceEntityId], entitySystem[itemEntityId], sourceSlotId, entitySystem[targetEntityId],
                targetSlotId, targetSlotIndex));
        }
    }
}
