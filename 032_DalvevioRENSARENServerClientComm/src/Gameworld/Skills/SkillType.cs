/*
 * Skill category; the zero value is Default, so an unset field reads as Default rather than
 * HeroSkill.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public enum SkillType
    {
        Default = 0,
        HeroSkill = 1,
    }
}
