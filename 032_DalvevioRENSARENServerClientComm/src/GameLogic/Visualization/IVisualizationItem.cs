/*
 * A visualization step that is started, then polled for completion and for whether it may time
 * out.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization
{
    public interface IVisualizationItem
    {
        void Start();
        bool IsFinished();
        bool IsAllowedToTimeout();
    }
}
