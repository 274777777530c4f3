/*
 * The point in a state machine's life at which a state behaviour acts: enter or exit of a state,
 * or of the state machine.
 */
namespace RENSAREN.UnityCommons.CharacterControls {
    public enum StateBehaviourApplyOnFunction {
        Enter,
        Exit,
        StateMachineEnter,
        StateMachineExit
    }
}
