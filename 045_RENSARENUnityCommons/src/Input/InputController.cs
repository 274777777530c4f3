#if UNITY_5
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using RENSAREN.UnityCommons.Interfaces.Input.Keyboard;
using RENSAREN.UnityCommons.Interfaces.Input.Mouse;

// ReSharper disable once CheckNamespace
namespace RENSAREN.UnityCommons.Input
{
    public class InputController : Interfaces.Input.IInputController
    {
        public IMouseInputController Mouse { get; private set; }
        public IKeyboardInputController Keyboard { get; private set; }
        public IGestureInputController GestureInput { get; private set; }

        public void ProcessInputEvents(float dT)
        {
            Mouse.ProcessMouseClicks(dT);
            Keyboard.ProcessKeyDowns(dT);

            GestureInput.ProcessTouches(dT);
        }

        public InputController(IMouseInputController mouseInputController, IKeyboardInputController keyboardInputController, IGestureInputController gestureInput)
        {
            Mouse = mouseInputController;
            Keyboard = keyboardInputController;

            GestureInput = gestureInput;
        }

        public void Dispose()
        {
            Mouse.Dispose();
            Keyboard.Dispose();
            GestureInput.Dispose();
        }
    }
}
#endif
