/*
 * Contract for achievement back ends: initialize asynchronously, then increment achievements and
 * query their state. Unlocks are announced through AchievementUnlocked.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform
{
    public interface IAchievementStorage : IDisposable
    {
        bool IsEnabled                  { get; }

        event Action<IAchievement> AchievementUnlocked;

        IPromise<Nothing>    Initialize             ();
        void                 IncrementAchievement   (IAchievement achievement);
        AchievementState     GetAchievementState    (IAchievement achievement);
    }
}
