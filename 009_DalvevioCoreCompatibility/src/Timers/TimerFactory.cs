namespace Dalvevio.Core.Compatibility.Timers
{
    /// <summary>
    /// Simple factory that creates instances of <see cref="TimerAdapter"/>
    /// </summary>
    public sealed class TimerFactory : ITimerFactory
    {
        /// <summary>
        /// Creates a new instance of a ITimer.
        /// </summary>
        public ITimer Create()
        {
            // Each call returns a new, disabled timer that the caller owns and must dispose.
            return new TimerAdapter();
        }
    }
}
