/*
 * Resolves color keys to Unity colors through one shared ColorScheme: a key's hex code is prefixed
 * with # and parsed, and a failed parse gives cyan. Skill buttons pick hero or default keys by
 * skill type, and Outlines builds outline setups from these colors.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Setup
{
  public static class ColorManager
  {
    /// <summary>
    /// Built once, when ColorManager's static fields initialize; it copies ColorPalette as it
    /// stands then.
    /// </summary>
    public static readonly ColorScheme Scheme = new ColorScheme();

    public static string GetHexColor(string id)
    {
      return "#" + ColorManager.Scheme.GetHexStringWithId(id);
    }

    public static UnityEngine.Color Get(string id)
    {
      UnityEngine.Color color;
      // An unknown key makes GetHexStringWithId return null, so the string is just # and parsing
      // fails, giving cyan.
      return ColorUtility.TryParseHtmlString(ColorManager.GetHexColor(id), out color) ? color : UnityEngine.Color.cyan;
    }
  }

  public static class ColorManagerExtensions
  {
    public static UnityEngine.Color GetSkillButtonColor(this SkillDefinition skillDefinition, SkillButtonState state)
    {
      return GetSkillButtonColor(skillDefinition.SkillType, state);
    }

    public static UnityEngine.Color GetSkillButtonColor(SkillType skillType, SkillButtonState state)
    {
      // Only SkillType.HeroSkill selects the Hero keys; every other skill type uses the Default
      // keys.
      switch (state)
      {
        case SkillButtonState.Normal:
          return ColorManager.Get(skillType == SkillType.HeroSkill ? ColorManager.Scheme.SkillButtonHeroNormal : ColorManager.Scheme.SkillButtonDefaultNormal);
        case SkillButtonState.Selected:
          return ColorManager.Get(skillType == SkillType.HeroSkill ? ColorManager.Scheme.SkillButtonHeroSelected : ColorManager.Scheme.SkillButtonDefaultSelected);
        case SkillButtonState.Inactive:
          return ColorManager.Get(skillType == SkillType.HeroSkill ? ColorManager.Scheme.SkillButtonHeroInactive : ColorManager.Scheme.SkillButtonDefaultInactive);
        case SkillButtonState.InactiveHighlight:
          return ColorManager.Get(skillType == SkillType.HeroSkill ? ColorManager.Scheme.SkillButtonHeroInactiveHighlight : ColorManager.Scheme.SkillButtonDefaultInactiveHighlight);
        default:
          // Any state outside the four handled ones throws.
          throw new ArgumentOutOfRangeException(nameof (state), state, null);
      }
    }
  }

  public abstract class Outlines
  {
    /// <summary>
    /// Evaluated during Outlines' type initialization, which calls into ColorManager and so
    /// initializes its scheme.
    /// </summary>
    public static OutlineSetup OUTLINE_INTERACTIVEOBJECT = new OutlineSetup(1.25f,  ColorManager.Get(ColorManager.Scheme.OutlineInteractiveObjectDefault));
    public static OutlineSetup OUTLINE_ENTITY_DEFAULT = OutlineSetup.OUTLINE_ENTITY_DEFAULT;
  }
}
