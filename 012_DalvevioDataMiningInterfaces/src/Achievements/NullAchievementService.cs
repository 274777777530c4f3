namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility;
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Core.Compatibility.Promises;

    /// <summary>
    /// Null implementation of <see cref="IAchievementService" />.
    /// </summary>
    public sealed partial class NullAchievementService : IAchievementService, IDisposable
    {
        /// <summary>
        /// Gets the achievements for the specified account.
        /// </summary>
        /// <param name="accountId">The identifier of the account.</param>
        /// <returns>An empty promise of collection.</returns>
        public IPromise<IEnumerable<Achievement>> GetAchievementsForAccount(string accountId)
        {
            // The promise is already set, so callers get an empty result at once.
            return new Promise<IEnumerable<Achievement>>().Set(System.Linq.Enumerable.Empty<Achievement>());
        }

        public IDisposable SubscribeForAchievementChanges(string entityId, Action<Achievement> action)
        {
            // This overload passes only completed achievements on to the callback.
            return SubscribeForAchievementChanges(entityId, a => a.IsComplete, action);
        }

        /// <summary>
        /// Returns an IDisposable object that can be disposed to stop listening for changes
        /// of achievements of the specified entity id.
        /// </summary>
        /// <param name="entityId">The entity to which the achievement applies.</param>
        /// <param name="predicate">Predicate to use when filtering the items</param>
        /// <param name="callback">The method called with the changed achievements.</param>
        /// <returns>
        /// And disposable object that removes the eventListener
        /// </returns>
        public IDisposable SubscribeForAchievementChanges(string entityId, Func<Achievement, bool> predicate, Action<Achievement> callback)
        {
            // The entity id is still checked even though nothing is subscribed, so invalid ids
            // fail the same way as elsewhere.
            Throw.CheckArgument(
                !String.IsNullOrEmpty(entityId),
                "entityId must not be null or empty");
            // The returned disposable runs an action that does nothing.
            return new AutoDisposable(Null.Action());
        }

        /// <summary>
        /// Sets the flag.
        /// </summary>
        /// <param name="entityId">The account identifier.</param>
        /// <param name="achievementType">The achievement identifier.</param>
        /// <param name="flag">The flag.</param>
        /// <returns>
        /// A promise that is already set.
        /// </returns>
        public IPromise<Nothing> SetFlag(string entityId, long achievementType, string flag)
        {
            // Nothing is stored; the promise is returned already completed.
            return new Promise<Nothing>().Set(new Nothing());
        }

        /// <summary>
        /// Refreshes data from the server.
        /// </summary>
        /// <param name="entityId">The identifier of the entity</param>
        public void Refresh(string entityId)
        {
        }

        /// <summary>
        /// Gets the achievements for the account.
        /// </summary>
        /// <param name="entityId">The identifier of the entity.</param>
        /// <param name="achievementIds">The achievement ids.</param>
        /// <returns>An empty promise of collection.</returns>
        public IPromise<IEnumerable<Achievement>> GetAchievementsForAccount(string entityId, params long[] achievementIds)
        {
            // Unlike the single-argument overload, this promise is constructed with false before
            // being set.
            return new Promise<IEnumerable<Achievement>>(false).Set(System.Linq.Enumerable.Empty<Achievement>());
        }

        /// <summary>
        /// Sets the flag of the achievement with that alias: nothing is stored.
        /// </summary>
        public IPromise<Nothing> SetFlag(string entityId, string achievementAlias, string flag)
        {
            return new Promise<Nothing>().Set(new Nothing());
        }

        /// <summary>
        /// Gets the achievements of the entity by their aliases: none.
        /// </summary>
        public IPromise<IEnumerable<Achievement>> GetAchievementsForEntity(string entityId, params string[] achievementAliases)
        {
            return new Promise<IEnumerable<Achievement>>().Set(System.Linq.Enumerable.Empty<Achievement>());
        }

        /// <summary>
        /// Disposes the null achievement service.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
