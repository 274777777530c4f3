/*
 * Names whether a floating text is anchored to an entity or to a position.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public enum FloatingTextTarget
    {
        Entity = 0,
        Position = 1,
    }
}
