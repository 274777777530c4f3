/*
 * Saves and restores camera position, rotation and zoom as a stack of snapshots taken from the
 * three modules. Push records each module's projected value, which is where that module will end
 * up after its pending smoothing. Pop hands a snapshot back to the modules as smoothed targets, so
 * a restore eases in over later updates.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;

namespace RENSAREN.UnityCommons.Visualization.Camera.Unity
{
	public class UnityCameraTransformationStack : IUnityCameraTransformationStack
	{
		/// <summary>
		/// The snapshot made by one Push: a ground-plane position, a rotation angle and a
		/// normalized zoom value.
		/// </summary>
		private struct CameraStackSettings
		{
			public Vector2D Position { get; private set; }
			public float Rotation { get; private set; }
			public float Zoom { get; private set; }

			public CameraStackSettings(Vector2D position, float rotation, float zoom) : this()
			{
				Position = position;
				Rotation = rotation;
				Zoom = zoom;
			}
		}

		private readonly IUnityCameraMoveModule mMoveModule;
		private readonly IUnityCameraRotationModule mRotationModule;
		private readonly IUnityCameraZoomModule mZoomModule;
		private readonly Stack<CameraStackSettings> mStack;

		public UnityCameraTransformationStack(IUnityCameraMoveModule moveModule, IUnityCameraRotationModule rotationModule,
			IUnityCameraZoomModule zoomModule)
		{
			mMoveModule = moveModule;
			mRotationModule = rotationModule;
			mZoomModule = zoomModule;

			mStack = new Stack<CameraStackSettings>();
		}

		public void Push()
		{
			mStack.Push(new CameraStackSettings(mMoveModule.ProjectedPlanePosition, mRotationModule.ProjectedRotation,
				mZoomModule.ProjectedZoom));
		}

		public void Pop()
		{
			// Popping an empty stack does nothing instead of throwing.
			if (mStack.Count == 0)
				return;

			var cameraStackSettings = mStack.Pop();
			mMoveModule.MoveToSmoothed(cameraStackSettings.Position);
			mRotationModule.RotateToSmoothed(cameraStackSettings.Rotation);
			mZoomModule.ZoomToSmoothed(cameraStackSettings.Zoom);
		}

		public void Clear()
		{
			// Drops every saved snapshot without changing the current camera.
			mStack.Clear();
		}
	}
}
