/*
 * Builds a split-item result for the given item entity from numbers in the trigger activity
 * context. Those numbers are the target slot index and id, the amount to split off and the source
 * entity id. It returns null if there is no context, if any of the four entries is missing, or if
 * the source id does not resolve to an entity.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class SplitItemCalculation : ASharedEntityCalculation
    {
        #region Overrides of ASharedEntityCalculation

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            // A calculation run without a trigger context cannot split anything and yields no
            // result.
            var triggerActivityContext = calculationParameters.SourceWorkspace.TriggerActivityContext;
            if (triggerActivityContext == null)
            {
                return null;
            }

            // Returns null when a slot, amount or source entry is missing;
            // otherwise the reads below go ahead.
            if ((!triggerActivityContext.HasNumber(ContextEntries.InventoryTargetSlotIndex) 
                || !triggerActivityContext.HasNumber(ContextEntries.InventoryTargetSlotId) 
                || !triggerActivityContext.HasNumber(ContextEntries.ItemAmount))
                || !triggerActivityContext.HasNumber(ContextEntries.InventorySource))
            {
                return null;
            }

            var targetSlotIndex = triggerActivityContext.GetNumberAsInt(ContextEntries.InventoryTargetSlotIndex);
            var targetSlotId = triggerActivityContext.GetNumberAsInt(ContextEntries.InventoryTargetSlotId);
            var amount = triggerActivityContext.GetNumberAsInt(ContextEntries.ItemAmount);
            var sourceId = triggerActivityContext.GetNumberAsInt(ContextEntries.InventorySource);

            var itemEntity = entity;
            // The executing entity is handed on as the player who performs the split. The entity
            // passed in is the item.
            var playerEntity = calculationParameters.ExecutingEntity;

            // The source id from the context must name an existing entity. An unknown id gives no
            // result rather than a failure.
            if (!calculationParameters.EntitySystem.TryGet(sourceId, out var sourceEntity))
            {
                return null;
            }

            return new SplitItemCalculationResult(
                itemEntity, targetSlotId, targetSlotIndex, sourceEntity, playerEntity, amount);
        }

        #endregion
    }
}
