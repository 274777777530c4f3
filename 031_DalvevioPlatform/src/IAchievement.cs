/*
 * An achievement's progress counter and limit, plus its id on each supported platform service; it
 * is disposable.
 */
using System;

namespace Dalvevio.Platform
{
    public interface IAchievement : IDisposable
    {
        int CurrentCount { get; set; }
        int MaxCount { get; }
        int SteamAchievementId { get; }
        string SteamStatName { get; }
        int Ps4AchievementId { get; }
        int XboxOneAchievementId { get; }
    }
}
