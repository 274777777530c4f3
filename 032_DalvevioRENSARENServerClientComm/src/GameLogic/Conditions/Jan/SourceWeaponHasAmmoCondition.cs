/*
 * Hands the source's currently selected item from the equipment system to ConditionHelper.HasAmmo
 * and routes its failure text into the activity's failed-condition details.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class SourceWeaponHasAmmoCondition : ASourceCondition, IBaseCondition
    {
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            var weapon = activityParameters.GameworldInstance.MetaSystemsContext.EquipmentSystem.GetCurrentSelectedItem(activityParameters.Source);
            var result = ConditionHelper.HasAmmo(weapon, text => activityParameters.AddFailedConditionDetail(text));
            return result;
        }
    }
}
