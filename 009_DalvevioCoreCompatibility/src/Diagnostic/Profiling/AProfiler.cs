/*
 * Base for profilers that create one new timer per registered method name and expose the
 * name-to-timer map as Snapshot.
 */
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Diagnostic.Profiling {
	public abstract class AProfiler<TTimer> : IProfiler<TTimer> where TTimer : IProfilingTimer, new() {
		private readonly Dictionary<string, TTimer> mMethodsToTimers = new Dictionary<string, TTimer>();

		public IEnumerable<KeyValuePair<string, TTimer>> Snapshot {
			get { return mMethodsToTimers; }
		}

		public IProfilingTimer Register(string methodName) {
			TTimer timer;
		    timer = new TTimer();
			// Dictionary.Add throws ArgumentException if the same method name is registered twice.
			mMethodsToTimers.Add(methodName, timer);
			return timer;
		}
	}
}
