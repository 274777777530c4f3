/*
 * Publishes animation events by name to registered subscribers, which subscribe and unsubscribe
 * through this handler.
 */
namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
	public interface ICharacterEventHandler
	{
        [Dalvevio.Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
        void NewEvent();

        [Dalvevio.Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
        void PublishAnimationEvent(string eventName);
        
        void SubscribeToAnimationEvents(IAnimationEventSubscriber subscriber);
        
        void Unsubscribe(IAnimationEventSubscriber subscriber);
	}
}
