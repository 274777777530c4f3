/*
 * Exposes whether the multiplayer manager is currently matchmaking, as an observable flag for the
 * UI, and lets the UI cancel matchmaking.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;

namespace RENSAREN.Client.UserInterface.ViewModels
{
    public class MatchmakingPanelViewModel : IMatchmakingPanelViewModel
    {
        private readonly IMultiplayerManager mMultiplayerManager;

        /// <summary>
        /// Starts false and changes only when MultiplayerStateChanged fires, so it does not read
        /// the manager's state at construction.
        /// </summary>
        public IObservableVariable<bool> IsMatchmaking { get; } = new ObservableBool(false);

        public MatchmakingPanelViewModel(IMainMenuViewModel mainMenuViewModel, IMultiplayerManager multiplayerManager)
        {
            mMultiplayerManager = multiplayerManager;
            // The subscription keeps this object referenced by the manager until Dispose
            // unsubscribes it.
            mMultiplayerManager.MultiplayerStateChanged += SetMatchmaking;
        }

        public void Dispose()
        {
            mMultiplayerManager.MultiplayerStateChanged -= SetMatchmaking;
        }

        public void StopMatchmaking()
        {
            // Asks the manager to stop only while it reports Matchmaking; in any other state the
            // call does nothing.
            if (mMultiplayerManager.CurrentState == MultiplayerState.Matchmaking)
            {
                mMultiplayerManager.StopMatchmaking();
            }
        }

        private void SetMatchmaking(MultiplayerState state)
        {
            IsMatchmaking.Value = MultiplayerState.Matchmaking == state;
        }
    }
}
