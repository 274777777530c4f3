/*
 * Holds the main menu's multiplayer state as observable values for data binding: whether the
 * multiplayer entry is shown, whether a lobby exists, the chosen game type, and the busy and
 * matchmaking flags. The constructor subscribes to the platform's online-state changes and the
 * manager's LobbyLeft event, and Dispose removes both handlers. Hosting records the game type and
 * creates a lobby through a promise. A successful matchmaking result sets JoinGame, and leaving a
 * lobby resets the type to Undefined and clears HasLobby.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class MultiplayerPanelViewModel : IMultiplayerPanelViewModel, IDisposable
    {
        public IObservableValue<bool> HasLobby
        {
            get
            {
                return mHasLobby;
            }
        }

        public IObservableValue<bool> ShowPlayMultiplayer
        {
            get
            {
                return mShowPlayMultiplayer;
            }
        }

        public IObservableValue<MultiplayerGameType> GameType
        {
            get
            {
                return mGameType;
            }
        }

        /// <summary>
        /// A plain bool read live from the manager on each access, not an observable, so bindings
        /// see a change only when they read it again.
        /// </summary>
        public bool IsPlayTogether
        {
            get
            {
                return mMultiplayerManager.IsPlayTogether;
            }
        }

        public IObservableValue<bool> IsMatchmaking
        {
            get
            {
                return mIsMatchmaking;
            }
        }

        public IObservableValue<bool> IsBusy
        {
            get
            {
                return mIsBusy;
            }
        }

        private readonly IObservableVariable<bool> mShowPlayMultiplayer = new ObservableBool(false);
        private readonly IObservableVariable<bool> mHasLobby = new ObservableBool(false);
        /// <summary>
        /// The game type starts as Undefined and every flag starts false until an event or user
        /// action changes it.
        /// </summary>
        private IObservableVariable<MultiplayerGameType> mGameType = new ObservableVariable<MultiplayerGameType>(MultiplayerGameType.Undefined);
        private ObservableVariable<bool> mIsMatchmaking = new ObservableVariable<bool>(false);
        private ObservableVariable<bool> mIsBusy = new ObservableVariable<bool>(false);

        private readonly IPlatform mPlatform;
        private readonly IMultiplayerManager mMultiplayerManager;

        public MultiplayerPanelViewModel(IMainMenuViewModel mainMenuViewModel, IPlatform platform,
                                         IMultiplayerManager multiplayerManager)
        {
            mPlatform = platform;
            mMultiplayerManager = multiplayerManager;
            mMultiplayerManager.LobbyLeft += OnLobbyLeft;
            mPlatform.OnlineStateChanged += UpdateOnlineState;
            // Called once here so the entry matches the current online state without waiting for
            // the first event.
            UpdateOnlineState();
        }

        private void UpdateOnlineState()
        {
            if (mPlatform.IsOnline)
            {
                // While online, the entry shows if multiplayer is enabled or if initialization
                // reported an error. For example, IsEnabled false with InitializationError equal
                // to NoError hides it.
                mShowPlayMultiplayer.Value = mMultiplayerManager.IsEnabled || mMultiplayerManager.InitializationError != PlatformError.NoError;
            }
            else
            {
                // Offline always hides the entry, whatever the manager's state.
                mShowPlayMultiplayer.Value = false;
            }
        }

        public void Dispose()
        {
            mPlatform.OnlineStateChanged -= UpdateOnlineState;
            mMultiplayerManager.LobbyLeft -= OnLobbyLeft;
        }

        public void HostGame(bool newGame)
        {
            // The game type is recorded even when a lobby already exists; only creating the lobby
            // is skipped in that case.
            mGameType.Value = newGame ? MultiplayerGameType.NewGame : MultiplayerGameType.ExistingGame;

            if (!(HasLobby.Value))
            {
                CreateLobby();
            }
        }

        public void CreateLobby()
        {
            // Busy is set before the request and cleared in both the success and the error branch.
            mIsBusy.Value = true;
            mMultiplayerManager.CreateLobby()
                .Then(
                    action =>
                    {
                        // Invitations go out only when this client is host of a PlayTogether
                        // session, with the text looked up by localization key.
                        if (mMultiplayerManager.IsHost && mMultiplayerManager.IsPlayTogether)
                        {
                            mMultiplayerManager.InvitePlayTogetherInvitees(LocalizationManager.Translate("Multiplayer.InvitationText"));
                        }
                                              
                        mIsBusy.Value = false;
                        // HasLobby becomes true only after the optional invitations have been
                        // sent.
                        mHasLobby.Value = true;
                    })
                    .OnError(action =>
                    {
                        mIsBusy.Value = false;

                        // On failure the platform error is shown as a notification with an empty
                        // callback.
                        var error = action.Error as PlatformException;

                        mPlatform.ShowNotification(error.PlatformError,
                                                   () =>
                                                   {
                                                   },
                                                   null);
                    });
        }

        public void FindMatch()
        {
            // Matchmaking starts only from Initialized, so repeated clicks while searching do nothing.
            if (mMultiplayerManager.CurrentState == MultiplayerState.Initialized)
            {
                mIsMatchmaking.Value = true;
                // Only a success handler is attached, and OnMatchmakingCompleted receives the
                // result value.
                mMultiplayerManager.StartMatchmaking()
                    .Then(action => OnMatchmakingCompleted(action.Value)); 
            }
        }

        public void Back()
        {
            // Only the two local flags are cleared; no call is made to the multiplayer manager.
            mIsMatchmaking.Value = false;
            mIsBusy.Value = false;
        }
        
        private void OnLobbyLeft(Lobby lobby)
        {
            mGameType.Value = MultiplayerGameType.Undefined;
            mHasLobby.Value = false;
        }

        private void OnMatchmakingCompleted(MatchmakingResult result)
        {
            mIsMatchmaking.Value = false;
            // A result other than Success only clears the matchmaking flag and leaves the lobby
            // state and game type as they were.
            if(result == MatchmakingResult.Success)
            {
                mGameType.Value = MultiplayerGameType.JoinGame;
                mHasLobby.Value = true;
            }
        }
    }
}
