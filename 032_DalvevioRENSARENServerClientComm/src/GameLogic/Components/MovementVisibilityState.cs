/*
 * Whether a movement is shown as a normal move or as an instant one.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public enum MovementVisibilityState
    {
        NormalMove,
        InstantMove
    }
}
