/*
 * Receives animation events by name and can unsubscribe itself.
 */
namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IAnimationEventSubscriber
    {
        void ProcessEvent(string eventName);
        void UnSubScribe();
    }
}
