namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Carries no data; sent when the mission end event is received, before its storyboard plays.
    /// </summary>
    public class EndMissionMessage
    {
    }
}
