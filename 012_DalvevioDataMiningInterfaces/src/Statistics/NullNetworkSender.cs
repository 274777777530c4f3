/*
 * Stands in for a real transport: every batch counts as delivered and is written to the debug log
 * when a logger is present.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Dalvevio.Core.Compatibility.Diagnostic;
    using Dalvevio.Core.Compatibility.Functional;

    /// <summary>
    /// Null implementation of <see cref="INetworkSender"/>. Logs all events and parameters, if logger is specified.
    /// </summary>
    internal sealed class NullNetworkSender : INetworkSender
    {
        public ILogger Logger
        {
            get;
            set;
        }

        public bool TrySend(IEnumerable<GameEvent> events)
        {
            // With no logger the events are not even enumerated.
            if (Logger != null)
            {
                events.Apply(LogEvent);
            }

            // Returning true makes BatchEventSender commit each batch, so events are dropped from
            // the cache after this call.
            return true;
        }

        private void LogEvent(GameEvent gameEvent)
        {
            // Joins pairs in the dictionary's enumeration order, e.g. {a=1, b=2} becomes
            // "a=1;b=2".
            var parameters = string.Join(";", gameEvent.Parameters
                .Select(kvp => string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}={1}", 
                    kvp.Key, 
                    kvp.Value)).ToArray());

            var message = string.Format(
                CultureInfo.InvariantCulture,
                "Account: {0}, Character: {1}, Parameters {2}",
                gameEvent.AccountId,
                gameEvent.CharacterId,
                parameters);

            Logger.Debug(message);
        }
    }
}
