namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Carries no data; asks the mission instance to surrender the mission.
    /// </summary>
    public class SurrenderMissionMessage
    {
    }
}
