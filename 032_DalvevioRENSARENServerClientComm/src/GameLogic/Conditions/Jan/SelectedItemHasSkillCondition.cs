/*
 * Passes when the source's currently selected item carries a SelectedItemSkillComponent whose
 * Skills contain SkillId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class SelectedItemHasSkillCondition : ASourceCondition, IBaseCondition
    {
        public int SkillId { get; set; }
        [UsedImplicitly]
        public SelectedItemHasSkillCondition() { }

        public override bool IsFulfilledBy(ActivityParameters param)
        {
            var weapon = param.GameworldInstance.MetaSystemsContext.EquipmentSystem.GetCurrentSelectedItem(param.Source);
            if (weapon != null && weapon.TryGetComponent(out SelectedItemSkillComponent skill))
            { 
                // When the selected item has the component, the Contains result is returned
                // directly, so a missing skill fails without a failure detail.
                return skill.Skills.Contains(SkillId);
            }

            // Reached only when no item is selected or the item lacks the component. The
            // translated WrongWeapon text is then recorded as the failure detail.
            var failedConditionDetail = LocalizationManager.Translate("FailedConditions.WrongWeapon");
            param.AddFailedConditionDetail(failedConditionDetail);
            return false;
        }
    }
}
