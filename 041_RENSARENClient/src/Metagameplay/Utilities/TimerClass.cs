/*
 * Measures the time from construction to disposal, for use in a using block, and logs the elapsed
 * milliseconds together with its message as a warning when disposed.
 */
using System;
using System.Diagnostics;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Metagameplay.Utilities
{
    [IgnoreForCoverage]
    [UsedImplicitly]
    public class TimerClass : IDisposable
    {
        private readonly string mMessage;
        private readonly Stopwatch mStopwatch = new Stopwatch();

        public TimerClass(string message = null)
        {
            // A null message becomes empty so the log line never shows null.
            mMessage = message ?? string.Empty;
            mStopwatch.Start();
        }

        public void Dispose()
        {
            mStopwatch.Stop();
            Logger.Default.Warning("TimerClass({0}): took {1} ms", mMessage, mStopwatch.ElapsedMilliseconds);
        }
    }
}
