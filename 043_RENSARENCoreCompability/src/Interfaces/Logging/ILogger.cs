/*
 * Five log levels that each take a LogMessage, plus a settable IsEnabled flag.
 */
namespace RENSAREN.Core.Compability.Interfaces.Logging
{
    public interface ILogger
    {
        bool IsEnabled { get; set; }
        void Error(LogMessage message);
        void Warning(LogMessage message);
        void Info(LogMessage message);
        void Debug(LogMessage message);
        void Fatal(LogMessage message);
    }
}
