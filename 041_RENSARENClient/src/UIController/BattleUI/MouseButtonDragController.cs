/*
 * Tells a click apart from a drag on one mouse button and reports the result through the callback
 * given at construction, where true means the press was a drag. Button down records the position
 * and clears the flag, and drag events set the flag once a single delta exceeds 5. Button up also
 * sets it if the total displacement since button down exceeds 5, then invokes the callback.
 * Listeners are attached in the constructor and removed only by Dispose.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class MouseButtonDragController : IDisposable
    {
        private IInputController mInputController;
        private bool mWasDrag;
        private Vector2D mMouseDownPosition;
        private Action<bool> mCallback;
        private IMouseButtonController mMouseButton;

        public MouseButtonDragController(IInputController inputController, IMouseButtonController mouseButton, Action<bool> onClick)
        {
            mCallback = onClick;
            mInputController = inputController;
            mMouseButton = mouseButton;
            AddListener();
        }

        private void AddListener()
        {
            mMouseButton.OnButtonUp += OnButtonUp;
            mMouseButton.OnButtonDown += OnButtonDown;
            mMouseButton.OnButtonDrag += OnButtonDrag;
        }

        private void OnButtonDrag(IMouseButtonController mousebuttoncontroller, DragEventArgs eventargs)
        {
            // A single drag step larger than 5 marks the press as a drag, even if the pointer
            // later returns close to where it started.
            var distanceWithoutYAxis = eventargs.Delta.Abs(); // 2d

            if (distanceWithoutYAxis > 5f)
            {
                mWasDrag = true;
            }
        }

        private void OnButtonDown(IMouseButtonController logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            mMouseDownPosition = mouseactioneventargs.Position;
            mWasDrag = false;
        }

        private void OnButtonUp(IMouseButtonController logicelement, MouseActionEventArgs mouseactioneventargs)
        {
            var distance = (mouseactioneventargs.Position - mMouseDownPosition).Abs(); // 2d

            // The |= keeps a drag already seen during the move; a displacement of exactly 5 still
            // counts as a click.
            mWasDrag |= distance > 5f;

            Callback();
        }

        private void Callback()
        {
            mCallback?.Invoke(mWasDrag);
        }

        private void RemoveListener()
        {
            mMouseButton.OnButtonUp -= OnButtonUp;
            mMouseButton.OnButtonDown -= OnButtonDown;
            mMouseButton.OnButtonDrag -= OnButtonDrag;
        }

        public void Dispose()
        {
            RemoveListener();
        }
    }
}
