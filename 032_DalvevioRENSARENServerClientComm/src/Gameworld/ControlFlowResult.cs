/*
 * Tells a loop whether to continue or break; Continue is 0 and the default.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public enum ControlFlowResult
    {
        Continue,
        Break,
    }
}
