/*
 * Turns per-frame mouse input into button processing and events. When enabled, ProcessMouseClicks
 * passes the delta and utility to the left, right and middle button controllers in that order. It
 * then raises a wheel event for a noticeable wheel amount and move events from the change in
 * cursor position. The last position and a was-moving flag carry over between calls, so each call
 * compares against the previous one.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Input.Mouse;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Input.Mouse {
	public class MouseInputController : IMouseInputController {
		private const float EPSILON = .001f;
		
		#region Properties
		private readonly IInputUtility mUtility;

		public IMouseButtonController LeftButton { get; private set; }

		public IMouseButtonController RightButton { get; private set; }

		public IMouseButtonController MiddleButton { get; private set; }
		#endregion

		#region Events
		public event EventHandler<DragEventArgs> OnMouseWheel;

		public event EventHandler<DragEventArgs> OnMouseMove;

		public event EventHandler<MouseActionEventArgs> OnMouseMoveStart;

		public event EventHandler<MouseActionEventArgs> OnMouseMoveEnd;
		#endregion

		#region Construction
		public MouseInputController(
			IInputUtility utility,
			IMouseButtonController leftButton,
			IMouseButtonController rightButton,
			IMouseButtonController middleButton
			) {
			mUtility = utility;
			LeftButton = leftButton;
			RightButton = rightButton;
			MiddleButton = middleButton;
		}
		#endregion

		#region Implement Abstract MouseInputController
		private bool mEnabled;

		public bool Enabled {
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		public void ProcessMouseClicks(float dT) {
			// Enabled defaults to false, so nothing is processed or raised until it is set.
			if (!Enabled) return;

			LeftButton.ProcessMouseClicks(dT, mUtility);
			RightButton.ProcessMouseClicks(dT, mUtility);
			MiddleButton.ProcessMouseClicks(dT, mUtility);

			HandleMouseWheelUp(mUtility.MouseWheelAmount, dT);
			HandleMouseMove(mUtility.MousePosition, dT);
		}

		private void HandleMouseMove(Vector2D mousePosition, float dT) {
			// Movement compares a fresh read of the utility position with the stored one. With no
			// change, OnMouseMoveEnd fires on every such call, while OnMouseMoveStart fires only
			// on the first moving call after a still one.
			if (!IsMoving) {
				if (OnMouseMoveEnd != null)
					OnMouseMoveEnd(this, new MouseActionEventArgs(mousePosition));
			} else {
				if (OnMouseMoveStart != null && !mWasMoving)
					OnMouseMoveStart(this, new MouseActionEventArgs(mousePosition));

				if (OnMouseMove != null)
					OnMouseMove(this, new DragEventArgs(mousePosition - mLastPosition, dT));
			}

			// Both are recorded after the events so the next call compares against this frame.
			mWasMoving = IsMoving;
			mLastPosition = mousePosition;
		}

		private bool mWasMoving;

		private Vector2D mLastPosition;
		
		private bool IsMoving {
			get {
				return mUtility.MousePosition != mLastPosition;
			}
		}

		private void HandleMouseWheelUp(float zoomValue, float dT) {
			if (OnMouseWheel != null && MouseWheelDidMove(zoomValue))
				OnMouseWheel(this, new DragEventArgs(Vector2D.One * -zoomValue, dT));
		}

		private static bool MouseWheelDidMove(float zoomValue) {
			// Amounts within 0.001 of zero count as no wheel movement.
			return Math.Abs(zoomValue) > EPSILON;
		}
		#endregion

		#region Memory Release
		public void Dispose() {
			LeftButton.Dispose();
			RightButton.Dispose();
			MiddleButton.Dispose();
		}
		#endregion
	}
}
