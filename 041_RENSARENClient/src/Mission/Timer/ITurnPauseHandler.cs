namespace RENSAREN.Client.Mission.Timer
{
    /// <summary>
    /// Holds the turn timer still while the match cannot go on, e.g. while a player reconnects.
    /// The scene keeps it for the lifetime of the mission.
    /// </summary>
    public interface ITurnPauseHandler
    {
    }
}
