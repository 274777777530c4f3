/*
 * Returns the combined IMetaGameplayCommunicationObject, including its .NET events.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IMetaGameplayCommunicationObjectFactory
    {
        IMetaGameplayCommunicationObject CreateMetaGameplayCommunicationObject();
    }
}
