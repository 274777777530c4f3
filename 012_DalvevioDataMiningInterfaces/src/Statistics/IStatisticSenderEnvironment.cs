/*
 * Bundles a logger, sender and HTTP configurations and a web request factory; StatisticsSender's
 * constructor rejects a null logger or sender configuration.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using Dalvevio.Core.Compatibility.Diagnostic;
    using Dalvevio.Core.Compatibility.Networking;

    public interface IStatisticSenderEnvironment
    {
        ILogger Logger { get; }
        StatisticsSenderConfiguration StatisticsSenderConfiguration { get; }
        HttpNetworkSenderConfiguration HttpNetworkSenderConfiguration { get; }
        IWebRequestFactory WebRequestFactory { get; }
    }
}
