/*
 * Reads eight numbers from the trigger activity context: the source and target entity ids, the two
 * item ids, and both slot ids and slot indices. It resolves the ids through the entity system and
 * adds one SwapItemsCalculationResult as a source result. RequiredContextEntries names exactly
 * those eight entries, and ApplyTo reads them with no HasNumber checks.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class SwapItemsCalculation : ASourceCalculation
    {
        /// <summary>
        /// fsIgnore keeps this property out of FullSerializer serialization. The list is fixed by
        /// code and is not part of the saved calculation data.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries => sRequiredContextEntries;

        /// <summary>
        /// A single static array is shared by every instance, because the required entries do not
        /// depend on configuration.
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
        {
            ContextEntries.InventorySource, 
            ContextEntries.InventoryTarget,
            ContextEntries.InventorySourceItem,
            ContextEntries.InventoryTargetItem,
            ContextEntries.InventorySourceSlotId,
            ContextEntries.InventoryTargetSlotId,
            ContextEntries.InventorySourceSlotIndex,
            ContextEntries.InventoryTargetSlotIndex,
        };

        [UsedImplicitly]
        public SwapItemsCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters calculationParameters)
        {
            var entitySystem = calculationParameters.EntitySystem;
            var triggerActivityContext = calculationParameters.SourceWorkspace.TriggerActivityContext;
            var source = triggerActivityContext.GetNumberAsInt(ContextEntries.InventorySource);
            var target = triggerActivityContext.GetNumberAsInt(ContextEntries.InventoryTarget);
            var sourceItem = triggerActivityContext.GetNumberAsInt(ContextEntries.InventorySourceItem);
            var targetItem = triggerActivityContext.GetNumberAsInt(ContextEntries.InventoryTargetItem);
            var sourceSlotId = triggerActivityContext.GetNumberAsInt(ContextEntries.InventorySourceSlotId);
            var targetSlotId = triggerActivityContext.GetNumberAsInt(ContextEntries.InventoryTargetSlotId);
            var sourceSlotIndex = triggerActivityContext.GetNumberAsInt(ContextEntries.InventorySourceSlotIndex);
            var targetSlotIndex = triggerActivityContext.GetNumberAsInt(ContextEntries.InventoryTargetSlotIndex);

            // Every id is looked up through the entity system indexer, with no check that the
            // entity exists.
            calculationParameters.ResultBuilder.AddSourceResult(new SwapItemsCalculationResult(entitySystem[source],
                entitySystem[target], entitySystem[sourceItem], entitySystem[targetItem], sourceSlotId, targetSlotId,
                sourceSlotIndex, targetSlotIndex));
        }
    }
}
