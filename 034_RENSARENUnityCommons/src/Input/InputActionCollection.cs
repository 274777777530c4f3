/*
 * Wraps a fixed array of input action delegates so they can be added to an input manager in one
 * call and removed again. Disposing the collection removes them.
 */
using System;

namespace RENSAREN.UnityCommons.Input
{
    public class InputActionCollection : IDisposable
    {
        readonly InputActionDelegate[] mInputActions;
        readonly IInputManager mInputManager;

        public InputActionCollection(IInputManager inputManager, InputActionDelegate[] inputActions)
        {
            mInputManager = inputManager;
            mInputActions = inputActions;
        }

        public void Register()
        {
            mInputManager.Register(mInputActions);
        }

        public void Unregister()
        {
            // Removal goes one delegate at a time, while Register hands over the whole array in a
            // single call.
            foreach (var inputAction in mInputActions)
            {
                mInputManager.Unregister(inputAction);
            }
        }

        public void Dispose()
        {
            Unregister();
        }
    }
}
