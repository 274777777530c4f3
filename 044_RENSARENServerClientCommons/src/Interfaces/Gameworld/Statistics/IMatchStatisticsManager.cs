namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics
{
    /// <summary>
    /// The match statistics as one object that is both updated and read.
    /// </summary>
    public interface IMatchStatisticsManager : IMatchStatisticsSetter, IMatchStatisticsProvider
    {
    }
}
