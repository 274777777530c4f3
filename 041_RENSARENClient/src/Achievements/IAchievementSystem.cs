using System;

namespace RENSAREN.Client.Achievements
{
    /// <summary>
    /// Loading and saving are started by callers, not done automatically.
    /// </summary>
    public interface IAchievementSystem : IDisposable
    {
        /// <summary>
        /// Once called, processes the latest achievements.
        /// </summary>
        void Load();

        /// <summary>
        /// Once called, stores the latest achievements.
        /// </summary>
        void Save();
    }
}
