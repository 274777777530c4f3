/*
 * Event payload for a dialogue's end: its id plus pause, cutscene and restart-point flags.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    using Dalvevio.Events;

    public class DialogueEndEvent : IEvent {
        public string Id;
        public bool PauseGameplayUntilCompleted;
        public bool TriggersCutscene;
        public bool CreateNewRestartPointAfterDialog;
    }
}
