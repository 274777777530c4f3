namespace RENSAREN.Core.Compatibility.Time
{
    using System;

    /// <summary>
    /// Time provider that provides a very basic kind of server synchronization. The difference between
    /// the server time and the local time is stored and added upon each request.
    /// </summary>
    public class ServerSyncedTimeProvider : ATimeProvider
    {
        /// <summary>
        /// This is zero until SyncWithServer runs, so until then the provider reports plain local
        /// time.
        /// </summary>
        private TimeSpan mDifference;

        /// <summary>
        /// The adjusted date and time, depending on the current difference to the server date and time.
        /// </summary>
        public override DateTime Now
        {
            get { return DateTime.Now + mDifference; }
        }

        /// <summary>
        /// The adjusted utc date and time, depending on the current difference to the server utc date and time.
        /// </summary>
        public override DateTime UtcNow
        {
            get { return DateTime.UtcNow + mDifference; }
        }

        /// <summary>
        /// Synchronizes the local time with the time given by the server
        /// </summary>
        /// <param name="serverDateTimeNow">The current date and time of the server</param>
        public void SyncWithServer(DateTime serverDateTimeNow)
        {
            // The offset is taken against UtcNow, so the server time must be UTC. For example, a
            // server time of 12:00:05 with a local UTC time of 12:00:00 adds 5 seconds to both Now
            // and UtcNow.
            mDifference = serverDateTimeNow - DateTime.UtcNow;
        }
    }
}
