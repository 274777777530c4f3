/*
 * Sets the activity's executing entity to the item the equipment system reports as currently
 * selected for the source; it assigns the value directly and adds no calculation result.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SetExecutingEntityFromSelectedItemCalculation : ASourceCalculation
    {
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            IEquipmentSystem inventorySystem = activityParameters.GameworldInstance.MetaSystemsContext.EquipmentSystem;

            activityParameters.ExecutingEntity = inventorySystem.GetCurrentSelectedItem(activityParameters.Source);
        }
    }
}
