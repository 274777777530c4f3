/*
 * Implements IInstrumentation with no effect: StartTimeScope returns a NullDisposable, and Log and
 * StopTimeScope do nothing. The events store subscribers in private events that nothing raises.
 * CurrentlyRunningTimescopes has a private setter that nothing here assigns, so it stays 0, and
 * LoggingEnabled is stored but never read.
 */
using System;
using RENSAREN.Client.Interfaces.Instrumentations;

namespace RENSAREN.Client.Instrumentations {
    public class NullInstrumentation : IInstrumentation
    {
        event Action mTimescopeAddedDelegate;
        event Action mTimescopeRemovedDelegate;
    
        public IDisposable StartTimeScope(string context)
        {
            return new NullDisposable();
        }
            
        public void Log(string format, params object[] objects)
        {
        }

        public void StopTimeScope(string context)
        {
        }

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
        public int CurrentlyRunningTimescopes { get; private set; }
        public bool LoggingEnabled { get; set; }
    }
}
