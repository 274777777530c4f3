using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Configuration;
using Dalvevio.Matchmaking.Client;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.Client.Interfaces
{
    /// <summary>
    /// All the services seen by the app are implemented with a Service Oriented Architecture, allowing them to be injected
    /// to be consumed by the application layer. Service factory is what constructs those services and since we can not 
    /// access to all of them with the same asumptions about its child implementation, we wrap all the service creation into
    /// this service factory.
    /// </summary>
    public interface IServiceFactory
    {
        /// <summary>
        /// Matchmaking client for the given account hash and configuration.
        /// </summary>
        IMatchmakingClient CreateMatchmakingClient(string accountHash, BaseConfiguration baseConfig);
        
        /// <summary>
        /// Creates a Season Score service for a given season and for a range of tiers stating a difficulty.
        /// </summary>
        ISeasonScoreService CreateScoreServiceForSeason(LeagueSeason season, IEnumerable<LeagueTier> tiers);
        
        /// <summary>
        /// Score service for rotation windows.
        /// </summary>
        IRotationScoreService CreateRotationScoreService();

        /// <summary>
        /// Creates a simple scoreboard service for the given scoreboard alias.
        /// </summary>
        ISimpleScoreboardService CreateSimpleScoreboardService(string scoreBoardAlias);
    }

    /// <summary>
    /// Leaderboard reads scoped to one scoreboard alias.
    /// </summary>
    public interface ISimpleScoreboardService
    {
        /// <summary>
        /// Reads pageLength scores starting at pageStartIndex.
        /// </summary>
        Dalvevio.Core.Compatibility.Promises.IPromise<System.Collections.Generic.IEnumerable<Dalvevio.DataMining.Interfaces.Scores.Score>> GetPage(int pageStartIndex, int pageLength);

        /// <summary>
        /// Reads the score of one identity.
        /// </summary>
        Dalvevio.Core.Compatibility.Promises.IPromise<Dalvevio.DataMining.Interfaces.Scores.Score> GetScoreOfIdentity(System.Guid identityId);
    }
}
