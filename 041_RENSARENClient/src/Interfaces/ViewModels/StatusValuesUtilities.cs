using System.Collections.Generic;
using System.Globalization;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.ViewModels
{
    /// <summary>
    /// The stats of a character as the cards and sheets show them, in the order damage, health,
    /// movement. The bar strengths come from the character data; the values are formatted with the
    /// invariant culture.
    /// </summary>
    public static class StatusValuesUtilities
    {
        public static IEnumerable<StatusValue> StatusValues(ICharacterData characterData)
        {
            yield return new StatusValue
                {
                    Color = new Color(160 / 255f, 65 / 255f, 65 / 255f),
                    Name = LocalizationManager.Instance.TranslateText("InfoStatPanel_DamageStatTitle"),
                    Strength = characterData.DamageStrength,
                    Value = GetBaseSkillDamageString(characterData),
                    IconName = "icon_damage_colored"
                };
            yield return new StatusValue
                {
                    Color = new Color(65 / 255f, 130 / 255f, 105 / 255f),
                    Name = LocalizationManager.Instance.TranslateText("InfoStatPanel_HealthStatTitle"),
                    Strength = characterData.HealthStrength,
                    Value = characterData.Hitpoints.ToString(CultureInfo.InvariantCulture),
                    IconName = "icon_health_colored"
                };
            yield return new StatusValue
                {
                    Color = new Color(65 / 255f, 105 / 255f, 160 / 255f),
                    Name = LocalizationManager.Instance.TranslateText("InfoStatPanel_MovementStatTitle"),
                    Strength = characterData.MovementStrength,
                    Value = characterData.MovementRange.ToString(CultureInfo.InvariantCulture),
                    IconName = "icon_movement_colored"
                };
        }

        /// <summary>
        /// The damage of the default skill. With a critical bonus it reads as a range from the base
        /// to the base plus the critical damage, e.g. damage 4 with critical 3 gives "4-7".
        /// </summary>
        public static string GetBaseSkillDamageString(ICharacterData characterData)
        {
            ISkillData skill = characterData.DefaultSkill;
            if (skill.CriticalDamage > 0)
                return string.Format(CultureInfo.InvariantCulture, "{0}-{1}", skill.Damage, skill.Damage + skill.CriticalDamage);
            return skill.Damage.ToString(CultureInfo.InvariantCulture);
        }
    }
}
