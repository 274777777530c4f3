/*
 * Returns only the IAccountCommunicationObjectImpl facade, not the full object.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IAccountCommunicationObjectUserFactory
    {
        IAccountCommunicationObjectImpl CreateAccountCommunicationObject();
    }
}
