/*
 * Receives animation events by name; ICharacterAnimationEvents registers instances of this type.
 */
namespace RENSAREN.UnityCommons.Effects {
    public interface IAnimationEventsSubscriber {
        void ProcessEvent(string eventName);
    }
}
