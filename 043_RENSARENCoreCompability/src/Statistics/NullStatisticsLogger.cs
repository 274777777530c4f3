using RENSAREN.Core.Compability.Interfaces.Statistics;

namespace RENSAREN.Core.Compability.Statistics
{
    /// <summary>
    /// Statistics logger for a device that collects no data: every event is dropped. It is what
    /// StatisticsEventLogger holds until a real logger is set.
    /// </summary>
    public class NullStatisticsLogger : IStatisticsLogger
    {
        public void LogEvent(IStatisticsMessage message) { }
    }
}
