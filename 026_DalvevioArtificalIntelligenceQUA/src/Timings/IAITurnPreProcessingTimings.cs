namespace Dalvevio.ArtificalIntelligence.QUATAZA.Timings
{
    /// <summary>
    /// Preset timing names so we can pass timing results back to the caller.
    /// </summary>
    public static class AITurnTimingPresets
    {
        /// <summary>
        /// Total turn timing
        /// </summary>
        public const string TotaTiming = nameof(AITurnTimingPresets.TotaTiming);

        /// <summary>
        /// The execution stage
        /// </summary>
        public const string Execution = nameof(AITurnTimingPresets.Execution);
        /// <summary>
        /// The assessment stage
        /// </summary>
        public const string Assessment = nameof(AITurnTimingPresets.Assessment);

        /// <summary>
        /// Pre update stage
        /// </summary>
        public const string PreUpdate = nameof(AITurnTimingPresets.PreUpdate);
        /// <summary>
        /// Post update stage
        /// </summary>
        public const string PostUpdate = nameof(AITurnTimingPresets.PostUpdate);

        /// <summary>
        /// Processing phase
        /// </summary>
        public const string Processing = nameof(AITurnTimingPresets.Processing);
        /// <summary>
        /// Planning phase
        /// </summary>
        public const string Planning = nameof(AITurnTimingPresets.Planning);
        /// <summary>
        /// The utility phase
        /// </summary>
        public const string Utility = nameof(AITurnTimingPresets.Utility);
    }

    /// <summary>
    /// Represents recorded AI turn timings.
    /// </summary>
    public interface IAITurnProcessingTimings
    {
        /// <summary>
        /// Start or resume a timing, this is to track frame based based operations or improve accuracy in particularly hot code paths
        /// </summary>
        /// <param name="timingName">Timing name</param>
        void StartTiming(string timingName);

        /// <summary>
        /// Pause a timing, this is to track frame based based operations or improve accuracy in particularly hot code paths
        /// </summary>
        /// <param name="timingName">Timing name</param>
        void PauseTiming(string timingName);

        /// <summary>
        /// Resumes a paused timing
        /// </summary>
        /// <param name="timingName"></param>
        void ResumeTiming(string timingName);

        /// <summary>
        /// Stop and record a timing
        /// </summary>
        /// <param name="timingName">Timing name</param>
        void StopTiming(string timingName);

        /// <summary>
        /// Get the timing for a timing name in seconds
        /// </summary>
        /// <param name="timingName">Timing name</param>
        /// <returns></returns>
        float GetTiming(string timingName);

        /// <summary>
        /// Check if we have the timing in the collection
        /// </summary>
        /// <param name="timingName"></param>
        /// <returns></returns>
        bool HasTiming(string timingName);
    }
}
