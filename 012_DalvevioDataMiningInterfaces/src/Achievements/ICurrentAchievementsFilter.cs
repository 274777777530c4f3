/*
 * Resolves, as a promise, the achievements current for an id at a given TimeSpan time.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System;
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Promises;

    internal interface ICurrentAchievementsFilter
    {
        IPromise<IEnumerable<Achievement>> GetCurrentAchievements(string id, TimeSpan time);
    }
}
