/*
 * Event payload for a dialogue's start: its id plus pause and cutscene flags.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;

    public class DialogueStartEvent : IEvent {
        public string Id;
        public bool PauseGameplayUntilCompleted;
        public bool TriggersCutscene;
    }
}
