using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;

namespace RENSAREN.Client.Interfaces
{
    /// <summary>
    /// Get scores of a player by season.
    /// </summary>
    /// <remarks>
    /// Queries to Score Service have a score type asociated, and the score type of a player is conformed by the season, difficulty and his player id.
    /// Also all queries should be scoped into a given season. This server logic is similar to Simple Scoreboard, but scoped within a season and difficulty.
    /// </remarks>
    public interface ISeasonScoreService
    {
        /// <summary>
        /// Returns a page of scores within one tier of the season.
        /// </summary>
        IPromise<IEnumerable<Score>> GetPage(LeagueTier tier, int pageStart, int pageEnd);
        /// <summary>
        /// Resolves the player's current tier in the season.
        /// </summary>
        IPromise<LeagueTier> CurrentTier(Guid identityId);
        /// <summary>
        /// Resolves the player's current score together with the tier.
        /// </summary>
        IPromise<ScoreAndTier> CurrentScore(Guid identityId);
    }
}
