namespace Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents
{
    /// <summary>
    /// Runtime Data Event Types for the events in Agents.
    /// </summary>
    public enum AIAgentRuntimeDataEventType
    {
        /// <summary>
        /// Default for new missives.
        /// </summary>
        EMPTY = 0,

        /// <summary>
        /// An event of type ALARMED. It means the owner has triggered an alarm themselves.
        /// </summary>
        ALARMED = 1,

        /// <summary>
        /// An event of type REPORTED. It means they've snitched to someone, or noticed something.
        /// </summary>
        REPORTED = 2,

        /// <summary>
        /// An event of type PROMOTED. It means the owner was promoted from one team to another, switching their team.
        /// </summary>
        PROMOTED = 3
    }
}
