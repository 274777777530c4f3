/*
 * Drives one matchmaking attempt from start to mission launch. StartMatchmaking creates a search
 * view model for the chosen match type. AI and scripted matches go straight to the communication
 * adapter; other types run a search whose promise leads to MadeMatch or OnMatchmakingError. The
 * server's match configuration comes back through OnMadeMatch and is handed to the current search,
 * and ReadyClient marks the player ready on that same search. mCurrentSearch is the shared state:
 * a null value means no search is running, and every handler checks it or clears it through
 * StopSearch.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Matchmaking.Client;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Events;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using IMatchMakingViewModel = RENSAREN.Client.Interfaces.ViewModels.IMatchMakingViewModel;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    /// <summary>
    /// Communicates with the matchmaking service to search for matches and update clients (through the metagameplay service)
    /// </summary>
    public class MatchMakingViewModel : IMatchMakingViewModel, IDisposable
    {
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
        private readonly IMetaGameplayController mMetagameplayController;
        private readonly IErrorView mErrorView;
        private readonly Action mCloseLoadout;
        private readonly IMatchmakingSearchViewModelFactory mMatchmakingSearchViewModelFactory;
        private readonly IClientMasterImageViewModel mMasterImageViewModel;
        private readonly ITimeProvider mTimeProvider;
        private readonly bool mShouldRetryMatchMaking;
        private readonly Action mOnCancelMatch;

        /// <summary>
        /// Holds the active search, or null once StopSearch has run; the cancellation, timeout and
        /// made-match handlers all skip their work when it is null.
        /// </summary>
        private IObservableVariable<IMatchmakingSearchViewModel> mCurrentSearch = new Observables.ObservableMatchmakingSearchViewModel();

        private readonly IObservableVariable<bool> mIsReady;
        private MatchType mMatchType;
        /// <summary>
        /// Set by StartSearch and subtracted from the current time in MadeMatch to give the search
        /// duration sent to the server.
        /// </summary>
        private DateTime mLastSearchStartedAt;

        public MatchMakingViewModel(IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter,
                                    IMetaGameplayController metagameplayController,
                                    IErrorView errorView,
                                    Action closeLoadout,
                                    IMatchmakingSearchViewModelFactory matchmakingSearchViewModelFactory,
                                    IClientMasterImageViewModel masterImageViewModel,
                                    ITimeProvider timeProvider,
                                    bool shouldRetryMatchMaking,
                                    Action onCancelMatch)
        {
            mMatchmakingSearchViewModelFactory = matchmakingSearchViewModelFactory;
            mMasterImageViewModel = masterImageViewModel;
            mTimeProvider = timeProvider;
            mShouldRetryMatchMaking = shouldRetryMatchMaking;
            mOnCancelMatch = onCancelMatch;
            mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            mMetagameplayController = metagameplayController;
            mErrorView = errorView;
            mCloseLoadout = closeLoadout;

            // Plain assignment rather than +=, so this instance replaces any OnMadeMatch callback
            // set earlier on the same adapter.
            mMetaGameplayCommunicationAdapter.OnMadeMatch = OnMadeMatch;
            mMetaGameplayCommunicationAdapter.OnMissionInstanceReceived += OnStartMission;
            mMetaGameplayCommunicationAdapter.OnStartMissionCancelled += OnStartMissionCancelled;

            mIsReady = new ObservableBool();
        }

        /// <summary>
        /// Acts only while a search is active. StopSearch runs first so that a retry's new search
        /// is not cleared straight away. A non-empty payload means the server rejected the loadout,
        /// so an error is shown and OK closes the loadout. An empty payload starts a new search
        /// with the same match type, but only when retrying is enabled. mOnCancelMatch is called in
        /// every case that reaches it.
        /// </summary>
        private void OnStartMissionCancelled(object sender, ResponseEventArgs e)
        {
            if (mCurrentSearch.Value != null)
            {
                Logger.Warning("MatchMakingViewModel.OnStartMissionCancelled(): Cancelling match search, requesting new one.");
                StopSearch();

                if (e.Payload.Any())
                {
                    mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_LoadoutInvalidMessage"), mCloseLoadout, LocalizationManager.Instance.TranslateText("OkDialogue_LoadoutInvalidTitle"));
                    Logger.Warning("MatchMakingViewModel.OnStartMissionCancelled(): Server cancelled StartMission:\n{0}", e.Payload);
                }
                else if (mShouldRetryMatchMaking)
                    StartMatchmaking(mMatchType);

                mOnCancelMatch();
            }
        }

        public IObservableVariable<IMatchmakingSearchViewModel> CurrentSearch
        {
            get => mCurrentSearch;
            set => mCurrentSearch = value;
        }

        public IObservableValue<bool> IsReady => mIsReady;

        public void StartMatchmaking(MatchType matchType)
        {
            // Invalid is ignored and no state changes, so any previous search stays as it was.
            if (matchType == MatchType.Invalid)
                return;

            mMatchType = matchType;
            // A search view model is created for every valid type, including AI and scripted, so
            // OnMadeMatch and ReadyClient always have a target.
            mCurrentSearch.Value = mMatchmakingSearchViewModelFactory.Create(matchType, mMetagameplayController);
                        
            if (matchType == MatchType.VsArtificialIntelligence)
                mMetaGameplayCommunicationAdapter.MakeMatch(mMasterImageViewModel.MasterImagePath.Value, mMetagameplayController);
            else if (matchType == MatchType.Scripted)
                mMetaGameplayCommunicationAdapter.MakeScriptedMission(1245197, mMasterImageViewModel.MasterImagePath.Value);
            else
                StartSearch();
        }
        private void StartSearch()
        {
            // Promise handlers are attached after the ready flag and start time are set, so both
            // are already in place when MadeMatch runs.
            var currentSearch = mCurrentSearch.Value.StartSearchingForMatch();

            mIsReady.Value = false;
            mLastSearchStartedAt = mTimeProvider.UtcNow;

            currentSearch.Then(MadeMatch);
            currentSearch.OnError(OnMatchmakingError);
        }

        /// <summary>
        /// Requires an active search; if StopSearch has already cleared it, mCurrentSearch.Value is
        /// null and this throws NullReferenceException.
        /// </summary>
        public void ReadyClient()
        {
            mCurrentSearch.Value.MakeReady();
            mIsReady.Value = true;
        }

        private void OnMatchmakingError(IPromise<MatchMakingResult> promise)
        {
            mIsReady.Value = false;
            mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_MatchmakingNotAvailable"), OnErrorOkClicked);

            // For example, a TimeoutException with the message "wait {5}" is logged as
            // "Matchmaking returned an Error: TimeoutException: wait |5|".
            var errorMessage = $"Matchmaking returned an Error: {promise.Error.GetType().Name}: {promise.Error.Message.Replace('{', '|').Replace('}', '|')}";
            Logger.Error("{0}", errorMessage);
            StopSearch();
        }

        private void OnErrorOkClicked()
        {
            mCloseLoadout();
        }

        private void MadeMatch(IPromise<MatchMakingResult> promise)
        {
            var matchMakingResult = promise.Value;
            // A search that ended without success is treated as a timeout, not as an error.
            if (!matchMakingResult.WasSearchSuccessful)
            {
                MatchmakingTimedOut();
                return;
            }
            // Takes the first player id of each team, so teams [[a, b], [c]] give [a, c]. Each
            // team must list at least one player, because First() throws on an empty sequence.
            var teamIdentifiers = matchMakingResult.Teams.Select(t => t.PlayerIds.First()).ToArray();
            Logger.Info("Found match with {0}", string.Join(",", teamIdentifiers));
            mMetaGameplayCommunicationAdapter.MakeMatch(teamIdentifiers
                                                      , mCurrentSearch.Value != null ? mCurrentSearch.Value.MatchType : MatchType.VsArtificialIntelligence
                                                      , mMasterImageViewModel.MasterImagePath.Value
                                                      , mTimeProvider.UtcNow - mLastSearchStartedAt
                                                      , mMetagameplayController);
        }

        private void MatchmakingTimedOut()
        {
            // Returns early when the search was already aborted or cancelled, so no late "no
            // opponent" dialog appears.
            if (mCurrentSearch.Value == null)
                return;
            mErrorView.ShowErrorMessage(LocalizationManager.Instance.TranslateText("OkDialogue_NoOpponentFoundMessage"), OnErrorOkClicked);
            StopSearch();
        }

        public void AbortMatchmaking()
        {
            // Tells the server first, then clears the local search. Dispose reuses this, so
            // disposing the view model also ends any search.
            mMetaGameplayCommunicationAdapter.AbortJoinMission();
            StopSearch();
        }

        private void StopSearch()
        {
            // Clears the field before stopping the old search, so observers see null at once. A
            // second call finds null and does nothing.
            var currentSearch = mCurrentSearch.Value;
            mCurrentSearch.Value = null;
            if (currentSearch != null) currentSearch.StopSearchingForMatch();
        }

        private void OnStartMission(object sender, MissionInstanceReceivedEventArgs missionInstanceReceivedEventArgs)
        {
            // When a mission instance arrives the search is over, so the search view model is
            // released.
            StopSearch();
        }

        private void OnMadeMatch(MatchConfiguration result)
        {
            if (mCurrentSearch.Value != null)
                mCurrentSearch.Value.SetMatch(result);
            else
                Logger.Warning("Match has been made, although player has already left the matchmaking");
        }

        public void Dispose()
        {
            AbortMatchmaking();
        }
    }
}
