/*
 * Starts a matchmaking search using the player's ELO and the match type as string search
 * parameters. RequestMatch returns a promise that resolves to the client's result wrapped in a
 * MatchMakingResult, and Abort cancels the search in progress through the same client.
 */
using System;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Matchmaking.Client;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using MatchType = RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType;
using IMatchmakingClient = Dalvevio.Matchmaking.Client.IMatchmakingClient;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class ServiceMatchProvider : IMatchProvider
    {
        private readonly IMatchmakingClient mMatchmakingClient;
        private readonly IMetaGameplayController mMetaGameplayController;
        private readonly MatchType mMatchType;

        public ServiceMatchProvider(IMatchmakingClient matchmakingClient, IMetaGameplayController metaGameplayController, MatchType matchType)
        {
            mMatchmakingClient = matchmakingClient;
            mMetaGameplayController = metaGameplayController;
            mMatchType = matchType;
        }

        public IPromise<MatchMakingResult> RequestMatch()
        {
            Logger.Info("MatchmakingSearchViewModel.StartSearchingForMatch(): Initializing matchmaking service.");
            // Clamps the score to at least 1 and formats it with the invariant culture. For
            // example, 0 or -20 becomes "1", and 1500 becomes "1500" whatever the device locale.
            var playerEloScore = (Math.Max(mMetaGameplayController.EloScore, 1)).ToString(
                CultureInfo.InvariantCulture);
            Logger.Info("MatchmakingSearchViewModel.StartSearchingForMatch(): Starting matchmaking for matches with ELO {0} with matchtype: {1}", playerEloScore, mMatchType);
            // Only MatchType.Ranked is sent as "Ranked". Every other value is sent as "Unranked".
            var matchType = (mMatchType == MatchType.Ranked ? "Ranked" : "Unranked");

            var searchParameters =
                new SearchInputBuilder()
                    .AddParameter("ELO", playerEloScore)
                    .AddParameter("MatchType", matchType)
                    .Build();

            var requestPromise = mMatchmakingClient.StartSearching(searchParameters);

            // Forwards the client's outcome into a new promise, mapping a success value through
            // the MatchMakingResult constructor.
            return requestPromise.ForwardTo(new Promise<MatchMakingResult>(), 
                r => new MatchMakingResult(r));
        }

        public void Abort()
        {
            mMatchmakingClient.CancelSearch();
        }
    }
}
