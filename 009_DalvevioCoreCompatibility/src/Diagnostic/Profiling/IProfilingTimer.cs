/*
 * A disposable profiling timer that also offers a Continue call.
 */
namespace Dalvevio.Core.Compatibility.Diagnostic.Profiling {
    using System;

    public interface IProfilingTimer : IDisposable {
        void Continue();
    }
}
