/*
 * Registration point for IApplicationFocusObserver instances, with a matching Unregister.
 */
namespace RENSAREN.Client.Interfaces
{
    public interface IApplicationFocusRegistry
    {
        void Register(IApplicationFocusObserver observer);
        void Unregister(IApplicationFocusObserver observer);
    }
}
