/*
 * A by-name animation event channel. It registers and unregisters IAnimationEventsSubscriber
 * instances and publishes event names, and that subscriber type takes names through ProcessEvent.
 */
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.UnityCommons.Animation {
    public interface ICharacterAnimationEvents {
        void Subscribe(IAnimationEventsSubscriber subscriber);
        void Unsubcribe(IAnimationEventsSubscriber subscriber);
        void Publish(string eventName);
    }
}
