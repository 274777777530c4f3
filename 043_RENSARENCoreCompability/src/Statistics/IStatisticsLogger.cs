using RENSAREN.Core.Compability.Interfaces.Statistics;

namespace RENSAREN.Core.Compability.Statistics {
    /// <summary>
    /// Logs events on a per device basis. That means no automatic device detection is available.
    /// If on device does not support the difefrent statistic plugins, no data collecion should be attempted for this device.
    /// Device detection must be done outside of this logger.
    /// </summary>
    public interface IStatisticsLogger {
        /// <summary>
        /// Logs a single statistics event.
        /// </summary>
        void LogEvent(IStatisticsMessage message);
    }
}
