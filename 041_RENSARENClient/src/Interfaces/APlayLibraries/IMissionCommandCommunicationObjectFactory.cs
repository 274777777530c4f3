/*
 * Factory contract with a single method that returns an IMissionCommandCommunicationObject.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IMissionCommandCommunicationObjectFactory
    {
        IMissionCommandCommunicationObject CreateMissionCommandCommunicationObject();
    }
}
