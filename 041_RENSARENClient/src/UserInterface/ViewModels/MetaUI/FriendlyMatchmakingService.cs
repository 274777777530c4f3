/*
 * Sets up a friendly match against a named opponent without a real matchmaking search. The factory
 * builds the standard search view model but gives it a FriendlyMatchProvider holding the local
 * account and the opponent, and that provider's request resolves at once with one single-player
 * team per participant.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Matchmaking.Client;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;

using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.Core.Compability.Interfaces.Timing;


namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class FriendlyMatchProvider : IMatchProvider
    {
        private readonly List<Team> mTeams;

        public FriendlyMatchProvider(IEnumerable<string> players)
        {
            // Each id becomes its own team of one, in the order given.
            mTeams = players.Select(p => new Team { PlayerIds = new[] { p } }).ToList();
        }

        public IPromise<MatchMakingResult> RequestMatch()
        {
            // The promise is resolved before it is returned, so no search takes place and Abort
            // has nothing to cancel.
            var promise = new Promise<MatchMakingResult>();
            promise.Set(new MatchMakingResult(mTeams));
            return promise;
        }

        public void Abort()
        {

        }
    }

    public class FriendlyMatchSearchViewModelFactory : IMatchmakingSearchViewModelFactory
    {
        readonly BaseConfiguration mBaseConfig;
        readonly string mOpponent;
        readonly IMetaGameplayCommunicationAdapter mCommunication;
        readonly IUpdateDispatcher mUpdateDispatcher;

        public FriendlyMatchSearchViewModelFactory(
            IMetaGameplayCommunicationAdapter communication,
            IUpdateDispatcher updateDispatcher,
            BaseConfiguration baseConfig,
            string opponent)
        {
            mBaseConfig = baseConfig;
            mOpponent = opponent;
            mCommunication = communication;
            mUpdateDispatcher = updateDispatcher;
        }

        public IMatchmakingSearchViewModel Create(MatchType matchType, IMetaGameplayController metaGameplayController)
        {
            // The local account hash comes first, then the opponent; the metaGameplayController
            // argument is not used, and the time limit comes from the UI configuration.
            return new MatchmakingServiceSearchViewModel(mCommunication, new FriendlyMatchProvider(new[] { mCommunication.AccountHash, mOpponent }), mUpdateDispatcher, mBaseConfig.UI.MatchmakingTimeInSeconds, matchType);      
        }
    }
}
