namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Carries no data; asks the mission instance to leave the mission.
    /// </summary>
    public class LeaveMissionMessage
    {
    }
}
