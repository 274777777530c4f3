/*
 * Exposes the raw internal float of a status value for saving.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public interface ISaveableStatusValue
    {
        float InternalValue { get; }
    }
}
