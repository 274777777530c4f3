/*
 * Fans animation event names out to registered subscribers. Publish copies the subscriber list
 * first, so a subscriber may subscribe or unsubscribe while handling an event without breaking the
 * loop. A subscriber added twice is called twice.
 */
using RENSAREN.UnityCommons.Effects;
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Animation
{
    public class CharacterAnimationEvents : ICharacterAnimationEvents
    {
        private readonly List<IAnimationEventsSubscriber> mCurrentProcessingSubscribers = new List<IAnimationEventsSubscriber>();
        private readonly List<IAnimationEventsSubscriber> mSubscribers = new List<IAnimationEventsSubscriber>();

        public void Unsubcribe(IAnimationEventsSubscriber subscriber)
        {
            mSubscribers.Remove(subscriber);
        }

        public void Publish(string eventName)
        {
            // Iterating the live list would throw if a handler changed it; the reused buffer
            // avoids allocating a new list per event.
            mCurrentProcessingSubscribers.Clear();
            mCurrentProcessingSubscribers.AddRange(mSubscribers);

            foreach (IAnimationEventsSubscriber subscriber in mCurrentProcessingSubscribers)
            {
                subscriber.ProcessEvent(eventName);
            }
        }

        public void Subscribe(IAnimationEventsSubscriber subscriber)
        {
            mSubscribers.Add(subscriber);
        }
    }
}
