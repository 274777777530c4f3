namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using Dalvevio.Core.Compatibility.Collections;

    /// <summary>
    /// One cut-off filter per id, made on first use and kept, so each id remembers its own cut-off.
    /// </summary>
    internal interface ICutOffAchievementsFilterById : ICachingDictionary<string, ICutOffAchievementsFilter>
    {
    }
}
