using System;

namespace RENSAREN.Client.APlayIntegration.CommunicationObjects
{
    /// <summary>
    /// Runs actions right away once a receiver is set, otherwise holds them until one is set.
    /// </summary>
    public interface IActionQueue<T> where T : class
    {
        /// <summary>
        /// The number of actions waiting for a receiver.
        /// </summary>
        int CachedCount { get; }

        bool IsReceiverSet { get; }
        void ExecuteOrQueue(Action<T> action);
        void SetActionReceiver(T hubCommunicationAdapter);
        void SkipActions();
        /// <summary>
        /// Prepares the class for running. I.e. when being reused in a new scenario
        /// </summary>
        void ResetForNextReceiver();
    }
}
