/*
 * Counts nested Set calls, and the flag reads true while the count is above zero. Each handle
 * decrements the count once and throws on a second Dispose. Two Sets and one Dispose leave the
 * count at 1, so the flag is still true.
 */
using System;

namespace Dalvevio.Core.Compatibility.Functional
{
	public sealed class Flag
	{
		private int mCounter;

		public IDisposable Set()
		{
			mCounter++;
			bool isDisposed = false;

			return new AutoDisposable(
				() =>
				{
					if (isDisposed)
					{
						throw new ObjectDisposedException("Flag handler");
					}
					isDisposed = true;
					Reset();
				}
			);
		}

		public void Reset()
		{
			mCounter--;
		}

		public static implicit operator bool(Flag f)
		{
			return f.mCounter > 0;
		}

		public static implicit operator int(Flag f)
		{
			return f.mCounter;
		}

		public override string ToString()
		{
			return string.Format("Flag<{0}>", mCounter);
		}
	}
}
