/*
 * Battle UI controller created without a root object (null is passed to the base) that stores the
 * input controller and selection it is given; Dispose defers entirely to the base class.
 */
namespace RENSAREN.Client.UIController.BattleUI
{
    using Core.Compatibility.Math;
    using StateMachine;
    using UnityCommons.Input;
    using Visualization;

    public class BattleMouseCursorController : AnUIController
    {
        private readonly IInputController mInputController;
        private readonly ISelection mSelection;
        private Vector2D mMouseDownPosition;
        private bool mWasDrag;
        private readonly System.IDisposable mInputActionList;

        private MouseButtonDragController mMouseDrag;

        public BattleMouseCursorController(IInputController inputController, ISelection selection, IInputManager inputManager) : base(null)
        {
            mInputController = inputController;
            mSelection = selection;

        }

        private void OnRightMouseClick(bool wasDrag)
        {

        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
