/*
 * Severity levels for debug log output: info, warning and error.
 */
namespace RENSAREN.UnityCommons.Effects {
    public enum DebugLogSeverity {
        Info,
        Warning,
        Error
    }
}
