using RENSAREN.Core.Compability.Interfaces.Logging;

namespace RENSAREN.Core.Compability.Logging
{
    /// <summary>
    /// Logger that drops every message, whatever IsEnabled says; Logger hands it out as
    /// NullLoggerInstance for callers that must log somewhere but should stay silent.
    /// </summary>
    public class NullLogger : ILogger
    {
        public bool IsEnabled { get; set; }

        public void Error(LogMessage message) { }

        public void Warning(LogMessage message) { }

        public void Info(LogMessage message) { }

        public void Debug(LogMessage message) { }

        public void Fatal(LogMessage message) { }
    }
}
