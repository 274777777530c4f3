namespace Dalvevio.Multiplayer.AutoTest
{
    /// <summary>
    /// State of the client process.
    /// </summary>
    public enum ProcessState
    {
        /// <summary>
        /// State unknown.
        /// </summary>
        Uninitialized,

        /// <summary>
        /// Client process has been started.
        /// </summary>
        Runnning,

        /// <summary>
        /// Client process has exit.
        /// </summary>
        Terminated
    }
}
