using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics
{
    /// <summary>
    /// Creates the statistics trackers for champions, activities and the mission as a whole.
    /// </summary>
    public interface IGamelogicTrackerFactory
    {
        /// <summary>
        /// Creates or retrieves a champion tracker that is associated with the agent that will be spawned in the given event.
        /// </summary>
        /// <param name="spawnEvent">A Spawn event</param>
        /// <returns>The associated champion tracker (if it does not exist yet a new one will be created)</returns>
        IChampionTracker TrackChampion(CharacterSpawnVisualizationEvent spawnEvent);

        /// <summary>
        /// Creates a tracker for activities.
        /// </summary>
        IActivityTracker TrackActivity();

        /// <summary>
        /// Creates a tracker for match metadata that is associated
        /// </summary>
        /// <returns>A match metadata tracker.</returns>
        IMissionStatisticsTracker TrackStatistics();
    }
}
