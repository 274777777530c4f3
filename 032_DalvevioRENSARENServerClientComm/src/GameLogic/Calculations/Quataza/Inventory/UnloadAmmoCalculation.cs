/*
 * Builds the result for unloading a weapon's ammo into an inventory slot. The entity the
 * calculation runs on is the target, and the executing entity is taken as the weapon. The source
 * entity id, target slot id and slot index come from the trigger activity context. A missing
 * context, a missing number or an unknown source returns null instead of a result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.Inventory
{
    public class UnloadAmmoCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            ITriggerActivityContext context = calculationParameters.SourceWorkspace.TriggerActivityContext;
            if (context == null)
            {
                return null;
            }

            // All three numbers must be present before any of them is read; each failed check
            // returns null.
            if (!context.HasNumber(TriggerActivity.ContextEntries.InventoryTargetSlotIndex)
                || !context.HasNumber(TriggerActivity.ContextEntries.InventoryTargetSlotId)
                || !context.HasNumber(TriggerActivity.ContextEntries.InventorySource))
            {
                return null;
            }

            Entity target = entity;
            int targetSlotIndex = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetSlotIndex);
            int targetSlotId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventoryTargetSlotId);
            int sourceEntityId = context.GetNumberAsInt(TriggerActivity.ContextEntries.InventorySource);
            Entity source;
            if (!calculationParameters.EntitySystem.TryGet(sourceEntityId, out source))
            {
                return null;
            }

            // The weapon is not checked here; the result only unloads when the weapon holds a
            // positive ammo count.
            var weaponItem = calculationParameters.ExecutingEntity;
            return new UnloadAmmoCalculationResult(target, targetSlotIndex, targetSlotId, source, weaponItem);
        }
    }
}
