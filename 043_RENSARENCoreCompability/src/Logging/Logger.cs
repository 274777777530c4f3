/*
 * Static front for logging: every call forwards to one swappable ILogger, which starts as a
 * DefaultLogger. Each level has two forms: one takes a ready LogMessage, and the other takes a
 * format string with parameters and wraps them in a new LogMessage first. A separate NullLogger
 * instance is also held and exposed as a property.
 */
using RENSAREN.Core.Compability.Interfaces.Logging;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.Core.Compability.Logging
{
    public static class Logger
    {
        /// <summary>
        /// Every static method reads this field at call time, so a new logger assigned through
        /// LoggerInstance takes effect on the next call.
        /// </summary>
        private static ILogger sLoggerInstance = new DefaultLogger();
        private static ILogger sNullLoggerInstance = new NullLogger();

        public static ILogger NullLoggerInstance
        {
            get { 
                return sNullLoggerInstance; 
            }
            set { 
                // Both setters reject null, and both fields start non-null, so the held instances
                // are never null.
                if (value == null) { throw new System.ArgumentNullException(); }
                sNullLoggerInstance = value; 
            }
        }

        public static ILogger LoggerInstance
        {
            get { 
                return sLoggerInstance; 
            }
            set { 
                if (value == null) { throw new System.ArgumentNullException(); }
                sLoggerInstance = value; 
            }
        }

        /// <summary>
        /// Enable and Disable change only the current instance's flag. A logger assigned later
        /// keeps its own IsEnabled state, and with DefaultLogger, Fatal still prints after Disable.
        /// </summary>
        public static void Enable()
        {
            sLoggerInstance.IsEnabled = true;
        }

        public static void Disable()
        {
            sLoggerInstance.IsEnabled = false;
        }

        public static void Fatal(LogMessage message)
        {
            sLoggerInstance.Fatal(message);
        }

        public static void Error(LogMessage message)
        {
            sLoggerInstance.Error(message);
        }

        public static void Warning(LogMessage message)
        {
            sLoggerInstance.Warning(message);
        }

        public static void Info(LogMessage message)
        {
            sLoggerInstance.Info(message);
        }

        public static void Debug(LogMessage message)
        {
            sLoggerInstance.Debug(message);
        }

        [StringFormatMethod("message")]
        public static void Fatal(string message, params object[] parameters)
        {
            sLoggerInstance.Fatal(new LogMessage(null, message, parameters));
        }

        [StringFormatMethod("message")]
        public static void Error(string message, params object[] parameters)
        {
            sLoggerInstance.Error(new LogMessage(null, message, parameters));
        }

        [StringFormatMethod("message")]
        public static void Warning(string message, params object[] parameters)
        {
            sLoggerInstance.Warning(new LogMessage(null, message, parameters));
        }

        [StringFormatMethod("message")]
        public static void Info(string message, params object[] parameters)
        {
            sLoggerInstance.Info(new LogMessage(null, message, parameters));
        }

        [StringFormatMethod("message")]
        public static void Debug(string message, params object[] parameters)
        {
            sLoggerInstance.Debug(new LogMessage(null, message, parameters));
        }
    }
}
