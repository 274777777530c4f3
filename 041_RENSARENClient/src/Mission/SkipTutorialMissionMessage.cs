namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Carries no data; asks the mission instance to skip the running tutorial mission.
    /// </summary>
    public class SkipTutorialMissionMessage
    {
    }
}
