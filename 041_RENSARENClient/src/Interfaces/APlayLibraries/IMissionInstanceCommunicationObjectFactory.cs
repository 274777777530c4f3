/*
 * Factory contract whose single method returns an IMissionInstanceCommunicationObject.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IMissionInstanceCommunicationObjectFactory
    {
        IMissionInstanceCommunicationObject CreateMissionInstanceCommunicationObject ();
    }
}
