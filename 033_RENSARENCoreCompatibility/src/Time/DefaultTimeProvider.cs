namespace RENSAREN.Core.Compatibility.Time
{
    using System;

    /// <summary>
    /// The most basic <see cref="ATimeProvider"/> implementation.
    /// It simply uses the DateTime.Now and DateTime.UtcNow properties.
    /// Every time Now or UtcNow are accessed, the current time is
    /// queried.
    /// </summary>
    public class DefaultTimeProvider : ATimeProvider
    {
        /// <summary>
        /// Every read queries the system clock, so two reads can differ. Cache the value if a
        /// single instant is needed.
        /// </summary>
        public override DateTime Now
        {
            get { return DateTime.Now; }
        }

        public override DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
