namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for sending events to data mining service
    /// </summary>
    internal interface INetworkSender
    {
        /// <summary>
        /// Tries to send the events to data mining service.
        /// </summary>
        /// <param name="events">array of events</param>
        bool TrySend(IEnumerable<GameEvent> events);
    }
}
