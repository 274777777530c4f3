/*
 * Turns a screen position into a pointer position on the grid by ray-casting from the camera
 * through that point. Convert asks GetRaycastResult for a Result: a blocking GUI comes first, then
 * the pickable layers, then the walkable grid collider. Subclasses turn the chosen hit into a
 * Result through GetResultFromRaycast and build the final PointerPosition through ProcessResult.
 * ProcessResult receives the cell under the hit's x/z, or null when that cell lies off the grid.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Camera;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker {
	public abstract class AMousePositionConverter : IMousePositionConverter {

		/// <summary>
		/// Cosine of 75 degrees, about 0.26. A walkable hit counts only when its surface normal is
		/// within 75 degrees of straight up, so steep walls are rejected.
		/// </summary>
		private static readonly float sGridAngleThreshold = Mathf.Cos(75f * Mathf.Deg2Rad);

		protected readonly IRuntimeGrid Grid;

		private readonly ICameraWrapper mCamera;
		private readonly IPhysics mPhysics;
		private readonly IOverGuiCheck mOverGuiCheck;
		/// <summary>
		/// Maps a successful hit to a Result. Returning the shared Result.None instance makes
		/// Convert report the pointer as off the grid.
		/// </summary>
		protected abstract Result GetResultFromRaycast(IRaycastResult raycastResult);
		protected abstract PointerPosition ProcessResult(
			Vector2D screenPosition,
			Vector3 worldClickPosition,
			Result result,
			IRuntimeGridCell cell,
			IntVector2D cellCoordinates);

		protected AMousePositionConverter(IPhysics physics, IOverGuiCheck overGuiCheck, ICameraWrapper camera, IRuntimeGrid grid) {
			mPhysics = physics;
			mOverGuiCheck = overGuiCheck;
			mCamera = camera;
			Grid = grid;
		}

		public PointerPosition Convert(Vector2D screenPosition, bool isUIBlocking = true) {
			Vector3 clickPosition = new Vector3(screenPosition.X, screenPosition.Y);
			Result raycastResult = GetRaycastResult(clickPosition, isUIBlocking);
			// Result does not override equality, so this is a reference check against the shared
			// None instance.
			if (raycastResult == Result.None) {
				return PointerPosition.IsNotOnGrid(screenPosition, OverGuiCheckResult.NotOverGui);
			}

			// Only x and z of the hit are used for the cell lookup, and height is dropped. A hit
			// outside the grid still yields cell coordinates, but with a null cell.
			var worldCoordinates = new Vector2D(raycastResult.TargetPosition.x, raycastResult.TargetPosition.z);

			IntVector2D cellCoordinates = Grid.MapToCellCoordinates(worldCoordinates);
			var cell = Grid.IsPositionOnGrid(cellCoordinates) ? Grid[cellCoordinates] : null;

			PointerPosition pointerPosition = ProcessResult(screenPosition, raycastResult.TargetPosition, raycastResult, cell, cellCoordinates);
			return pointerPosition;
		}

		protected Result GetRaycastResult(Vector3 touchPosition, bool isUiBlocking) {
			if (isUiBlocking && mOverGuiCheck.OverGuiCheck().IsBlocking()) {
				return Result.None;
			}

			// The walkable hit is computed first, but it is used only after both pickable layers
			// have failed.
			IRaycastResult walkableRaycastHit = mPhysics.GetTopmostWalkableColliderHit(
				mCamera.ScreenPointToRay(touchPosition),
				Layer.GridCollider);

			// pickable-Raycasts take precedence over GridCollider-Raycasts
			IRaycastResult pickableRaycastResult = mPhysics.GetFirstRaycastHit(
				mCamera.ScreenPointToRay(touchPosition), Layer.Pickable);
			if (pickableRaycastResult.Successful) {
				return GetResultFromRaycast(pickableRaycastResult);
			}

			// also if special pickables exist, where the GridCollider can be under
			pickableRaycastResult = mPhysics.GetFirstRaycastHit(
			                                                    mCamera.ScreenPointToRay(touchPosition), Layer.PickableSpecial);
			if (pickableRaycastResult.Successful) {

				// The special pickable wins when the grid collider is not hit at all, or is hit
				// farther along the ray. For example, with the pickable at 8 units and the grid at
				// 10 the pickable is taken; with the grid at 6 the code falls through to the
				// walkable check.
				IRaycastResult gridRaycastResult = mPhysics.GetFirstRaycastHit(
				                                                               mCamera.ScreenPointToRay(touchPosition), Layer.GridCollider);
				// make sure pickable is on top of the grid, then take it
				if ((gridRaycastResult.Successful && gridRaycastResult.RaycastHit.distance > pickableRaycastResult.RaycastHit.distance) || !gridRaycastResult.Successful) {
					return GetResultFromRaycast(pickableRaycastResult);
				}
			}

			if (walkableRaycastHit.Successful
			    && Vector3.Dot(walkableRaycastHit.RaycastHit.normal, Vector3.up) > sGridAngleThreshold) {
				return GetResultFromRaycast(walkableRaycastHit);
			}

			return Result.None;
		}
		/// <summary>
		/// Result.None is the sentinel for no usable hit, with a zero position and no visual
		/// entity. The one-argument constructor also leaves VisualEntity null.
		/// </summary>
		protected class Result {
			public readonly static Result None = new Result(default(Vector3), null);

			public Vector3 TargetPosition { get; private set; }
			public IVisualEntity VisualEntity { get; private set; }

			public Result(Vector3 targetPosition) {
				TargetPosition = targetPosition;
			}

			public Result(Vector3 targetPosition, IVisualEntity visualEntity) {
				TargetPosition = targetPosition;
				VisualEntity = visualEntity;
			}
		}
	}
}
