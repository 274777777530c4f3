/*
 * Tracks named timing scopes in a dictionary keyed by context and raises TimescopeAdded and
 * TimescopeRemoved as entries are added and removed. It writes [PERF] log lines only while
 * LoggingEnabled is set. StartTimeScope creates a TimeScopeInstrumentation that is given this
 * instance and a logger routed through Log. StopTimeScope disposes the scope it finds, while
 * RemoveTimeScope drops the entry. A context can run only once at a time.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Instrumentations {
    public class Instrumentation : IInstrumentation
    {
        /// <summary>
        /// Backing delegates for the two events' explicit accessors.
        /// </summary>
        Action mTimescopeAddedDelegate;
        Action mTimescopeRemovedDelegate;
        public bool LoggingEnabled { get; set; }

        public event Action TimescopeAdded {
            add {
                this.mTimescopeAddedDelegate += value;
            }
            remove {
                this.mTimescopeAddedDelegate -= value;
            }
        }

        public event Action TimescopeRemoved {
            add {
                this.mTimescopeRemovedDelegate += value;
            }
            remove {
                this.mTimescopeRemovedDelegate -= value;
            }
        }


        public int CurrentlyRunningTimescopes {get {return this.mRunningTimescopes.Count;}}

        private readonly Dictionary<string, TimeScopeInstrumentation> mRunningTimescopes = new Dictionary<string, TimeScopeInstrumentation>(new AotCompatibleComparer<string>());
        
        public IDisposable StartTimeScope(string context)
        {
            if (!this.mRunningTimescopes.ContainsKey(context)) {
                // The scope logs through Log, so its output is also suppressed while
                // LoggingEnabled is false.
                var timeScope = new TimeScopeInstrumentation(context, (v) => this.Log(v), this);
                this.mRunningTimescopes.Add(context, timeScope);
                // The event fires after the entry is added, so handlers reading
                // CurrentlyRunningTimescopes already see the new count; RemoveTimeScope does
                // likewise after removal.
                if (this.mTimescopeAddedDelegate != null) this.mTimescopeAddedDelegate();
                return timeScope;
            } else {
                Logger.Error("Instrumentation.StartTimeScope(): Duplicate timescope {0}", context);
                // A duplicate start returns a do-nothing disposable, so callers can dispose the
                // result unconditionally without touching the running scope.
                return new NullDisposable();
            }
        }

        public void RemoveTimeScope(string context)
        {
            TimeScopeInstrumentation timeScope;
            if (this.mRunningTimescopes.TryGetValue(context, out timeScope)) {
                this.mRunningTimescopes.Remove(context);
                if (this.mTimescopeRemovedDelegate != null) this.mTimescopeRemovedDelegate();
            } else {
                Logger.Error("Instrumentation.RemoveTimeScope(): {0} isn't running", context);
            }
        }

        public void StopTimeScope(string context)
        {
            StopTimeScope(context, false);
        }

        public void StopTimeScopeIfNecessary(string context)
        {
            StopTimeScope(context, true);    
        }
        
        /// <summary>
        /// With gracefully set, a context that is not running is ignored silently:
        /// StopTimeScopeIfNecessary("load") with no "load" scope does nothing, while
        /// StopTimeScope("load") logs an error.
        /// </summary>
        private void StopTimeScope(string context, bool gracefully)
        {
            TimeScopeInstrumentation timeScope;
            if (this.mRunningTimescopes.TryGetValue(context, out timeScope))
            {
                timeScope.Dispose();
            }
            else if (!gracefully)
            {
                Logger.Error("Instrumentation.StopTimeScope(): {0} isn't running", context);
            }
        }
        

        public void Log(string format, params object[] objects)
        {
            // The message is only formatted while logging is enabled.
            if(this.LoggingEnabled) Logger.Info("[PERF] {0}", string.Format(format, objects));
        }
    }
    
    public class NullDisposable : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
