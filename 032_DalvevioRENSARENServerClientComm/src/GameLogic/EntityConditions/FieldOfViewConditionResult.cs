/*
 * Three-valued result of a field of view check: true, false or investigate.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public enum FieldOfViewConditionResult
    {
        True,
        False,
        Investigate
    }
}
