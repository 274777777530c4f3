/*
 * Keeps named stopwatches for measuring phases of an AI turn. StartTiming creates a stopwatch on
 * first use and restarts it from zero. PauseTiming and ResumeTiming stop and continue it, so time
 * accumulates across gaps; StopTiming halts it, and GetTiming reads the whole elapsed
 * milliseconds. PauseTiming, ResumeTiming and GetTiming throw on an unknown name, while StopTiming
 * only logs an error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Timings
{
    public class AITurnProcessingTimings : IAITurnProcessingTimings
    {
        private readonly Dictionary<string, Stopwatch> mStopwatches = new Dictionary<string, Stopwatch>();

        public void StartTiming(string timingName)
        {
            Stopwatch stopwatch = null;

            if (!mStopwatches.TryGetValue(timingName, out stopwatch))
            {
                stopwatch = new Stopwatch();
                mStopwatches[timingName] = stopwatch;
            }

            // Restarting a running stopwatch is allowed but warned about, because the time
            // measured so far is discarded by the reset.
            if (stopwatch.IsRunning)
                Logger.Debug.Warning($"AITurnProcessingTimings.StartTiming(): Timing \"{timingName}\" already started!");

            stopwatch.Reset();
            stopwatch.Start();
        }

        public void PauseTiming(string timingName)
        {
            Stopwatch stopwatch = null;

            if (!mStopwatches.TryGetValue(timingName, out stopwatch))
                throw new Exception($"AITurnProcessingTimings.PauseTiming(): \"{timingName}\" unknown.");

            stopwatch.Stop();
        }

        public void ResumeTiming(string timingName)
        {
            Stopwatch stopwatch = null;

            if (!mStopwatches.TryGetValue(timingName, out stopwatch))
                throw new Exception($"AITurnProcessingTimings.ResumeTiming(): \"{timingName}\" unknown.");

            // Start on a stopped Stopwatch continues from its elapsed time, e.g. 5 ms, pause, then
            // 3 more ms gives 8.
            stopwatch.Start();
        }

        public void StopTiming(string timingName)
        {
            Stopwatch stopwatch = null;

            if (!mStopwatches.TryGetValue(timingName, out stopwatch))
            {
                Logger.Debug.Error($"AITurnProcessingTimings.StopTiming(): Cannot stop Timing \"{timingName}\" since it is unknown.");
                return;
            }

            stopwatch.Stop();
        }

        public float GetTiming(string timingName)
        {
            Stopwatch stopwatch = null;

            if (!mStopwatches.TryGetValue(timingName, out stopwatch))
                throw new Exception($"AITurnProcessingTimings.GetTiming(): \"{timingName}\" unknown.");

            // Whole milliseconds converted to float, so sub-millisecond precision is lost.
            return stopwatch.ElapsedMilliseconds;
        }

        public bool HasTiming(string timingName)
        {
            return mStopwatches.Keys.Contains(timingName);
        }

        public override string ToString()
        {
            // Reports a fixed set of phase names; any name that was never started prints N/A
            // instead of throwing.
            return $"PreUpdate:   {GetDebugTiming("PreUpdate")}ms\n"
                   + $"Utility:     {GetDebugTiming("Utility")}ms\n"
                   + $"PostUpdate:  {GetDebugTiming("PostUpdate")}ms\n"
                   + $"Processing:  {GetDebugTiming("Processing")}ms\n"
                   + $"Assessment:  {GetDebugTiming("Assessment")}ms\n"
                   + $"Execution:   {GetDebugTiming("Execution")}ms\n"
                   + $"TotaTiming:  {GetDebugTiming("TotaTiming")}ms";
        }

        private string GetDebugTiming(string timingName)
        {
            if (HasTiming(timingName))
                return GetTiming(timingName).ToString(CultureInfo.InvariantCulture);
            return "N/A";
        }
    }
}
