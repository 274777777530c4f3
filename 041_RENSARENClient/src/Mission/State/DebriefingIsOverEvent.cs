namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// Sent on the battle state messaging system when the player leaves the mission end
    /// statistics, the last screen of a match.
    /// </summary>
    public class DebriefingIsOverEvent
    {
    }
}
