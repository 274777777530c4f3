/*
 * Implements ITimeProvider by reading the system clock on every property access, so each read
 * returns a fresh value.
 */
namespace Dalvevio.Core.Compatibility
{
    using System;

    /// <summary>
    /// The machine's clock.
    /// </summary>
    public class TimeProvider : ITimeProvider
    {
        public DateTime Now
        {
            get { return DateTime.Now; }
        }

        public DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
