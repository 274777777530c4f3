/*
 * Reports time as the span elapsed since construction, using a stopwatch started in the
 * constructor, so each instance starts near zero.
 */
namespace Dalvevio.DataMining.Interfaces.Utilities
{
    using System;
    using System.Diagnostics;

    internal sealed class RealModelTime : IModelTime
    {
        public RealModelTime()
        {
            mStopwatch = Stopwatch.StartNew();
        }

        private readonly Stopwatch mStopwatch;

        public TimeSpan Time
        {
            get
            {
                return mStopwatch.Elapsed;
            }
        }
    }
}
