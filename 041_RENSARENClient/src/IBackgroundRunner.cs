using System;

namespace RENSAREN.Client
{
    /// <summary>
    /// Runs background calls while the game runs in background
    /// </summary>
    public interface IBackgroundRunner
    {
        /// <summary>
        /// Queues a task to be run in background.
        /// </summary>
        void Queue(Action task);

        /// <summary>
        /// Is the runner enabled?
        /// </summary>
        bool EnableBackgroundCalls { get; set; }
    }
}
