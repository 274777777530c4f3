/*
 * Declares a logging contract with five severity methods, each taking a composite format string
 * and its arguments, plus an IsEnabled switch that callers can both read and set.
 */
namespace Dalvevio.Core.Compatibility.Diagnostic {
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    [System.CLSCompliant(true)]
    public interface ILogger {
        bool IsEnabled { get; set; }

        [StringFormatMethod("format")]
        void Error(string format, params object[] parameters);

        [StringFormatMethod("format")]
        void Warning(string format, params object[] parameters);

        [StringFormatMethod("format")]
        void Info(string format, params object[] parameters);

        [StringFormatMethod("format")]
        void Debug(string format, params object[] parameters);

        [StringFormatMethod("format")]
        void Fatal(string format, params object[] parameters);
    }
}
