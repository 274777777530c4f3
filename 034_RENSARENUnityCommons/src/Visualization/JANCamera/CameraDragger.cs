/*
 * Lets a mouse button drag the camera. While bound to a button controller, a press starts a drag
 * at the cursor position and turns off border scrolling. Each drag delta goes through the mouse
 * dragger and the result is applied to the camera, and release turns border scrolling back on.
 * Suspend stops any drag, unbinds and keeps the controller so Resume can rebind it.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
	public class CameraDragger : System.IDisposable
	{
		private readonly IUnityCameraController mCameraController;
		private readonly IMouseDragger mMouseDragger;

		private bool mCurrentlyDragging;
		private bool mDisabled;
		private IMouseButtonController mMouseButtonController;
		private IMouseButtonController mBackupController;

		public CameraDragger(IMouseDragger mouseDragger, IUnityCameraController cameraController)
		{
			mMouseDragger = mouseDragger;
			mCameraController = cameraController;
		}

		public void Dispose()
		{
			Unbind();
		}

		/// <summary>
		/// Unbinds any previous controller first, so handlers are attached to only one controller
		/// at a time; the argument must be non-null.
		/// </summary>
		public void BindTo(IMouseButtonController mouseButtonController)
		{
			if (mMouseButtonController != null)
			{
				Unbind();
			}
			mMouseButtonController = mouseButtonController;
			mMouseButtonController.OnButtonDown += StartCameraDrag;
			mMouseButtonController.OnButtonDrag += DragCamera;
			mMouseButtonController.OnButtonUp += StopCameraDrag;
		}

		/// <summary>
		/// The controller is saved before Unbind clears it; StopCameraDrag runs first so border
		/// scrolling is restored even mid-drag.
		/// </summary>
		public void Suspend()
		{
			mBackupController = mMouseButtonController;
			StopCameraDrag(null, null);
			Unbind();
			Disable();
		}
		
		public void Resume()
		{
			if (mBackupController != null)
			{
				BindTo(mBackupController);
				mBackupController = null;	
			}
			Enable();
		}

		/// <summary>
		/// Ignores its arguments, which is why Suspend can call it with nulls.
		/// </summary>
		private void StopCameraDrag(IMouseButtonController logicelement,
		                     MouseActionEventArgs mouseactioneventargs)
		{
			mCurrentlyDragging = false;
			mCameraController.IsBorderScrollingEnabled = true;
		}

		public bool IsCurrentlyDragging()
		{
			return mCurrentlyDragging;
		}

		private void Unbind()
		{
			if (mMouseButtonController == null)
				return;
			mMouseButtonController.OnButtonDown -= StartCameraDrag;
			mMouseButtonController.OnButtonDrag -= DragCamera;
			mMouseButtonController.OnButtonUp -= StopCameraDrag;
			mMouseButtonController = null;
		}

		private void StartCameraDrag(IMouseButtonController logicElement, MouseActionEventArgs mouseActionEventArgs)
		{
			mMouseDragger.StartDrag(mouseActionEventArgs.Position);
			mCurrentlyDragging = true;
			mCameraController.IsBorderScrollingEnabled = false;
		}

		/// <summary>
		/// Disable blocks only the movement; press and release still update the dragging flag and
		/// border scrolling.
		/// </summary>
		private void DragCamera(IMouseButtonController mouseButtonController, DragEventArgs eventArgs)
		{
			if (mDisabled)
				return;
			var result = mMouseDragger.Drag(eventArgs.Delta);
			mCameraController.DragInDirection(result);
		}

		public void Enable()
		{
			mDisabled = false;
		}

		public void Disable()
		{
			mDisabled = true;
		}
	}
}
