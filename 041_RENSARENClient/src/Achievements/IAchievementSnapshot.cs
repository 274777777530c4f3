namespace RENSAREN.Client.Achievements
{
    /// <summary>
    /// Marker interface for an Achievement Snapshot that
    /// can be queried for its progress (if available).
    /// </summary>
    public interface IAchievementSnapshot
    {
        /// <summary>
        /// Indicates how often the achievement was reached.
        /// </summary>
        int CurrentCount{ get; }
    }
}
