namespace RENSAREN.Core.Compatibility.Time
{
    using System;

    /// <summary>
    /// Provides access to the real datetime
    /// </summary>
    public abstract class ATimeProvider : Dalvevio.Core.Compatibility.ITimeProvider
    {
        /// <summary>
        /// A default provider is set at type load, so Current always has a value.
        /// </summary>
        private static ATimeProvider sCurrent = new DefaultTimeProvider();

        /// <summary>
        /// The currently used time provider, by default a <see cref="DefaultTimeProvider"/>.
        /// </summary>
        public static ATimeProvider Current
        {
            get { return sCurrent; }
            // Null is rejected, which keeps callers of Current free of null checks.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                sCurrent = value;
            }
        }

        /// <summary>
        /// Sets the current <see cref="ATimeProvider"/> to an instance of <see cref="DefaultTimeProvider"/>.
        /// </summary>
        public static void ResetToDefault()
        {
            // Installs a fresh instance; any earlier provider, including a synced one, is dropped.
            sCurrent = new DefaultTimeProvider();
        }

        /// <summary>
        /// Returns the exact time, according to the kind.
        /// </summary>
        public abstract DateTime Now { get; }

        /// <summary>
        /// Returns the current utc time.
        /// </summary>
        public abstract DateTime UtcNow { get; }
    }
}
