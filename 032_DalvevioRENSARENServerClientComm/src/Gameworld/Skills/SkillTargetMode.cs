/*
 * Whether a skill target comes from the active skill or the selected item's skill; zero is
 * Undefined.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public enum SkillTargetMode
    {
        Undefined = 0,
        ActiveSkill = 1,
        SelectedItemSkill = 2,
    }
}
