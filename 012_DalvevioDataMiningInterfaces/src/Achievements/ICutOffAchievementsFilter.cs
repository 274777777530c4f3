/*
 * Returns, as a promise, the achievements for a given TimeSpan time; it takes no id argument.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System;
    using System.Collections.Generic;
    using Dalvevio.Core.Compatibility.Promises;

    internal interface ICutOffAchievementsFilter
    {
        IPromise<IEnumerable<Achievement>> Get(TimeSpan time);
    }
}
