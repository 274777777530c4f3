/*
 * Public, disposable achievement API: callers subscribe to an entity's achievement changes with a
 * plain action or with a predicate plus callback, each returning an IDisposable handle. They can
 * also set a flag, refresh an entity and fetch its achievements as promises; the id-based
 * overloads are obsolete.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using NotNullAttribute = Dalvevio.Core.Compatibility.Annotations.ReSharper.NotNullAttribute;
    using Dalvevio.Core.Compatibility.Promises;

    [PublicAPI]
    public interface IAchievementService : IDisposable
    {
        IDisposable SubscribeForAchievementChanges([NotNull] string entityId, Action<Achievement> action);
        IDisposable SubscribeForAchievementChanges(string entityId, Func<Achievement, bool> predicate, Action<Achievement> callback);

        /// <summary>
        /// The suppression stops code analysis from flagging Flag as a non-preferred term.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", Justification = "Flag is domain model term")]
        IPromise<Nothing> SetFlag(string entityId, string achievementAlias, string flag);

        void Refresh(string entityId);

        /// <summary>
        /// With params, a call with no aliases passes an empty array, not null.
        /// </summary>
        IPromise<IEnumerable<Achievement>> GetAchievementsForEntity(string entityId, params string[] achievementAliases);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", Justification = "Flag is domain model term")]
        IPromise<Nothing> SetFlag(string entityId, long achievementType, string flag);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Achievement>> GetAchievementsForAccount(string entityId, params long[] achievementIds);
    }
}
