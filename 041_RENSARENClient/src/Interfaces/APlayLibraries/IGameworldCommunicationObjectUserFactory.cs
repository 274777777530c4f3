/*
 * Returns only the IGameworldCommunicationObjectImpl facade, not the combined object.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IGameworldCommunicationObjectUserFactory
    {
        IGameworldCommunicationObjectImpl CreateGameworldCommunicationObject();
    }
}
