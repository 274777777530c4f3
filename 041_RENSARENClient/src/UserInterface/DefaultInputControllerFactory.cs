/*
 * Builds the default input controller. The mouse and keyboard sub-controllers share one
 * InputUtility and start enabled. The gesture controller is created disabled, with a null first
 * argument and an empty handler array. All three are combined into one InputController.
 */
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Gesture;
using RENSAREN.UnityCommons.Input.Keyboard;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Input.Utility;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using RENSAREN.UnityCommons.Interfaces.Input.Keyboard;
using RENSAREN.UnityCommons.Interfaces.Input.Mouse;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using IInputController = RENSAREN.UnityCommons.Interfaces.Input.IInputController;

namespace RENSAREN.Client.UserInterface
{
    public static class DefaultInputControllerFactory
    {
        public static IInputController CreateInputController()
        {
            var inputUtility = new InputUtility();
            // Button controllers are created for mouse button indices 0, 1 and 2, in that order.
            var mouseInputController = new MouseInputController(inputUtility,new MouseButtonController(0),new MouseButtonController(1),new MouseButtonController(2)){Enabled = true};
            var keyboardInputController = new KeyboardInputController(inputUtility, new KeyObserverFactory()){Enabled = true};
            var gestureInputController = new GestureInputController(null, new IGestureHandler[0]){Enabled = false};
            
            return new InputController(mouseInputController, keyboardInputController, gestureInputController);
        }
    }
}
