using System;

namespace RENSAREN.Client
{
    /// <summary>
    /// Released through Dispose.
    /// </summary>
    public interface IScreenshotManager : IDisposable
    {
        /// <summary>
        /// Sampling multiplier for taking high resolution pictures
        /// </summary>
        int SamplingMultiplier { get; set; }
    }
}
