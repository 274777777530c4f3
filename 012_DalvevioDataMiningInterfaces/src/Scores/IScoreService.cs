/*
 * Public score query API returning promised score lists per string alias: windows by start and
 * count, around a center or an entity (optionally bounded by a score range), pages within a score
 * range, and one entity's scores for several aliases. Each alias method has an obsolete
 * numeric-type counterpart.
 */
namespace Dalvevio.DataMining.Interfaces.Scores
{
    using System;
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Dalvevio.Core.Compatibility.Promises;

    [PublicAPI]
    public interface IScoreService
    {
        IPromise<IEnumerable<Score>> GetWindow(string scoreAlias, int start, int count);
        /// <summary>
        /// The network receiver names this GetWindowAroundRank; both take a center and a width.
        /// </summary>
        IPromise<IEnumerable<Score>> GetWindowAround(string scoreAlias, int center, int width);
        IPromise<IEnumerable<Score>> GetWindowAroundEntity(string scoreAlias, string entityId, int width);
        /// <summary>
        /// This score-bounded overload has no counterpart in INetworkScoreReceiver, whose
        /// GetWindowAroundEntity takes no scoreStart or scoreEnd.
        /// </summary>
        IPromise<IEnumerable<Score>> GetWindowAroundEntity(string scoreAlias, int scoreStart, int scoreEnd, string entityId, int width);
        IPromise<IEnumerable<Score>> GetWindowPage(string scoreAlias, int scoreStart, int scoreEnd, int pageStart, int pageEnd);
        /// <summary>
        /// Passing no aliases gives an empty array, not null.
        /// </summary>
        IPromise<IEnumerable<Score>> GetScoresForEntity(string entityId, params string[] scoreAliases);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetWindow(long scoreType, int start, int count);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetWindowAround(long scoreType, int center, int width);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, string entityId, int width);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, int scoreStart, int scoreEnd, string entityId, int width);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetWindowPage(long scoreType, int scoreStart, int scoreEnd, int pageStart, int pageEnd);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetScoresForAccount(string entityId, params long[] scoreIds);
    }
}
