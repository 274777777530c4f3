/*
 * Minimum and maximum worker and I/O thread counts for the thread pool, with a flag that says
 * whether the pool's default values are overridden.
 */
namespace Dalvevio.Core.Compatibility.Threading {
    public interface IThreadPoolConfiguration {
        int MaxIoThreads { get; set; }
        int MaxWorkerThreads { get; set; }
        int MinIoThreads { get; set; }
        int MinWorkerThreads { get; set; }

        bool OverrideDefaultThreadpoolValues { get; set; }
    }
}
