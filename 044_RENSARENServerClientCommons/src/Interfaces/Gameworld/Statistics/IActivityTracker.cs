using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;


namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics
{
    /// <summary>
    /// This interface provides methods to track activity specific statistics.
    /// </summary>
    public interface IActivityTracker
    {
        /// <summary>
        /// Returns the ID of the active agent.
        /// </summary>
        int ActiveAgentId { get; }

        /// <summary>
        /// The name of this activity tracker.
        /// </summary>
        string CurrentActivity { get; }

        /// <summary>
        /// Determines whether the activity tracker respresents a champion activity
        /// </summary>
        bool IsChampionSkill { get; }

        /// <summary>
        /// Returns the activity type
        /// </summary>
        string ActivityType { get; }

        /// <summary>
        /// Pushes a turn event.
        /// </summary>
        ///<param name="turnEvent">Represents agent selection.</param>
        void PushTurn(AgentSelectionVisualizationEvent turnEvent);

        /// <summary>
        /// Pushes an activity event.
        /// </summary>
        ///<param name="activityEvent">Represents an ability selection.</param>
        void PushActivity(ActivateSkillVisualizationEvent activityEvent);

        /// <summary>
        /// Pushes a movement event.
        /// </summary>
        ///<param name="movementEvent">Represents an agent movement.</param>
        void PushMovement(AgentMovementVisualizationEvent movementEvent);
    }
}
