/*
 * Source condition, also marked as IBaseCondition, that passes when the executing entity has a
 * WeaponDefinitionComponent whose WeaponType equals the configured one.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class ExecutingEntityIsWeaponTypeCondition : ASourceCondition, IBaseCondition
    {
        public int WeaponType { get; set; }

        [UsedImplicitly]
        public ExecutingEntityIsWeaponTypeCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            var executingEntity = activityParameters.ExecutingEntity;
            WeaponDefinitionComponent weaponDefinitionComponent;
            // A missing executing entity, a missing weapon component and a different weapon type
            // all fall through to the same failure path.
            if (executingEntity != null && executingEntity.TryGetComponent(out weaponDefinitionComponent) && weaponDefinitionComponent.WeaponType == WeaponType)
            {
                return true;
            }

            // Every failure records the translated wrong-weapon detail on the activity parameters,
            // so callers can show a reason.
            string message = LocalizationManager.Translate("FailedConditions.WrongWeapon");
            activityParameters.AddFailedConditionDetail(message);
            return false;
        }
    }
}
