/*
 * Drives a camera component from separate move, rotation and zoom modules and a settings stack.
 * Commands are forwarded to the modules, and Update first advances every module by the time delta,
 * then writes their current rotation, zoom and position into the component. Component must hold an
 * IUnityCameraComponent before use, because every access casts it. PushSettings and PopSettings
 * save and restore camera settings through the transformation stack.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Camera.Unity
{
	public class UnityCameraController : IUnityCameraController, IComponentController
	{
		public Vector2D GroundPosition
		{
			// The focus point's x and z become the ground position, and height is dropped.
			get { return new Vector2D(CameraComponent.FocusPosition.x, CameraComponent.FocusPosition.z); }
		}

		public Vector2D ForwardDirection => CameraComponent.FocusForwardDirection;

		public Vector2D RightDirection => CameraComponent.FocusRightDirection;

		public IUnityComponent Component { get; set; }

		private IUnityCameraComponent CameraComponent
		{
			// This is a direct cast, so a Component of another type throws InvalidCastException,
			// while a null Component yields null.
			get { return (IUnityCameraComponent) Component; }
		}

		public UnityEngine.Camera Camera
		{
			get { return CameraComponent.Camera; }
		}

		public Vector2D ProjectScreenPointOntoCameraPlane(Vector2D screenPoint, Plane cameraPlane)
		{
			// Takes .Value of the projection and keeps its x and z as the ground-plane point.
			var result = CameraComponent.ProjectScreenPointOntoCameraPlane(new Vector3(screenPoint.X, screenPoint.Y), cameraPlane).Value;
			return new Vector2D(result.x, result.z);
		}

		public bool IsVisibleByCamera(Bounds bounds)
		{
			return CameraComponent.IsVisibleByCamera(bounds);
		}

		public void MoveSmoothed(Vector2D direction)
		{
			mMoveModule.MoveBySmoothed(direction);
		}

		public void MoveToSmoothed(Vector2D position)
		{
			mMoveModule.MoveToSmoothed(position);
		}

		/// <summary>
		/// The modules hold all camera state, and the controller only reads it back in
		/// UpdateComponent.
		/// </summary>
		private readonly IUnityCameraMoveModule mMoveModule;
		private readonly IUnityCameraRotationModule mRotationModule;
		private readonly IUnityCameraZoomModule mZoomModule;
		private readonly IUnityCameraTransformationStack mTransformationStack;

		public UnityCameraController(IUnityCameraMoveModule moveModule, IUnityCameraRotationModule rotationModule,
			IUnityCameraZoomModule zoomModule, IUnityCameraTransformationStack transformationStack)
		{
			mMoveModule = moveModule;
			mRotationModule = rotationModule;
			mZoomModule = zoomModule;
			mTransformationStack = transformationStack;
		}

		public void Move(Vector2D direction)
		{
			// An immediate move: the component gets the new position right away rather than on the
			// next Update.
			mMoveModule.MoveBy(direction);
			CameraComponent.UpdateCameraSpacePosition(mMoveModule.CurrentPosition);
		}

		/// <summary>
		/// The zoom is clamped to 0 through 1.
		/// </summary>
		public void ZoomBySmoothed(float amount)
		{
			mZoomModule.ZoomBySmoothed(amount);
		}

		public void ZoomToSmoothed(float zoomAmount)
		{
			mZoomModule.ZoomToSmoothed(zoomAmount);
		}

		public void RotateBy(float angle)
		{
			mRotationModule.RotateBy(angle);
		}

		public void RotateToSmoothed(float rotation)
		{
			mRotationModule.RotateToSmoothed(rotation);
		}

		public void SnapTo(float angle)
		{
			// Forwards to the smoothed rotation, so the angle is reached over later Update calls.
			mRotationModule.RotateToSmoothed(angle);
		}

		public void PushSettings()
		{
			mTransformationStack.Push();
		}

		public void PopSettings()
		{
			// The stack hands saved values back as smoothed targets, and popping with nothing
			// saved does nothing.
			mTransformationStack.Pop();
		}

		public void ClearSettings()
		{
			mTransformationStack.Clear();
		}

		public void Update(float delta)
		{
			// Modules advance before the component reads them, so the component shows the values
			// of this update.
			UpdateModules(delta);
			UpdateComponent();
		}

		private void UpdateModules(float delta)
		{
			mZoomModule.Update(delta);
			mMoveModule.Update(delta);
			mRotationModule.Update(delta);
		}

		private void UpdateComponent()
		{
			CameraComponent.UpdateRotation(mRotationModule.CurrentRotation);
			CameraComponent.UpdateZoom(mZoomModule.CurrentZoom);
			CameraComponent.UpdateCameraSpacePosition(mMoveModule.CurrentPosition);
		}

		public void Dispose()
		{
			// Disposal is skipped when no component has been set.
			if (CameraComponent != null)
				CameraComponent.Dispose();
		}

		public void AddToCullingMask(int bitmask)
		{
			// ANDs the bitmask into the culling mask, so only layers set in both remain; for
			// example, 0b1110 & 0b0110 gives 0b0110.
			Camera.cullingMask &= bitmask;
		}
	}
}
