namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using Dalvevio.Core.Compatibility.Annotations;
    using Dalvevio.Core.Compatibility.Diagnostic;
    using Dalvevio.Core.Compatibility.Networking;

    /// <summary>
    /// Lets a caller build the sender environment in code instead of reading it from configuration.
    /// </summary>
    [DataOnlyObject]
    public sealed class ManualStatisticSenderEnvironment : IStatisticSenderEnvironment
    {
        /// <summary>
        /// Only the logger and request factory get defaults. Both configuration properties start
        /// null, and StatisticsSenderConfiguration must be set before BatchEventSender reads its
        /// limits. HttpNetworkSenderConfiguration matters only when the HTTP sender is chosen.
        /// </summary>
        public ManualStatisticSenderEnvironment()
        {
            Logger = new NullLogger();
            WebRequestFactory = new HttpWebRequestFactory();
        }

        public ILogger Logger
        {
            get;
            set;
        }

        public StatisticsSenderConfiguration StatisticsSenderConfiguration
        {
            get;
            set;
        }

        public HttpNetworkSenderConfiguration HttpNetworkSenderConfiguration
        {
            get;
            set;
        }

        public IWebRequestFactory WebRequestFactory
        {
            get;
            set;
        }
    }
}
