namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using Dalvevio.Core.Compatibility.Collections;

    /// <summary>
    /// Caches one cut-off filter per id through the base caching dictionary.
    /// </summary>
    internal sealed class CutOffAchievementsFilterById : CachingDictionary<string, ICutOffAchievementsFilter>, ICutOffAchievementsFilterById
    {
    }
}
