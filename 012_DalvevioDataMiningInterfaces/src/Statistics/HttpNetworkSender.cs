/*
 * Posts a whole batch of events as one JSON request to a configured absolute URL and reports
 * success as a bool rather than throwing. The configuration class exposes the URL as a string so
 * XML serialization can read and write it.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using Dalvevio.Core.Compatibility.Annotations;
    using Dalvevio.Core.Compatibility.Diagnostic;
    using Dalvevio.Core.Compatibility.Networking;
    using Dalvevio.Core.Compatibility.Serialization;

    /// <summary>
    /// Settings for the HTTP network sender.
    /// </summary>
    [Serializable]
    [DataOnlyObject]
    public sealed class HttpNetworkSenderConfiguration
    {
        [XmlIgnore]
        public Uri Url { get; set; }

        /// <summary>
        /// The setter parses with UriKind.Absolute, so a relative string such as "events/batch"
        /// throws UriFormatException while the configuration is read.
        /// </summary>
        [XmlElement("Url")]
        public string UrlAsString
        {
            get { return Url.ToString(); }
            set { Url = new Uri(value, UriKind.Absolute); }
        }
    }

    /// <summary>
    /// Sends the events in batches.
    /// </summary>
    internal sealed class HttpNetworkSender : INetworkSender
    {
        private readonly JsonFxSerializer mJsonFxSerializer = new JsonFxSerializer(false);
        private readonly ILogger mLogger;

        private readonly IWebClient mWeb;

        public HttpNetworkSender(ILogger logger, IWebClient web, HttpNetworkSenderConfiguration config)
        {
            // The URL is copied once at construction, so changing the configuration object
            // afterwards does not redirect this sender.
            Url = config.Url;
            mLogger = logger;
            mWeb = web;
        }

        public Uri Url { get; private set; }

        /// <summary>
        /// Sends all of the events in one batch to the configured url.
        /// </summary>
        /// <returns>True if sending was successful.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            category: "Microsoft.Design",
            checkId: "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "We do not know all relevant exception types, yet we can't accept some relevant exceptions to escape")]
        public bool TrySend(IEnumerable<GameEvent> events)
        {
            // Enumerating once into a list means the posted batch and the count in the debug log
            // are the same set of events.
            List<GameEvent> content = events.ToList();

            try
            {
                // One serializer instance handles both the request body and the reply.
                mWeb.Post<IEnumerable<GameEvent>, object>(Url.ToString(), content, mJsonFxSerializer, mJsonFxSerializer);
            }
            catch (Exception ex)
            {
                // Any exception becomes false; BatchEventSender then rolls the batch back into its
                // cache and stops the loop until the next throttle tick.
                mLogger.Error("Cannot send the event batch to {1}. More details: {0}", ex, Url);
                return false;
            }

            mLogger.Debug("Event batch of {0} events is sent.", content.Count);
            return true;
        }
    }
}
