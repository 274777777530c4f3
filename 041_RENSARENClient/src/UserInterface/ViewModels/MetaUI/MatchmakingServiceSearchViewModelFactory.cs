/*
 * Creates a matchmaking search view model for a given match type. It picks a matchmaking client,
 * wraps it in a ServiceMatchProvider with the controller and match type, and builds the view model
 * with the communication adapter, the update dispatcher and the configured matchmaking time. The
 * dependencies are taken once in the constructor and reused by every Create call.
 */
using Dalvevio.Unity;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class MatchmakingServiceSearchViewModelFactory : IMatchmakingSearchViewModelFactory
    {
        private readonly IMetaGameplayCommunicationAdapter mCommunication;
        private readonly IUpdateDispatcher                 mUpdateDispatcher;
        private readonly BaseConfiguration                 mBaseConfig;
        private readonly IServiceFactory                   mServiceFactory;

        public MatchmakingServiceSearchViewModelFactory(IMetaGameplayCommunicationAdapter communication, IServiceFactory serviceFactory, IUpdateDispatcher updateDispatcher, BaseConfiguration baseConfig)
        {
            mServiceFactory   = serviceFactory;
            mBaseConfig       = baseConfig;
            mCommunication    = communication;
            mServiceFactory   = serviceFactory;
            mUpdateDispatcher = updateDispatcher;
        }

        /// <summary>
        /// Each call builds a new client, provider and view model. Nothing is cached between calls.
        /// </summary>
        public IMatchmakingSearchViewModel Create(MatchType matchType, IMetaGameplayController metaGameplayController)
        {
            // Matches against the AI and scripted ones skip creating a real matchmaking client, so no
            // service connection is opened for them.
            var matchmakingClient = matchType == MatchType.VsArtificialIntelligence || matchType == MatchType.Scripted ?
                new NullMatchmakingClient() :
                mServiceFactory.CreateMatchmakingClient(mCommunication.AccountHash, mBaseConfig);
            return new MatchmakingServiceSearchViewModel(mCommunication,
                                                         new ServiceMatchProvider(matchmakingClient, metaGameplayController, matchType), mUpdateDispatcher,
                                                         mBaseConfig.UI.MatchmakingTimeInSeconds,
                                                         matchType);
        }
    }
}
