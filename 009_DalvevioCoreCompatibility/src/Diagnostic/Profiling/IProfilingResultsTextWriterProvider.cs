/*
 * Supplies a disposable text writer for profiling results, with a settable flag that asks for a
 * header.
 */
namespace Dalvevio.Core.Compatibility.Diagnostic.Profiling {
    using System;
    using System.IO;

    public interface IProfilingResultsTextWriterProvider : IDisposable {
        TextWriter TextWriter { get; }
        bool WriteHeader { get; set; }
    }
}
