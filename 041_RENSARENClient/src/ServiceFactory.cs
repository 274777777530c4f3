/*
 * Builds client-side services from the base configuration given at construction. One score service
 * is created in the constructor from the data-mining URL and shared by every season, scoreboard
 * and rotation service this factory returns. Each CreateMatchmakingClient call builds a new
 * matchmaking client with its own web client over the shared request factory and synchronization
 * context.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.DataMining.Interfaces.Scores;
using Dalvevio.Matchmaking.Client;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Core.Compability;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.Client
{
    public class ServiceFactory : IServiceFactory
    {
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly ISynchronizationContext mSynchronizationContext;
        private readonly IScoreService mScoreService;
        private readonly IWebRequestFactory mUniWebRequestFactory;

        public ServiceFactory(BaseConfiguration baseConfiguration, ISynchronizationContext synchronizationContext, IWebRequestFactory uniWebRequestFactory)
        {
            mUniWebRequestFactory = uniWebRequestFactory;
            mSynchronizationContext = synchronizationContext;
            mBaseConfiguration = baseConfiguration;
            var dataMiningConfig = mBaseConfiguration.DataMining;
            // Created once, so all score-based services from this factory share one instance.
            mScoreService = new ScoreService(dataMiningConfig.Url, uniWebRequestFactory);
        }

        public IMatchmakingClient CreateMatchmakingClient(string accountHash, BaseConfiguration baseConfig)
        {

            // The service address and logging switch come from the configuration stored at
            // construction. new Uri with UriKind.Absolute throws UriFormatException if the
            // configured address is not absolute.
            var matchmakingClientConfig = new MatchmakingClientConfig
            {
                PlayerId = accountHash,
                GameName = "ENY",
                BaseUri = new Uri(mBaseConfiguration.MatchmakingServiceAddress, UriKind.Absolute),
                Timeout = TimeSpan.FromSeconds(15),
            };

            // Chooses between real logging and a null logger, so matchmaking logs stay quiet
            // unless the configuration turns them on.
            var log = mBaseConfiguration.MatchMakingServiceLoggingEnabled ? Logger.LoggerInstance : Logger.NullLoggerInstance;
            return new MatchmakingClient(
                matchmakingClientConfig,
                new Dalvevio.Core.Compatibility.Networking.WebClient(new WebClientImpl(mUniWebRequestFactory), mSynchronizationContext),
                new LoggerAdapter(log),
                mSynchronizationContext);
        }



        public ISeasonScoreService CreateScoreServiceForSeason(LeagueSeason season, IEnumerable<LeagueTier> tiers)
        {
            // The SeasonScoreService constructor throws unless the configuration lists exactly one
            // season with this season's id.
            return new SeasonScoreService(mScoreService, mBaseConfiguration, season, tiers);
        }

        public ISimpleScoreboardService CreateSimpleScoreboardService(string scoreBoardAlias)
        {
            return new SimpleScoreboardService(mScoreService, scoreBoardAlias);
        }

        public IRotationScoreService CreateRotationScoreService()
        {
            return new RotationScoreService(mScoreService);
        }
    }
}
