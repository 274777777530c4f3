/*
 * Base achievement storage that owns the AchievementUnlocked event and gives subclasses a
 * protected helper to raise it. It reports itself disabled unless IsEnabled is overridden.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform
{
    public abstract class AnAchievementStorage : IAchievementStorage
    {
        public event Action<IAchievement> AchievementUnlocked;
        
        public abstract void Dispose();

        public virtual bool IsEnabled
        {
            get
            {
                return false;
            }
        }
        
        public abstract AchievementState GetAchievementState(IAchievement achievement);

        public abstract void IncrementAchievement(IAchievement achievement);

        public abstract IPromise<Nothing> Initialize();

        protected void InvokeAchievementUnlocked(IAchievement achievement)
        {
            // With no subscribers the event field is null and the unlock goes unannounced.
            if (AchievementUnlocked != null)
            {
                AchievementUnlocked(achievement);
            }
        }
    }
}
