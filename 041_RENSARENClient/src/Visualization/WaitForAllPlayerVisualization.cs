/*
 * Visualization step that pauses the storyboard until every multiplayer participant is ready. In a
 * multiplayer game it announces the wait with a WaitForAllPlayerEvent, subscribes to the manager's
 * ready, disconnect and stop events, and asks the manager to wait; any one of those events lets it
 * continue. In single player it continues immediately.
 */
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Visualization {
    public class WaitForAllPlayerVisualization : AVisualizationItem {
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly IEventSystem mEventSystem;
        private System.Action mCallback;


        public override bool IsAllowedToTimeout() {
            return true;
        }


        public WaitForAllPlayerVisualization(IMultiplayerManager multiplayerManager, IEventSystem eventSystem) {
            mEventSystem = eventSystem;
            mMultiplayerManager = multiplayerManager;
        }

        public override void Execute() {
            Logger.Default.Info(">> >> >> PAUSING. WAIT FOR OTHER PLAYER << << <<");
            // The finish callback is captured before subscribing, so Ready can call it from any of
            // the event handlers.
            mCallback = GetFinishCallback();

            if (mMultiplayerManager.IsMultiplayerGame) {
                SendEvent(new WaitForAllPlayerEvent());

                mMultiplayerManager.AllPlayerReady += OnAllPlayerReady;
                mMultiplayerManager.PlayerDisconnected += OnPlayerDisconnected;
                mMultiplayerManager.GameStop += OnGameStopped;

                mMultiplayerManager.WaitForAllPlayer();
            } else {
                Ready();
            }
        }

        private void OnAllPlayerReady() {
            Ready();
        }

        /// <summary>
        /// A disconnect is treated like readiness, so a player who has left does not keep the wait
        /// open.
        /// </summary>
        private void OnPlayerDisconnected(MultiplayerUserId player) {
            Ready();
        }

        private void OnGameStopped() {
            Ready();
        }


        private void Ready() {
            Logger.Default.Info(">> >> >> ALL PLAYER READY. CONTINUING << << <<");

            // The handlers are removed before AllPlayerReadyEvent is announced, so a later ready,
            // disconnect or stop event does not run Ready a second time for this item.
            if (mMultiplayerManager.IsMultiplayerGame) {
                mMultiplayerManager.PlayerDisconnected -= OnPlayerDisconnected;
                mMultiplayerManager.AllPlayerReady -= OnAllPlayerReady;
                mMultiplayerManager.GameStop -= OnGameStopped;

                SendEvent(new AllPlayerReadyEvent());
            }

            mCallback();
        }

        private void SendEvent<T>(T @event)
            where T : IEvent {
            // A short-lived publisher is created for the single event and disposed right after
            // publishing it.
            using (var publisher = new EventPublisher(mEventSystem)) {
                publisher.PublishEvent(@event);
            }
        }
    }
}
