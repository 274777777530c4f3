/*
 * Per-tick adapter that passes the scaled delta time to the input controller, so input processing
 * follows any time scaling.
 */
namespace RENSAREN.Client
{
    using Core.Compability.Interfaces.Time;
    using Core.Compability.Interfaces.Timing;
    using UnityCommons.Interfaces.Input;

    public class InputControllerUpdater : IUpdatableSystem
    {
        private readonly IInputController mInputController;

        public InputControllerUpdater(IInputController inputController)
        {
            mInputController = inputController;
        }

        public void Update(IDeltaTime delta)
        {
            mInputController.ProcessInputEvents(delta.ScaledDeltaTime);
        }
    }
}
