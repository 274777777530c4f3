/*
 * Collects platform-specific data-mining sinks through one Add method.
 */
namespace RENSAREN.Client.Interfaces.DataMining
{
    public interface IPlatformSpecificDataminingMultiplexer
    {
        void Add(IPlatformSpecificDatamining platformSpecificDatamining);
    }
}
