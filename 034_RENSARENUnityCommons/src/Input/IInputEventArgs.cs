/*
 * Input event arguments that wrap Rewired's InputActionEventData, with the action id, axis value,
 * event type and a check of the current input source.
 */
using Rewired;

namespace RENSAREN.UnityCommons.Input {
    public interface IInputEventArgs {
        InputActionEventData EventData { get; }
        int InputActionId { get; }
        float GetAxis();
        InputActionEventType GetEventType();
        bool IsCurrentInputSource(InputType inputType);
    }
}
