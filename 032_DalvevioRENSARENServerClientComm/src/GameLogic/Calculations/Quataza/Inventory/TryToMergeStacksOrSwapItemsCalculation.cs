/*
 * Gathers what is needed to either merge two item stacks or swap the two items. It reads the
 * source and target entities, both items, both slot ids and both slot indices as numbers from the
 * trigger activity context. The items are resolved with TryGet, and no result is added when either
 * one is unknown; the owning entities use the indexer. The single
 * TryToMergeStacksOrSwapItemsCalculationResult it adds chooses between merge and swap when
 * applied.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    /// <seealso cref="Dalvevio.RENSAREN.ServerClientCommons.GameLogic.ACalculation" />
    public class TryToMergeStacksOrSwapItemsCalculation : ASourceCalculation
    {
        /// <summary>
        /// Lists all eight context numbers that ApplyTo reads.
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
        {
            TriggerActivity.ContextEntries.InventorySource,
            TriggerActivity.ContextEntries.InventoryTarget,
            TriggerActivity.ContextEntries.InventorySourceItem,
            TriggerActivity.ContextEntries.InventoryTargetItem,
            TriggerActivity.ContextEntries.InventorySourceSlotId,
            TriggerActivity.ContextEntries.InventoryTargetSlotId,
            TriggerActivity.ContextEntries.InventorySourceSlotIndex,
            TriggerActivity.ContextEntries.InventoryTargetSlotIndex
        };


        /// <summary>
        /// Initialized once from the shared static array, so every instance exposes the same
        /// sequence. It is not serialized.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries { get; } = sRequiredContextEntries;

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            var entitySystem = activityParameters.EntitySystem;
            ITriggerActivityContext context = activityParameters.SourceWorkspace.TriggerActivityContext;
            var sourceEntityId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySource);
            var targetEntityId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTarget);
            var sourceItemId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySourceItem);
            var targetItemId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetItem);
            Entity sourceItem;
            Entity targetItem;
            // Returns silently: no result is added and nothing is logged, so this calculation has
            // no effect for the activity.
            if (!entitySystem.TryGet(sourceItemId, out sourceItem) || !entitySystem.TryGet(targetItemId, out targetItem))
            {
                return;
            }
            // Slot values are read only after both items resolve. They are passed on only for the
            // swap fallback.
            var sourceSlotId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySourceSlotId);
            var targetSlotId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetSlotId);
            var sourceIndex = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySourceSlotIndex);
            var targetIndex = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetSlotIndex);
            // Arguments are the source entity, source item, target entity and target item, then
            // both slot ids, then both indices.
            activityParameters.ResultBuilder.AddSourceResult(new TryToMergeStacksOrSwapItemsCalculationResult(
                entitySystem[sourceEntityId], sourceItem, entitySystem[targetEntityId], targetItem, sourceSlotId,
                targetSlotId, sourceIndex, targetIndex));
        }
    }
}
