/*
 * Returns IAccountCommunicationObject, unlike the user factory's Impl facade result.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IAccountCommunicationObjectFactory
    {
        IAccountCommunicationObject CreateAccountCommunicationObject();
    }
}
