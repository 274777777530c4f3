/*
 * Returns IGameworldCommunicationObject, which combines the skeleton, impl and event interfaces.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IGameworldCommunicationObjectFactory
    {
        IGameworldCommunicationObject CreateGameworldCommunicationObject();
    }
}
