/*
 * Creates timers, so callers get an ITimer without naming an implementation.
 */
namespace Dalvevio.Core.Compatibility.Timers {
    public interface ITimerFactory {
        ITimer Create();
    }
}
