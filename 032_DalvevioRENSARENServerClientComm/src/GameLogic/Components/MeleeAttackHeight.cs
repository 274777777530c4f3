/*
 * Relative height of a melee attack; None is 0, and so it is the default value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public enum MeleeAttackHeight
    {
        None,
        Same,
        SameOverCover,
        Up,
        Down
    }
}
