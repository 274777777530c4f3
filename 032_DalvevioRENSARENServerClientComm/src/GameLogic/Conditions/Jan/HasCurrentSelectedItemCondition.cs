/*
 * Passes when the equipment system reports a currently selected item for the source entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class HasCurrentSelectedItemCondition : ASourceCondition
    {
        public HasCurrentSelectedItemCondition() { }

        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            var equipmentSystem = activityParameters.GameworldInstance.MetaSystemsContext.EquipmentSystem;
            var source = activityParameters.Source;

            // Only a null result fails, and no failure detail is added in that case.
            return equipmentSystem.GetCurrentSelectedItem(source) != null;
        }
    }
}
