/*
 * Times a code scope. The constructor starts a stopwatch and logs a start message. Dispose stops
 * the stopwatch, logs the elapsed time, then tells the owning Instrumentation to remove the scope
 * by its context string.
 */
using System;
using System.Diagnostics;

namespace RENSAREN.Client.Instrumentations
{
    internal class TimeScopeInstrumentation : IDisposable
    {
        private readonly string mContext;
        private readonly Action<string> mLog;
        private readonly Instrumentation mInstrumentation;
        
        private readonly Stopwatch mStopwatch = new Stopwatch();
        
        public TimeScopeInstrumentation(string context, Action<string> log, Instrumentation instrumentation)
        {
            mContext = context;
            mLog = log;
            mInstrumentation = instrumentation;

            mStopwatch.Start();
            mLog(string.Format("Starting {0}", context));
        }

        public void Dispose()
        {
            mStopwatch.Stop();
            mLog(string.Format("{0} took {1} to finish", mContext, mStopwatch.Elapsed));
            // This runs after the log line, so the elapsed time is already written before the
            // scope is removed.
            mInstrumentation.RemoveTimeScope(mContext);
        }
    }
}
