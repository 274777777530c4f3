/*
 * Defines log levels and a logger interface with a method pair for each level from Fatal to Debug.
 * Each pair takes either a plain message or a format string with parameters. Error has an extra
 * overload for LogMessage, and IsEnabled acts as a switch.
 */
namespace RENSAREN.Core.Compatibility.Logging
{
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// Declared order gives All the value 0, up to None at 6.
    /// </summary>
    public enum Loglevel
    {
        All,
        Debug,
        Info,
        Warning,
        Error,
        Fatal,
        None
    }

    public interface ILogger
    {
        bool IsEnabled { get; set; }

        void Error(LogMessage message);

        [StringFormatMethod("message")]
        void Fatal(string message, params object[] parameters);

        [StringFormatMethod("message")]
        void Fatal(string message);

        [StringFormatMethod("message")]
        void Error(string message, params object[] parameters);

        [StringFormatMethod("message")]
        void Error(string message);

        [StringFormatMethod("message")]
        void Warning(string message, params object[] parameters);

        [StringFormatMethod("message")]
        void Warning(string message);

        [StringFormatMethod("message")]
        void Info(string message, params object[] parameters);

        [StringFormatMethod("message")]
        void Info(string message);

        [StringFormatMethod("message")]
        void Debug(string message, params object[] parameters);

        [StringFormatMethod("message")]
        void Debug(string message);
    }
}
