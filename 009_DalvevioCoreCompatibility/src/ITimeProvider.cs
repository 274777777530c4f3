namespace Dalvevio.Core.Compatibility
{
    using System;

    /// <summary>
    /// Source of the current time, so that it can be synced with a server or faked.
    /// </summary>
    public interface ITimeProvider
    {
        /// <summary>
        /// The current local time.
        /// </summary>
        DateTime Now { get; }

        /// <summary>
        /// The current utc time.
        /// </summary>
        DateTime UtcNow { get; }
    }
}
