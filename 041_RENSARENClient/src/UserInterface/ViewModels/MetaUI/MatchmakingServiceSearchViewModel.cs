/*
 * Holds the state of one matchmaking search. A match configuration from SetMatch and the player's
 * readiness from MakeReady may arrive in either order, and StartMatchIfAllDataAvailable sends the
 * StartMatch request once both are present. The request is sent at most once per instance, because
 * mStartMatchMessageSent is never reset. After a match is found for ranked, unranked or AI games,
 * the update dispatcher ticks TimeLeft down to zero. StopSearchingForMatch resets that countdown
 * and aborts the provider.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class MatchmakingServiceSearchViewModel : IMatchmakingSearchViewModel, IDisposable, IUpdatableSystem
    {
        private MatchConfiguration mMatch;
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;
        private readonly IMatchProvider mMatchProvider;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        /// <summary>
        /// Set only by MakeReady. It is one of the two conditions for sending StartMatch.
        /// </summary>
        private bool mSelectedLoadout;

        private readonly IObservableVariable<float> mTimeLeft = new ObservableFloat();
        private readonly IObservableVariable<bool> mMatchFound = new ObservableBool();
        private readonly int mMatchmakingTimeInSeconds;
        private readonly MatchType mMatchType;
        private bool mStartMatchMessageSent;

        public MatchmakingServiceSearchViewModel(IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter, IMatchProvider matchProvider, IUpdateDispatcher updateDispatcher, int matchmakingTimeInSeconds, MatchType matchType)
        {
            mMatchmakingTimeInSeconds = matchmakingTimeInSeconds;
            mMatchType = matchType;
            mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
            mMatchProvider = matchProvider;
            mUpdateDispatcher = updateDispatcher;
            // The countdown begins at the full matchmaking time and keeps that value until a match
            // registers this instance for updates.
            TimeLeft.Value = matchmakingTimeInSeconds;
            mStartMatchMessageSent = false;
        }

        public void SetMatch(MatchConfiguration match)
        {
            mMatch = match;

            mMatchFound.Value = true;
            // Scripted and any other match types get no countdown; only these three register for
            // updates.
            if (MatchType == MatchType.Ranked || MatchType == MatchType.Unranked || MatchType == MatchType.VsArtificialIntelligence)
                mUpdateDispatcher.Register(this);
            StartMatchIfAllDataAvailable();
        }

        public void StopSearchingForMatch()
        {
            mMatchFound.Value = false;
            // Resets to the full time, so a countdown bound to this view shows the starting value
            // again.
            mTimeLeft.Value = mMatchmakingTimeInSeconds;
            mUpdateDispatcher.Unregister(this);
            mMatchProvider.Abort();
        }

        void StartMatchIfAllDataAvailable()
        {
            // Waits for both the match and the ready flag, and never sends twice.
            if (mMatch == null || !mSelectedLoadout || mStartMatchMessageSent)
                return;
            mStartMatchMessageSent = true;
            // The mission uses the match's map and only its human players.
            mMetaGameplayCommunicationAdapter.StartMatch(new MissionSpecification { Map = mMatch.Mapname, Players = mMatch.AllHumanPlayers().ToList() });
        }

        public void MakeReady()
        {
            mSelectedLoadout = true;
            StartMatchIfAllDataAvailable();
        }

        public IPromise<MatchMakingResult> StartSearchingForMatch()
        {
            return mMatchProvider.RequestMatch();
        }

        public IObservableVariable<float> TimeLeft => mTimeLeft;
        public IObservableVariable<bool> MatchFound => mMatchFound;
        public MatchType MatchType => mMatchType;

        /// <summary>
        /// Counts down in fixed-step time and clamps at zero. For example, 0.01 left and a step of
        /// 0.02 gives 0, after which the instance unregisters and stops ticking.
        /// </summary>
        public void Update(IDeltaTime delta)
        {
            // Decrement timer by time since last update
            mTimeLeft.Value = Mathf.Max(mTimeLeft.Value - delta.FixedDeltaTime, 0);
            if (mTimeLeft.Value <= 0f)
                mUpdateDispatcher.Unregister(this);
        }

        public void Dispose()
        {
            mUpdateDispatcher.Unregister(this);
        }
    }
}
