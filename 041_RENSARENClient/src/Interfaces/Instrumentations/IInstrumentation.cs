/*
 * Time scopes are named by a context string, and StartTimeScope also returns an IDisposable.
 * Logging can be toggled, and events report added and removed scopes.
 */
namespace RENSAREN.Client.Interfaces.Instrumentations
{
    public interface IInstrumentation
    {
        event System.Action TimescopeAdded;
        event System.Action TimescopeRemoved;

        System.IDisposable StartTimeScope(string context);
        void Log(string format, params object[] objects);
        void StopTimeScope(string context);


        int CurrentlyRunningTimescopes { get; }
        bool LoggingEnabled { get; set; }
    }
}
