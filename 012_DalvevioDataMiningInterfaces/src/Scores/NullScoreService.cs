namespace Dalvevio.DataMining.Interfaces.Scores
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.Promises;

    /// <summary>
    /// Null implementation of <see cref="IScoreService"/>.
    /// Always returns an empty promise of collection.
    /// </summary>
    public sealed partial class NullScoreService : IScoreService
    {
        /// <summary>
        /// Gets the window of scores of a specific type.
        /// If a score user has a rating, that rating is returned. Otherwise the default value is returned.
        /// </summary>
        /// <param name="scoreType">The score type to get the ladder for..</param>
        /// <param name="start">The start index of the window.</param>
        /// <param name="count">The number of item to take after <paramref name="start" />.</param>
        /// <returns>Always returns an empty promise of collection.</returns>
        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindow(long scoreType, int start, int count)
        {
            // Every method returns a promise already set to an empty sequence, whatever the
            // arguments.
            return new Promise<IEnumerable<Score>>().Set(Enumerable.Empty<Score>());
        }

        /// <summary>
        /// Gets the window of scores of a specific type, around a target value.
        /// If a score user has a rank, that rank is returned. Otherwise the default value is returned.
        /// </summary>
        /// <param name="scoreType">Type the of the score window to get.</param>
        /// <param name="center">The target for the window.</param>
        /// <param name="width">The maximum width of the window.</param>
        /// <returns>Always returns an empty promise of collection.</returns>
        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAround(long scoreType, int center, int width)
        {
            return new Promise<IEnumerable<Score>>().Set(Enumerable.Empty<Score>());
        }

        /// <summary>
        /// Gets the ladder of scores of a specific type around a particular entity's value of it.
        /// If a score doesn't have a rating, that rating is returned. Otherwise the default value is returned.
        /// </summary>
        /// <param name="scoreType">The score type to get the window of.</param>
        /// <param name="entityId">The identifier of the account to get the ladder around.</param>
        /// <param name="width">The maximum width of the window.</param>
        /// <returns>Always returns an empty promise of collection.</returns>
        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, string entityId, int width)
        {
            return new Promise<IEnumerable<Score>>().Set(Enumerable.Empty<Score>());
        }

        /// <summary>
        /// Gets the ladder of scores of a specific type around a particular entity's value of it.
        /// If a score doesn't have a rating, that rating is returned. Otherwise the default value is returned.
        /// </summary>
        /// <param name="scoreType">The score type to get the window of.</param>
        /// <param name="scoreStart">The start index of scores to get.</param>
        /// <param name="scoreEnd">The end index of scores to get.</param>
        /// <param name="entityId">The identifier of the entity to get the window around.</param>
        /// <param name="width">The maximum width of the window.</param>
        /// <returns>Always returns an empty promise of collection.</returns>
        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowAroundEntity(long scoreType, int scoreStart, int scoreEnd, string entityId, int width)
        {
            return new Promise<IEnumerable<Score>>().Set(Enumerable.Empty<Score>());
        }

        /// <summary>
        /// Gets the window page around the entity with specified width clamped to window start and window end.
        /// </summary>
        /// <param name="scoreType">The score type to get the window of.</param>
        /// <param name="scoreStart">The start index of scores to get.</param>
        /// <param name="scoreEnd">The end index of scores to get.</param>
        /// <param name="pageStart">The page start index.</param>
        /// <param name="pageEnd">The page end index.</param>
        /// <returns>Always returns an empty promise of collection.</returns>
        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetWindowPage(long scoreType, int scoreStart, int scoreEnd, int pageStart, int pageEnd)
        {
            return new Promise<IEnumerable<Score>>().Set(Enumerable.Empty<Score>());
        }

        /// <summary>
        /// Gets the scores with the specified ids for the specified account.
        /// </summary>
        /// <param name="entityId">The account identifier</param>
        /// <param name="scoreIds">The score ids.</param>
        /// <returns>Always returns an empty promise of collection.</returns>
        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Score>> GetScoresForAccount(string entityId, params long[] scoreIds)
        {
            return new Promise<IEnumerable<Score>>().Set(Enumerable.Empty<Score>());
        }
    }
}
