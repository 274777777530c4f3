/*
 * Mode of a skill. The zero value is Undefined, and InvalidSkill is a separate explicit value, so
 * an unset mode and an invalid skill can be told apart.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public enum SkillMode
    {
        Undefined = 0,
        Attack = 1,
        Overwatch = 2,
        SelfSelection = 3,
        AoE = 4,
        SelectFriendly = 5,
        Shadowwalk = 6,
        ConfirmInstant = 7,
        InvalidSkill = 8,
    }
}
