/*
 * Unsynchronized 64-bit tally starting at zero, raised by one per Increment and printed
 * independent of culture.
 */
using System.Globalization;

namespace Dalvevio.Core.Compatibility.Diagnostic.Profiling {
	public class Counter {
		private long mCounter;

		public long Value {
			get { return mCounter; }
		}

		public void Increment() {
			mCounter++;
		}

		public override string ToString() {
			return mCounter.ToString(CultureInfo.InvariantCulture);
		}
	}
}
