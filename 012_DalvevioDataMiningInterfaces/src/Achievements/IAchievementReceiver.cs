/*
 * Internal source of achievements as promises: per account, per character or across all entities,
 * each taking a modified-since time; for one entity by alias list; and setting a string flag on an
 * entity's achievement. Two obsolete overloads take numeric ids or types instead of aliases.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System;
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Promises;

    internal interface IAchievementReceiver
    {
        IPromise<IEnumerable<Achievement>> GetAccountAchievements(string account, DateTime modifiedSince);
        IPromise<IEnumerable<Achievement>> GetAchievementsForEntity(string entityId, string[] achievementAliases);
        IPromise<IEnumerable<Achievement>> GetCharacterAchievements(string character, DateTime modifiedSince);
        IPromise<IEnumerable<Achievement>> GetAllAchievements(DateTime modifiedSince);
        IPromise<Nothing> SetFlag(string entityId, string achievementAlias, string flag);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<IEnumerable<Achievement>> GetAchievementsForAccount(string accountId, long[] achievementIds);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        IPromise<Nothing> SetFlag(string entityId, long achievementType, string flag);
    }
}
