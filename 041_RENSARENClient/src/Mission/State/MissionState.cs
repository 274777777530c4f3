// --------------------------------------------------------------------------------------------------------------------
// <summary>
//   Defines the MissionState type.
// </summary>
// --------------------------------------------------------------------------------------------------------------------
namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// Defines a state a mission can be in.
    /// </summary>
    public enum MissionState
    {
        Preparing,
        /// <summary>
        /// Set up locally and waiting for the server to start the mission.
        /// </summary>
        WaitForServerStart,
        Running,
        Ended,
    }
}
