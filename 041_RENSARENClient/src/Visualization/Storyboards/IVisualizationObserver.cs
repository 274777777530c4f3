/*
 * Tracks movements through register and unregister calls, reports whether a movement is in
 * progress, can clear all active movements, and hands out wait-for-callback visualization items.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public interface IVisualizationObserver
    {
        bool MovementInProgress { get; }

        void RegisterMovement();
        void UnregisterMovement();

        WaitForCallbackVisualizationItem SubscribeWaitforCallbackItem();
        void ClearAllActiveMovements();
    }
}
