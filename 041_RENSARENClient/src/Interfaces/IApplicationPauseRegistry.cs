/*
 * Registration point for IApplicationPauseObserver instances, with a matching Unregister.
 */
namespace RENSAREN.Client.Interfaces
{
    public interface IApplicationPauseRegistry
    {
        void Register(IApplicationPauseObserver observer);
        void Unregister(IApplicationPauseObserver observer);
    }
}
