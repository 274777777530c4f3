/*
 * Network-side score queries returning promised score lists, keyed by string score alias: by alias
 * with free-form request parameters, for one entity across several aliases, as a window by start
 * and count, around a rank or an entity, or as a page within a score range. Every alias method has
 * an obsolete counterpart taking a numeric score type.
 */
namespace Dalvevio.DataMining.Interfaces.Scores
{
    using System;
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Promises;

    internal interface INetworkScoreReceiver
    {
        /// <summary>
        /// params lets request values be passed inline; with none the array is empty, not null.
        /// </summary>
        IPromise<IEnumerable<Score>> GetScores(string scoreAlias, params object[] requestParameters);
        IPromise<IEnumerable<Score>> GetScoresForEntity(string entityId, string[] scoreAliases);
        IPromise<IEnumerable<Score>> GetWindow(string scoreAlias, int start, int count);
        IPromise<IEnumerable<Score>> GetWindowAroundRank(string scoreAlias, int center, int width);
        IPromise<IEnumerable<Score>> GetWindowAroundEntity(string scoreAlias, string entityId, int width);
        /// <summary>
        /// Four int bounds come in a row, score range then page range, so argument order is easy to
        /// get wrong.
        /// </summary>
        IPromise<IEnumerable<Score>> GetScoreWindowPage(string scoreAlias, int scoreStart, int scoreEnd, int pageStart, int pageEnd);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetScores(long scoreType, params object[] requestParameters);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetScoresForAccount(string entityId, long[] scoreIds);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetWindow(long scoreType, int start, int count);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetWindowAroundRank(long scoreType, int center, int width);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, string entityId, int width);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Score>> GetScoreWindowPage(long scoreType, int scoreStart, int scoreEnd, int pageStart, int pageEnd);
    }
}
