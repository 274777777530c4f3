/*
 * Defines profilers that hand out a timer for each registered method name; the generic form also
 * exposes the registered timers as name-timer pairs.
 */
namespace Dalvevio.Core.Compatibility.Diagnostic.Profiling {
    public interface IProfiler {
        IProfilingTimer Register(string methodName);
    }

    public interface IProfiler<TTimer> : IProfiler where TTimer : IProfilingTimer {
        System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, TTimer>> Snapshot { get; }
    }
}
