/*
 * Tracks a drag in screen space and reports it through start, move and end events. HandleDragStart
 * sets the screen point from the mouse position, HandleDrag adds each delta to it, and
 * HandleDragEnd only raises its event. Listeners read CurrentGroundPlanePoint, which projects the
 * current screen point onto the camera plane. The extension methods connect a controller to either
 * the camera-drag or the cell-drag events of an input mapping.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
	public class DragController : IDragController
	{
		/// <summary>
		/// Backing delegates for the explicit event accessors below; each stays null until a
		/// handler subscribes.
		/// </summary>
		private EventHandler<EventArgs> mOnDragStartDelegate;
		private EventHandler<EventArgs> mOnDragDelegate;
		private EventHandler<EventArgs> mOnDragEndDelegate;

		public event EventHandler<EventArgs> OnDragEnd
		{
			add { mOnDragEndDelegate += value; }
			remove { mOnDragEndDelegate -= value; }
		}

		public event EventHandler<EventArgs> OnDragTo
		{
			add { mOnDragDelegate += value; }
			remove { mOnDragDelegate -= value; }
		}

		public event EventHandler<EventArgs> OnDragStart
		{
			add { mOnDragStartDelegate += value; }
			remove { mOnDragStartDelegate -= value; }
		}

		public Vector2D CurrentGroundPlanePoint
		{
			// The point is projected on every read, so it reflects the current camera even between
			// drag events.
			get { return mCameraPlaneProjection.ProjectToPlane(mCurrentScreenPoint); }
		}

		private readonly ICameraPlaneProjection mCameraPlaneProjection;
		private Vector2D mCurrentScreenPoint;

		public DragController(ICameraPlaneProjection cameraPlaneProjection)
		{
			mCameraPlaneProjection = cameraPlaneProjection;
		}

		public void HandleDrag(object sender, DragEventArgs e)
		{
			// Deltas accumulate: starting at (100,50), deltas of (5,0) and (0,-3) give (105,47).
			mCurrentScreenPoint += e.Delta;
			if (mOnDragDelegate != null)
			{
				mOnDragDelegate(this, EventArgs.Empty);
			}
		}

		public void HandleDragStart(object sender, MouseActionEventArgs e)
		{
			// Resets the point so that deltas from an earlier drag do not carry over.
			mCurrentScreenPoint = e.Position;
			if (mOnDragStartDelegate != null)
			{
				mOnDragStartDelegate(this, EventArgs.Empty);
			}
		}

		public void HandleDragEnd(object sender, MouseActionEventArgs e)
		{
			// The screen point keeps its last value after the drag ends.
			if (mOnDragEndDelegate != null)
			{
				mOnDragEndDelegate(this, EventArgs.Empty);
			}
		}
	}

	public static class DragControllerExtensions
	{
		public static void RegisterCameraDrag(this DragController dragController, IInputMapping inputMapping)
		{
			// Calling this twice subscribes each handler twice, so every event would fire twice.
			inputMapping.OnCameraDrag += dragController.HandleDrag;
			inputMapping.OnCameraDragStart += dragController.HandleDragStart;
			inputMapping.OnCameraDragEnd += dragController.HandleDragEnd;
		}

		public static void RegisterCellDrag(this DragController dragController, IInputMapping inputMapping)
		{
			inputMapping.OnCellDrag += dragController.HandleDrag;
			inputMapping.OnCellDragStart += dragController.HandleDragStart;
			inputMapping.OnCellDragEnd += dragController.HandleDragEnd;
		}
	}
}
